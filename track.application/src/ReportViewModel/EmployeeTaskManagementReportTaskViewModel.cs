/*
 * Carries one employee's line of the task management report. The effective hours total is a
 * TimeSpan, so 26 hours prints as 1.02:00:00.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class EmployeeTaskManagementReportTaskViewModel
    {
        public string DepName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public TimeSpan TotalEfectiveHours { get; set; }
    }
}
