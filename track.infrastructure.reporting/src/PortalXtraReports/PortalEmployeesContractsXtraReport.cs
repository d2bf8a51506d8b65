/*
 * Adds nothing to EmployeeContractsXtraReport; the Portal type's constructor simply passes the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeesContractsXtraReport : track.infrastructure.reporting.XtraReports.EmployeeContractsXtraReport
    {
        public PortalEmployeesContractsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
