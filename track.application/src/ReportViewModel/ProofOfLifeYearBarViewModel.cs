using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ProofOfLifeYearBarViewModel
    {
        public string Year { get; set; } = string.Empty;
        public int TotalPendent { get; set; }
        public int TotalSuspended { get; set; }
        public int TotalSuccess { get; set; }
    }
}
