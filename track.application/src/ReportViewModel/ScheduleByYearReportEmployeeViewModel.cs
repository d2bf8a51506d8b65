/*
 * Carries one employee's month line of the year schedule report: identity, department, the month
 * number, and the list of day cells, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByYearReportEmployeeViewModel
    {
        public List<ScheduleByYearReportDaysViewModel> Days { get; set; } = new List<ScheduleByYearReportDaysViewModel>();
        public string Department { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
