/*
 * Carries one day cell of a days-and-hours grid: the day number, its weekday, the text shown and
 * two colour strings.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class DaysHoursReportViewModelDaysViewModel
    {
        public string BackgroundColor { get; set; } = string.Empty;
        public int Day { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public string ForegroundColor { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
