/*
 * Holds the colours for vacation days and paints a report day cell with them. A vacation counts as
 * fully approved only when both of its approval flags are set. Any other vacation gets the marked
 * colours.
 */
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain.Entities;

namespace track.application.Helpers
{
    public static class VacationCalendarColors
    {
        public const string ApprovedBackColor = "#93C949";
        public const string ApprovedTextColor = "#000000";
        public const string MarkedBackColor = "#EFE15F";
        public const string MarkedTextColor = "#000000";

        /// <summary>
        /// Both flags must be true, and vacation must not be null.
        /// </summary>
        public static bool IsFullyApproved(VacationDto vacation) => vacation.Approved && vacation.ApprovedBySuperior;

        public static void ApplyInteractiveCalendarVacationDayColors(ScheduleByMonthReportDaysViewModel day, VacationDto vacation)
        {
            if (IsFullyApproved(vacation))
            {
                day.BackgroundColor = ApprovedBackColor;
                day.ForegroundColor = "#000000";
                return;
            }

            day.BackgroundColor = MarkedBackColor;
            day.ForegroundColor = "#000000";
        }
    }
}
