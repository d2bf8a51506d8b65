/*
 * Holds one row of a system audit report: the application, the date as text, a description and the
 * user's display name, all defaulting to empty.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PortalReportingSystemAuditRowViewModel
    {
        public string App { get; set; } = string.Empty;
        public string DateText { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string UserDisplayName { get; set; } = string.Empty;
    }
}
