/*
 * Thin Portal subclass of EmployeesAbsencesXtraReport whose only constructor passes the logic
 * context through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAbsencesXtraReport : track.infrastructure.reporting.XtraReports.EmployeesAbsencesXtraReport
    {
        public PortalAbsencesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
