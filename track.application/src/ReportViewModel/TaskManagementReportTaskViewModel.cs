/*
 * Holds one task of the task management report with its identifier, its name and a TimeSpan total
 * in TotalEfectiveHours.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TaskManagementReportTaskViewModel
    {
        public Guid IdTaskManagement { get; set; }
        public string Name { get; set; } = string.Empty;
        public TimeSpan TotalEfectiveHours { get; set; }
    }
}
