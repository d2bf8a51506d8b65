/*
 * Turns an audit report into a flat display row for the portal audit log. FromAuditReport copies
 * each field across and replaces every null string with an empty one, so views can bind without
 * null checks. It keeps both the raw Date and a preformatted DateText.
 */
using System;
using track.application.Dtos.Aggregates;
using track.application.Helpers;

namespace track.application.ViewModels
{
    public sealed class PortalAuditLogRowViewModel
    {
        public string ActionDisplay { get; set; } = string.Empty;
        public string ActionKey { get; set; } = string.Empty;
        public string TableDisplay { get; set; } = string.Empty;
        public string App { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
        public string Browser { get; set; } = string.Empty;
        public string Device { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string DateText { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
        public string ChangesSummary { get; set; } = string.Empty;
        public Guid RecordId { get; set; }

        /// <summary>
        /// Dereferences report without a check, so a null report throws NullReferenceException;
        /// Date and RecordId are copied as they are, with no fallback.
        /// </summary>
        public static PortalAuditLogRowViewModel FromAuditReport(AuditReport report)
        {
            // DateText comes from DateTimeHelper.DateTimeToString, so any display format change
            // for this row belongs in that helper.
            return new PortalAuditLogRowViewModel
            {
                ActionDisplay = report.Action ?? string.Empty,
                ActionKey = report.ActionKey ?? string.Empty,
                TableDisplay = report.Table ?? string.Empty,
                App = report.App ?? string.Empty,
                IpAddress = report.IpAddress ?? string.Empty,
                Browser = report.Browser ?? string.Empty,
                Device = report.Device ?? string.Empty,
                Date = report.Date,
                DateText = DateTimeHelper.DateTimeToString(report.Date),
                User = report.User ?? string.Empty,
                RecordId = report.RecordId,
                ChangesSummary = report.ChangesSummary ?? string.Empty,
            };
        }
    }
}
