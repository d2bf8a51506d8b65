/*
 * Subclasses XtraReportAccessAllMovements exactly as PortalAccessMovementsLogXtraReport does,
 * differing from it only by name.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessMovementsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessAllMovements
    {
        public PortalAccessMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
