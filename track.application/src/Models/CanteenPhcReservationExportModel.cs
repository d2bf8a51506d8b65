using System;

namespace track.application.Models
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class CanteenPhcReservationExportModel
    {
        public Guid Id { get; set; }
        public string EmployeeGroup { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Position { get; set; } = string.Empty;
        public string EmployeeGroupDescription { get; set; } = string.Empty;
        public string Plate { get; set; } = string.Empty;
        public DateTime Date { get; set; }
    }
}
