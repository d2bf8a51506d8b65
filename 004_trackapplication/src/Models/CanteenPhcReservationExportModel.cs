using System;
using System.Collections.Generic;

namespace track.application.Models
{
    public class CanteenPhcReservationExportModel
    {
        public DateTime Date { get; set; }
        public string EmployeeGroup { get; set; } = string.Empty;
        public string EmployeeGroupDescription { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Plate { get; set; } = string.Empty;
        public string Position { get; set; } = string.Empty;
    }
}
