/*
 * Carries one schedule for display in a schedules report: its identifier, name, abbreviation and
 * colours, a DayWeek number, and the Schedule, Start, Stop, HoursWorked, Exceed and entry-exit
 * values, all kept as text that starts empty.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class SchedulesReportScheduleViewModel
    {
        public string Abbreviation { get; set; } = string.Empty;
        public string BackgroundColor { get; set; } = string.Empty;
        public int DayWeek { get; set; }
        public string EntryExitDescription { get; set; } = string.Empty;
        public string Exceed { get; set; } = string.Empty;
        public string ForegroundColor { get; set; } = string.Empty;
        public string HoursWorked { get; set; } = string.Empty;
        public Guid IdSchedule { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Schedule { get; set; } = string.Empty;
        public string Start { get; set; } = string.Empty;
        public string Stop { get; set; } = string.Empty;
    }
}
