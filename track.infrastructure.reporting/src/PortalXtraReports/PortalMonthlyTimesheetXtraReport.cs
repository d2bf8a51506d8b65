/*
 * Portal subclass of XtraReportMonthlyTimeSheet that adds no behaviour; its constructor passes the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMonthlyTimesheetXtraReport : track.infrastructure.reporting.XtraReports.XtraReportMonthlyTimeSheet
    {
        public PortalMonthlyTimesheetXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
