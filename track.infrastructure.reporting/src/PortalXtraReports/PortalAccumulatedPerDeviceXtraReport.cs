/*
 * Portal subclass of XtraReportAccumulatedPerDevice with no members of its own; the constructor
 * forwards the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccumulatedPerDeviceXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccumulatedPerDevice
    {
        public PortalAccumulatedPerDeviceXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
