using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Dtos.Aggregates
{
    /// <summary>
    /// One audit log entry as the audit report shows it, with the fields it changed.
    /// </summary>
    public class AuditReport
    {
        public string Action { get; set; } = string.Empty;
        public string ActionKey { get; set; } = string.Empty;
        public string App { get; set; } = string.Empty;
        public string Browser { get; set; } = string.Empty;
        public List<AuditReportItem> Changes { get; set; } = new List<AuditReportItem>();
        /// <summary>
        /// The changed fields on one line: "Field: old -> new", separated by "; ".
        /// </summary>
        public string ChangesSummary => string.Join("; ", Changes.Select(c => $"{c.FieldName}: {c.OldValue} -> {c.NewValue}"));
        public DateTime Date { get; set; }
        public string Device { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
        public Guid RecordId { get; set; }
        public string Table { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
    }

    public class AuditReportItem
    {
        public string FieldName { get; set; } = string.Empty;
        public string OldValue { get; set; } = string.Empty;
        public string NewValue { get; set; } = string.Empty;
    }
}
