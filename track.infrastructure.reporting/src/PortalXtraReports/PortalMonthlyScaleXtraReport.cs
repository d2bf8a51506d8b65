/*
 * Thin Portal subclass of EmployeesMonthlySchedulesXtraReport; its constructor forwards the logic
 * context and declares nothing else.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMonthlyScaleXtraReport : track.infrastructure.reporting.XtraReports.EmployeesMonthlySchedulesXtraReport
    {
        public PortalMonthlyScaleXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
