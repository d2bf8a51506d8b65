/*
 * Portal subclass of SystemAuditXtraReport that publishes the base addReportData method as a
 * public AddReportData.
 */
using System.Data;
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalSystemAuditXtraReport : track.infrastructure.reporting.XtraReports.SystemAuditXtraReport
    {
        public PortalSystemAuditXtraReport(ILogicContext logic)
            : base(logic)
        {
        }

        /// <summary>
        /// Passes the audit DataTable, the date-range label and the brand flag unchanged to the
        /// base addReportData.
        /// </summary>
        public void AddReportData(DataTable reportData, string dateRangeLabel, bool brandConfig)
        {
            addReportData(reportData, dateRangeLabel, brandConfig);
        }
    }
}
