/*
 * Carries one employee's line of the extra hours report: identity, department, a list of day cells
 * that starts empty, and the period total already formatted as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ExtraHoursReportViewModel
    {
        public List<ExtraHoursReportViewModelDaysViewModel> Days { get; set; } = new List<ExtraHoursReportViewModelDaysViewModel>();
        public string Department { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string TotalExtraHours { get; set; } = string.Empty;
    }
}
