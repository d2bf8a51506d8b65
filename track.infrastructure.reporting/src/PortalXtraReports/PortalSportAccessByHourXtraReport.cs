/*
 * Portal subclass of SportReportCountAccessHour that adds no members and passes the logic context
 * to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalSportAccessByHourXtraReport : track.infrastructure.reporting.XtraReports.SportReportCountAccessHour
    {
        public PortalSportAccessByHourXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
