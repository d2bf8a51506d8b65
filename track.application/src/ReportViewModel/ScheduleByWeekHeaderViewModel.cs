/*
 * Carries the seven header texts of the weekly schedule grid, one string per weekday from Monday
 * to Sunday, each empty until set.
 */
namespace track.application.ReportViewModel
{
    public class ScheduleByWeekHeaderViewModel
    {
        public string MondayValue { get; set; } = string.Empty;
        public string TuesdayValue { get; set; } = string.Empty;
        public string WednesdayValue { get; set; } = string.Empty;
        public string ThursdayValue { get; set; } = string.Empty;
        public string FridayValue { get; set; } = string.Empty;
        public string SaturdayValue { get; set; } = string.Empty;
        public string SundayValue { get; set; } = string.Empty;
    }
}
