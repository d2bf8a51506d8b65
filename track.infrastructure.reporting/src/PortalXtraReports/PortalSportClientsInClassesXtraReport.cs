/*
 * Thin Portal subclass of SportReportClassesClientsXtraReport; it declares nothing but a
 * constructor forwarding the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalSportClientsInClassesXtraReport : track.infrastructure.reporting.XtraReports.SportReportClassesClientsXtraReport
    {
        public PortalSportClientsInClassesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
