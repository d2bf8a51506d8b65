using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ProofOfLifeDailyTotalViewModel
    {
        public DateTime Date { get; set; }
        public int Total { get; set; }
    }
}
