/*
 * Thin Portal subclass of XtraReportBalances; the empty constructor passes the logic context
 * through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalBalancesXtraReport : track.infrastructure.reporting.XtraReports.XtraReportBalances
    {
        public PortalBalancesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
