/*
 * Portal subclass of XtraReportVisitorsTime with no members of its own; its constructor forwards
 * the logic context unchanged.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessVisitorsAccessTimesXtraReport : track.infrastructure.reporting.XtraReports.XtraReportVisitorsTime
    {
        public PortalAccessVisitorsAccessTimesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
