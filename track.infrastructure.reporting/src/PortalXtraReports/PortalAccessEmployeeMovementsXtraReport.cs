/*
 * Thin Portal subclass of XtraReportAccessEmployeeMovements; its constructor passes the logic
 * context through and declares nothing else at all.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessEmployeeMovementsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessEmployeeMovements
    {
        public PortalAccessEmployeeMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
