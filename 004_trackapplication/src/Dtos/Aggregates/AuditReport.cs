using System;
using System.Collections.Generic;

namespace track.application.Dtos.Aggregates
{
    public class AuditReport
    {
        public string Action { get; set; } = string.Empty;
        public string ActionKey { get; set; } = string.Empty;
        public string App { get; set; } = string.Empty;
        public string Browser { get; set; } = string.Empty;
        public List<AuditReportItem> Changes { get; set; } = new List<AuditReportItem>();
        public string ChangesSummary { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string Device { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
        public Guid RecordId { get; set; }
        public string Table { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
    }
}
