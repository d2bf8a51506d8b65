/*
 * Portal subclass of XtraReportAccumulatedPerZone that adds no members and passes the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccumulatedByZoneXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccumulatedPerZone
    {
        public PortalAccumulatedByZoneXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
