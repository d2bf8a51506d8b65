/*
 * Carries a month resume report for a date range: the employee lines plus the report totals.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class MonthResumeReportViewModel
    {
        /// <summary>
        /// Absenteeism is an int and TotalVacations is a double. The other totals are preformatted
        /// text and can't be summed without parsing.
        /// </summary>
        public int Absenteeism { get; set; }
        public List<MonthResumeWithExtraHoursEmployeeViewModel> Employees { get; set; } = new List<MonthResumeWithExtraHoursEmployeeViewModel>();
        /// <summary>
        /// Nothing here checks that StartDate comes before EndDate.
        /// </summary>
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public string TotalExtraHours { get; set; } = string.Empty;
        public string TotalJustifiedAbsences { get; set; } = string.Empty;
        public string TotalLate { get; set; } = string.Empty;
        public string TotalMinWorkHours { get; set; } = string.Empty;
        public string TotalUnjustifiedAbsences { get; set; } = string.Empty;
        public double TotalVacations { get; set; }
        public string TotalWorkHours { get; set; } = string.Empty;
    }
}
