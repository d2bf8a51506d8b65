using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ProofOfLifeStatisticsReportViewModel
    {
        public string Name { get; set; } = string.Empty;
        public int Total { get; set; }
        public int TotalSuspended { get; set; }
        public int TotalSuccess { get; set; }
        public DateTime? Day { get; set; }
    }
}
