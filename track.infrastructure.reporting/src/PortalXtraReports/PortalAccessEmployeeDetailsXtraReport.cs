/*
 * Portal subclass of XtraReportAccessEmployeesDetail whose only member is a constructor forwarding
 * the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessEmployeeDetailsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessEmployeesDetail
    {
        public PortalAccessEmployeeDetailsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
