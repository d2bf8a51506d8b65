/*
 * Carries one employee row of an evacuation report, with a type string, a device name and a
 * timestamp that defaults to the construction time.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessEvacuationDto
    {
        public int Number { get; set; }
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public string type { get; set; } = "";
        public DateTime Date { get; set; } = DateTime.Now;
        public string DeviceName { get; set; } = "";
    }
}
