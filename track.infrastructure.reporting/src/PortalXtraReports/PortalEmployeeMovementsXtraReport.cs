/*
 * Portal subclass of EmplTratedMovsXtraReport that adds no members and only forwards the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeeMovementsXtraReport : track.infrastructure.reporting.XtraReports.EmplTratedMovsXtraReport
    {
        public PortalEmployeeMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
