/*
 * Holds one pause's hours, split into a plain prefix and a bold part.
 */
namespace track.application.ViewModels
{
    public sealed class DashboardWeeklyPauseViewModel
    {
        public string HoursPrefix { get; set; } = string.Empty;
        public string HoursBold { get; set; } = string.Empty;
    }
}
