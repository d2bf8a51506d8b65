using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One row per employee for the year's vacation report: the days marked in each month as
    /// written by VacationHelper.BuildVacationsString ("1-5; 12"), and the year's total days.
    /// </summary>
    public class VacationReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Month1 { get; set; } = string.Empty;
        public string Month2 { get; set; } = string.Empty;
        public string Month3 { get; set; } = string.Empty;
        public string Month4 { get; set; } = string.Empty;
        public string Month5 { get; set; } = string.Empty;
        public string Month6 { get; set; } = string.Empty;
        public string Month7 { get; set; } = string.Empty;
        public string Month8 { get; set; } = string.Empty;
        public string Month9 { get; set; } = string.Empty;
        public string Month10 { get; set; } = string.Empty;
        public string Month11 { get; set; } = string.Empty;
        public string Month12 { get; set; } = string.Empty;
        public string Total { get; set; } = string.Empty;
    }
}
