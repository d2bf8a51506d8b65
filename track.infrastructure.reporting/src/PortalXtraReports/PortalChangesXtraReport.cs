/*
 * Thin Portal subclass of EmployeesChangesXtraReport; its constructor passes the logic context to
 * the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalChangesXtraReport : track.infrastructure.reporting.XtraReports.EmployeesChangesXtraReport
    {
        public PortalChangesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
