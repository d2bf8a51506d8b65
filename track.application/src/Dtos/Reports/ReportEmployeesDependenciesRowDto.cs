using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ReportEmployeesDependenciesRowDto
    {
        public DateTime Date { get; set; }
        public int ChildNumber { get; set; }
        public string ChildName { get; set; } = string.Empty;
        public int ParentNumber { get; set; }
        public string ParentName { get; set; } = string.Empty;
        public string Device { get; set; } = string.Empty;
        public string DoorName { get; set; } = string.Empty;
    }
}
