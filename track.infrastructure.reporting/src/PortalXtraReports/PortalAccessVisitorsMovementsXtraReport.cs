/*
 * Adds nothing to XtraReportAccessVisitorsMovements; the only constructor passes the logic context
 * through to the base constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessVisitorsMovementsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessVisitorsMovements
    {
        public PortalAccessVisitorsMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
