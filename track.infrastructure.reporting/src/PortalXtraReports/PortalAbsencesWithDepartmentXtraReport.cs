/*
 * Portal subclass of EmployeesAbsencesWithDepartmentXtraReport with no members of its own; the
 * constructor just forwards the logic context.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAbsencesWithDepartmentXtraReport : track.infrastructure.reporting.XtraReports.EmployeesAbsencesWithDepartmentXtraReport
    {
        public PortalAbsencesWithDepartmentXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
