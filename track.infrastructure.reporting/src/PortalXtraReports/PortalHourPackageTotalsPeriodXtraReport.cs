/*
 * Portal subclass of XtraReportPackageHoursTotalsPeriod with no members beyond a constructor
 * forwarding the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalHourPackageTotalsPeriodXtraReport : track.infrastructure.reporting.XtraReports.XtraReportPackageHoursTotalsPeriod
    {
        public PortalHourPackageTotalsPeriodXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
