/*
 * Finds absences whose reason is flagged to show in vacations and turns them into per-date lookups
 * and cell text and colours for the vacation calendar. LoadShowInVacationsAbsences first collects
 * the flagged reason ids and only then queries the repository for the given employees and date
 * range. The Build methods spread each absence over every day it covers, keeping the first absence
 * seen per date. GetDisplayCode, GetDisplayColors and BuildAbsenceCellStyle read the absence's
 * reason to label and colour a cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;

namespace track.application.Helpers
{
    public static class VacationCalendarAbsenceHelper
    {
        public static List<Guid> GetShowInVacationsReasonIds(ILogicContext logic)
        {
            // Any non-zero ShowInVacations value counts as flagged.
            return logic.CrudService.GetAll<track.domain.Entities.ReasonDto>()
                .Where(reason => reason.ShowInVacations != 0)
                .Select(reason => reason.IdReasons)
                .ToList();
        }

        public static List<AbsenceWithReasonDto> LoadShowInVacationsAbsences(ILogicContext logic, IReadOnlyList<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            // An empty employee list, or no flagged reasons, returns an empty list without calling
            // the repository.
            if (employeeIds.Count == 0)
                return new List<AbsenceWithReasonDto>();

            var reasonIds = GetShowInVacationsReasonIds(logic);
            if (reasonIds.Count == 0)
                return new List<AbsenceWithReasonDto>();

            return logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                employeeIds.ToList(),
                startDate,
                endDate,
                reasonIds,
                0,
                0,
                false);
        }

        public static Dictionary<DateTime, AbsenceWithReasonDto> BuildAbsenceByDateForEmployee(IReadOnlyList<AbsenceWithReasonDto> absences, Guid employeeId)
        {
            var absenceByDate = new Dictionary<DateTime, AbsenceWithReasonDto>();
            // Absences of other employees are skipped; an employee with none gets an empty
            // dictionary.
            foreach (var absence in absences.Where(item => item.IdEmployee == employeeId))
                AddAbsenceDates(absenceByDate, absence);

            return absenceByDate;
        }

        public static Dictionary<Guid, Dictionary<DateTime, AbsenceWithReasonDto>> BuildAbsenceByEmployeeAndDate(IReadOnlyList<AbsenceWithReasonDto> absences)
        {
            var map = new Dictionary<Guid, Dictionary<DateTime, AbsenceWithReasonDto>>();
            foreach (var absence in absences)
            {
                // The inner per-date dictionary is created the first time an employee id appears.
                if (!map.TryGetValue(absence.IdEmployee, out var absenceByDate))
                {
                    absenceByDate = new Dictionary<DateTime, AbsenceWithReasonDto>();
                    map[absence.IdEmployee] = absenceByDate;
                }

                AddAbsenceDates(absenceByDate, absence);
            }

            return map;
        }

        public static string GetDisplayCode(AbsenceWithReasonDto absence)
        {
            if (absence?.Reason == null)
                return string.Empty;

            // The abbreviation wins; if it is blank, the code is used, and a null code gives an
            // empty string.
            if (string.IsNullOrWhiteSpace(absence.Reason.Abbreviation))
                return (absence.Reason.Code ?? string.Empty).Trim();

            return absence.Reason.Abbreviation.Trim();
        }

        public static (string BackgroundColor, string ForegroundColor) GetDisplayColors(AbsenceWithReasonDto absence)
        {
            // Each colour falls back on its own, so a reason with only a text colour still gets
            // the default background.
            if (absence?.Reason == null)
                return ("#ff8000", "#000000");

            string backgroundColor = string.IsNullOrWhiteSpace(absence.Reason.BackColor)
                ? "#ff8000"
                : absence.Reason.BackColor.Trim();
            string foregroundColor = string.IsNullOrWhiteSpace(absence.Reason.TextColor)
                ? "#000000"
                : absence.Reason.TextColor.Trim();

            return (backgroundColor, foregroundColor);
        }

        public static string BuildAbsenceCellStyle(AbsenceWithReasonDto absence)
        {
            // Returns null when the absence is null or either colour cleans down to nothing, so a
            // cell never gets only half of the style.
            if (absence == null)
                return null;

            var (backgroundColor, foregroundColor) = GetDisplayColors(absence);
            var safeBackground = SanitizeCssColor(backgroundColor);
            var safeForeground = SanitizeCssColor(foregroundColor);
            if (safeBackground == null || safeForeground == null)
                return null;

            // With the default colours this yields "--vac-cell-bg: #ff8000; --vac-cell-fg:
            // #000000".
            return $"--vac-cell-bg: {safeBackground}; --vac-cell-fg: {safeForeground}";
        }

        private static void AddAbsenceDates(Dictionary<DateTime, AbsenceWithReasonDto> map, AbsenceWithReasonDto absence)
        {
            // Times are dropped, so an absence from the 3rd at 14:00 to the 5th at 09:00 fills the
            // 3rd, 4th and 5th; an end before the start covers the start day only.
            var startDate = absence.StartDate.Date;
            var endDate = absence.EndDate.Date;
            if (endDate < startDate)
                endDate = startDate;

            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                // The first absence added for a date is kept, so with overlaps the input order
                // decides which one shows.
                if (!map.ContainsKey(date))
                    map[date] = absence;
            }
        }

        private static string SanitizeCssColor(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
                return null;

            string value = rawValue.Trim();
            // Keeps only the text before the first semicolon, so the value cannot end the custom
            // property and start another declaration in the style string; "red; x" gives "red",
            // and ";x" becomes empty and returns null.
            int separatorIndex = value.IndexOf(';');
            if (separatorIndex >= 0)
                value = value.Substring(0, separatorIndex).Trim();

            if (value.Length == 0)
                return null;

            // The match ignores case, so "lightgrey" also becomes "LightGray".
            if (string.Equals(value, "LightGrey", StringComparison.OrdinalIgnoreCase))
                return "LightGray";

            return value;
        }
    }
}
