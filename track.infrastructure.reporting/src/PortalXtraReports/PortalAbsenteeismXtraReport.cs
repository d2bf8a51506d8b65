/*
 * Thin Portal subclass of AbsenteeismXtraReport; the constructor forwards the logic context and
 * adds no behaviour.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAbsenteeismXtraReport : track.infrastructure.reporting.XtraReports.AbsenteeismXtraReport
    {
        public PortalAbsenteeismXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
