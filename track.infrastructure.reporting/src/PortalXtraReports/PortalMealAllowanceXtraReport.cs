/*
 * Portal subclass of XtraReportMealAllowance that adds no members and only forwards the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMealAllowanceXtraReport : track.infrastructure.reporting.XtraReports.XtraReportMealAllowance
    {
        public PortalMealAllowanceXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
