/*
 * Carries one employee's proof of life status: the last, next and real dates, notes, validity, and
 * a status number with its text.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ProofOfLifeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        /// <summary>
        /// The three dates and Valid are nullable, so null means no value rather than a default
        /// date or false.
        /// </summary>
        public DateTime? DateProofOfLife { get; set; }
        public DateTime? DateNextProofOfLife { get; set; }
        public DateTime? DateRealProofOfLife { get; set; }
        public string Notes { get; set; } = string.Empty;
        public bool? Valid { get; set; }
        public int Status { get; set; }
        public string StatusText { get; set; } = string.Empty;
    }
}
