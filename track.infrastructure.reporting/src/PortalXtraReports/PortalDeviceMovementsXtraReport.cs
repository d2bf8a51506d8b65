/*
 * Thin Portal subclass of XtraReportDeviceMoviments; its constructor forwards the logic context
 * straight to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDeviceMovementsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportDeviceMoviments
    {
        public PortalDeviceMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
