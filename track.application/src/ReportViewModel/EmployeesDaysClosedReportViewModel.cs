using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One work resume day of an employee and whether it is validated (closed).
    /// </summary>
    public class EmployeesDaysClosedReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public bool Closed { get; set; }
    }
}
