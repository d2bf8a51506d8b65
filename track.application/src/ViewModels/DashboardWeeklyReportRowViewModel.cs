/*
 * Holds one weekday row of the weekly report. It has a today flag, date and schedule name,
 * schedule hours split into plain and bold parts, and a labelled list of pauses that starts empty.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardWeeklyReportRowViewModel
    {
        public bool IsToday { get; set; }
        public string Weekday { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string ScheduleName { get; set; } = string.Empty;
        public string ScheduleHoursPrefix { get; set; } = string.Empty;
        public string ScheduleHoursBold { get; set; } = string.Empty;
        public string PauseLabel { get; set; } = string.Empty;
        public List<DashboardWeeklyPauseViewModel> Pauses { get; set; } = new List<DashboardWeeklyPauseViewModel>();
    }
}
