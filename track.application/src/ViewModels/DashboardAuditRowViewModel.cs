/*
 * Holds one audit entry for the dashboard; every string starts empty rather than null, and Date is
 * text, not a DateTime.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardAuditRowViewModel
    {
        public string App { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public Guid IdSystemAudit { get; set; }
        public string User { get; set; } = string.Empty;
    }
}
