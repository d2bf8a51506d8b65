/*
 * Holds one line of a task management report: a task identifier, code and name, a date,
 * EfectiveHours and EfectiveMinutes as separate texts, and extra text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TaskManagementReportRowsViewModel
    {
        public string Code { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string EfectiveHours { get; set; } = string.Empty;
        public string EfectiveMinutes { get; set; } = string.Empty;
        public string ExtraInfo { get; set; } = string.Empty;
        public Guid IdTaskManagement { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
