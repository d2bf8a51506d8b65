/*
 * Thin Portal subclass of XtraReportEvacuation whose empty constructor just hands the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessEvacuationXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEvacuation
    {
        public PortalAccessEvacuationXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
