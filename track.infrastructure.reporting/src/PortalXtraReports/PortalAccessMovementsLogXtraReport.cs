/*
 * Subclasses XtraReportAccessAllMovements exactly as PortalAccessMovementsXtraReport does, so the
 * two differ only in type name.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessMovementsLogXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessAllMovements
    {
        public PortalAccessMovementsLogXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
