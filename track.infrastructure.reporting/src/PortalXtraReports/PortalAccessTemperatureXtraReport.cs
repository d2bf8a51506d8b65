/*
 * Thin Portal subclass of XtraReportTotalsTemperature; the constructor passes the logic context
 * straight through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessTemperatureXtraReport : track.infrastructure.reporting.XtraReports.XtraReportTotalsTemperature
    {
        public PortalAccessTemperatureXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
