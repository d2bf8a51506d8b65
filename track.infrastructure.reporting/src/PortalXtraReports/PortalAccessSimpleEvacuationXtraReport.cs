/*
 * Portal subclass of XtraReportEvacuationSimple that adds no members and only forwards the logic
 * context to its base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessSimpleEvacuationXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEvacuationSimple
    {
        public PortalAccessSimpleEvacuationXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
