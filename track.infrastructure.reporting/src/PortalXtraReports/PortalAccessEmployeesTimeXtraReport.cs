/*
 * Portal subclass of XtraReportAccessEmployeesTime with no members of its own beyond a constructor
 * forwarding the logic context.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessEmployeesTimeXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessEmployeesTime
    {
        public PortalAccessEmployeesTimeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
