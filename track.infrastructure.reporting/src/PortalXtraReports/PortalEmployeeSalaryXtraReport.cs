/*
 * Thin Portal subclass of XtraReportSalary; its empty constructor passes the logic context through
 * to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeeSalaryXtraReport : track.infrastructure.reporting.XtraReports.XtraReportSalary
    {
        public PortalEmployeeSalaryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
