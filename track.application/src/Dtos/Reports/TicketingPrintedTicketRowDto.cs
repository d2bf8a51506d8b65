using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class TicketingPrintedTicketRowDto
    {
        public DateTime DatePrint { get; set; }
        public string TicketNumber { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
        public string VisitorName { get; set; } = string.Empty;
    }
}
