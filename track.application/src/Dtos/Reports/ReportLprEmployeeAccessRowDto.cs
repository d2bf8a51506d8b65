using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ReportLprEmployeeAccessRowDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string Plate { get; set; } = string.Empty;
        public string AccessLabel { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string DeviceName { get; set; } = string.Empty;
        public string MovimentDirection { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
    }
}
