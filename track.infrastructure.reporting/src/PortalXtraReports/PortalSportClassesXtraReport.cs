/*
 * Portal subclass of SportReportClassesXtraReport whose only constructor hands the logic context
 * straight to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalSportClassesXtraReport : track.infrastructure.reporting.XtraReports.SportReportClassesXtraReport
    {
        public PortalSportClassesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
