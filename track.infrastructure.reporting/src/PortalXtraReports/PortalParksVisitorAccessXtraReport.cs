/*
 * Portal subclass of XtraReportLprVisitors with an empty constructor that passes the logic context
 * through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalParksVisitorAccessXtraReport : track.infrastructure.reporting.XtraReports.XtraReportLprVisitors
    {
        public PortalParksVisitorAccessXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
