/*
 * Portal subclass of Report_EmployeesDetail whose only constructor forwards the logic context
 * unchanged to the base report.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeesDetailXtraReport : track.infrastructure.reporting.XtraReports.Report_EmployeesDetail
    {
        public PortalEmployeesDetailXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
