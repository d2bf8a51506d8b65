/*
 * Holds one show or hide flag per time-dashboard widget.
 */
namespace track.application.ViewModels
{
    public sealed class DashboardTimeWidgetVisibility
    {
        /// <summary>
        /// Every flag starts true, so an instance differs from the default only where a flag has
        /// been set to false. A new widget flag added here is visible by default unless it is given
        /// a false initializer.
        /// </summary>
        public bool Movements { get; set; } = true;
        public bool MonthlyResume { get; set; } = true;
        public bool DateTime { get; set; } = true;
        public bool WeeklyReport { get; set; } = true;
        public bool Vacation { get; set; } = true;
        public bool Birthdays { get; set; } = true;
        public bool Statistics { get; set; } = true;
        public bool PerformanceIndicators { get; set; } = true;
        public bool Alerts { get; set; } = true;
        public bool News { get; set; } = true;
        public bool Mail { get; set; } = true;
        public bool Communications { get; set; } = true;
        public bool Devices { get; set; } = true;
        public bool Exceptions { get; set; } = true;
        public bool OccupationDevices { get; set; } = true;
        public bool Audit { get; set; } = true;
        public bool OccupationZones { get; set; } = true;
        public bool Contingents { get; set; } = true;
    }
}
