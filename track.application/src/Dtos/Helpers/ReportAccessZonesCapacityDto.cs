using System;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ReportAccessZonesCapacityDto
    {
        public int Status { get; set; }
        public int ActualCapacity { get; set; }
        public int ActualMaxCapacity { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; } = string.Empty;
        public string StatusText { get; set; } = string.Empty;
    }
}
