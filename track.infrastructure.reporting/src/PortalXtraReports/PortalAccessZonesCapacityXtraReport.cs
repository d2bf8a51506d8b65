/*
 * Thin Portal subclass of XtraReportAccessZonesCapacity; it declares nothing but a constructor
 * forwarding the logic context.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessZonesCapacityXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessZonesCapacity
    {
        public PortalAccessZonesCapacityXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
