/*
 * Thin Portal subclass of XtraReportAccumulatedPackageHours; its constructor forwards the logic
 * context and declares nothing else.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalHourPackageAccumulatedXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccumulatedPackageHours
    {
        public PortalHourPackageAccumulatedXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
