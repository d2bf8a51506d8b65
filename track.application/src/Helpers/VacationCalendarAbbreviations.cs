/*
 * Turns a calendar day kind into a short suffix code and joins it to the day-of-week text for cell
 * labels and tooltips. For the three half-day kinds, the code depends on whether the vacation's
 * type is the afternoon identifier. Absence days take their code from
 * VacationCalendarAbsenceHelper.GetDisplayCode.
 */
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;

namespace track.application.Helpers
{
    public static class VacationCalendarAbbreviations
    {
        public static string GetDaySuffix(VacationCalendarDayKind kind, VacationDto vacation, AbsenceWithReasonDto showInVacationsAbsence = null)
        {
            // A null vacation gives false here, so a half-day with no vacation falls back to the
            // non-afternoon code.
            bool isAfternoonHalfDay = IsAfternoonHalfDay(vacation);

            switch (kind)
            {
                case VacationCalendarDayKind.Marked:
                    return "FM";
                case VacationCalendarDayKind.MarkedHalfDay:
                    return isAfternoonHalfDay ? "FMT" : "FMM";
                case VacationCalendarDayKind.Approved:
                    return "FA";
                case VacationCalendarDayKind.ApprovedHalfDay:
                    return isAfternoonHalfDay ? "FAT" : "FAM";
                case VacationCalendarDayKind.InApproval:
                    return "FP";
                case VacationCalendarDayKind.InApprovalHalfDay:
                    return isAfternoonHalfDay ? "FPT" : "FPM";
                case VacationCalendarDayKind.Holiday:
                    return "H";
                case VacationCalendarDayKind.Absence:
                    // Returns empty when the absence or its reason is missing, so FormatCellText
                    // then shows only the day text.
                    return VacationCalendarAbsenceHelper.GetDisplayCode(showInVacationsAbsence);
                default:
                    return string.Empty;
            }
        }

        public static string FormatCellText(VacationCalendarDayKind kind, VacationDto vacation, string dayOfWeekText, AbsenceWithReasonDto showInVacationsAbsence = null)
        {
            string daySuffix = GetDaySuffix(kind, vacation, showInVacationsAbsence);
            // An empty suffix (any unlisted kind, or an absence without a code) returns the day
            // text alone, with no trailing space; otherwise "Mon" with Approved gives "Mon FA".
            if (string.IsNullOrEmpty(daySuffix))
                return dayOfWeekText;

            return $"{dayOfWeekText} {daySuffix}";
        }

        /// <summary>
        /// Same joining rule as FormatCellText, but the caller passes an already computed code.
        /// </summary>
        public static string FormatCellTooltip(string dayOfWeekText, string dayCode)
        {
            if (string.IsNullOrEmpty(dayCode))
                return dayOfWeekText;

            return $"{dayOfWeekText} {dayCode}";
        }

        private static bool IsAfternoonHalfDay(VacationDto vacation)
        {
            return vacation?.IdVacationsType == AppIdentifiers.idVacationsAfternoon;
        }
    }
}
