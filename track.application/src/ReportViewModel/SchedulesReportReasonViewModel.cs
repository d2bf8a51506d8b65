/*
 * Holds the display data of one reason in a schedules report: its identifier, name, abbreviation
 * and two colours, with each text starting as an empty string.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class SchedulesReportReasonViewModel
    {
        public string Abbreviation { get; set; } = string.Empty;
        public string BackgroundColor { get; set; } = string.Empty;
        public string ForegroundColor { get; set; } = string.Empty;
        public Guid IdReason { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
