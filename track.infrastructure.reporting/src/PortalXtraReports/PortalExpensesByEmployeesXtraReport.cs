/*
 * Portal subclass of XtraReportExpensesByEmployees with an empty constructor that only hands the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalExpensesByEmployeesXtraReport : track.infrastructure.reporting.XtraReports.XtraReportExpensesByEmployees
    {
        public PortalExpensesByEmployeesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
