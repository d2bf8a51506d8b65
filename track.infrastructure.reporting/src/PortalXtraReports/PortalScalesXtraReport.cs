/*
 * Thin Portal subclass of EmployeesScalesXtraReport; its empty constructor forwards the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalScalesXtraReport : track.infrastructure.reporting.XtraReports.EmployeesScalesXtraReport
    {
        public PortalScalesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
