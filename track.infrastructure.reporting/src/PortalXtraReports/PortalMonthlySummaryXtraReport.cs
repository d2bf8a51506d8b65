/*
 * Portal subclass of RelEmplMonthWorkResume with no members of its own beyond forwarding the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMonthlySummaryXtraReport : track.infrastructure.reporting.XtraReports.RelEmplMonthWorkResume
    {
        public PortalMonthlySummaryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
