using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// The career function (professional category) an employee holds on the report date.
    /// </summary>
    public class CareerFunctionReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string CareerFunctionCode { get; set; } = string.Empty;
        public string CareerFunctionName { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
    }
}
