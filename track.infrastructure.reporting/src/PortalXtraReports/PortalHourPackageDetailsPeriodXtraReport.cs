/*
 * Thin Portal subclass of XtraReportPackageHoursDetailsPeriod; the constructor passes the logic
 * context through and adds no behaviour.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalHourPackageDetailsPeriodXtraReport : track.infrastructure.reporting.XtraReports.XtraReportPackageHoursDetailsPeriod
    {
        public PortalHourPackageDetailsPeriodXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
