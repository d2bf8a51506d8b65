/*
 * Carries one employee and one document for a report: the employee's identity and photo URL, the
 * document's title and name, and whether and when it was downloaded and Readed.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class WarningDocumentEmployeeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string DocumentName { get; set; } = string.Empty;
        public bool Download { get; set; }
        /// <summary>
        /// DateDownload and DateReaded are nullable, so a row can carry a false flag with no date
        /// beside it.
        /// </summary>
        public DateTime? DateDownload { get; set; }
        public bool Readed { get; set; }
        public DateTime? DateReaded { get; set; }
    }
}
