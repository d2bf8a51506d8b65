/*
 * Adds nothing to XtraReportAccessDeviceMovements; the Portal type's constructor passes the logic
 * context unchanged to the base constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessDeviceMovementsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessDeviceMovements
    {
        public PortalAccessDeviceMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
