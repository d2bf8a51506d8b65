using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class TicketingTicketAccessReportRowDto
    {
        public DateTime Date { get; set; }
        public int Total { get; set; }
        public int TotalEntry { get; set; }
        public int TotalNoEntry { get; set; }
        public double MinDuration { get; set; }
        public double MediaDuration { get; set; }
        public double MaxDuration { get; set; }
    }
}
