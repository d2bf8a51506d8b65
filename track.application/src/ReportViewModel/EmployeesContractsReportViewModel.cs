using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class EmployeesContractsReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public Guid IdDepartment { get; set; }
        public string Department { get; set; } = string.Empty;
        public DateTime EndDate { get; set; }
        public string ContractName { get; set; } = string.Empty;
    }
}
