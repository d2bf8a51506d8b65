/*
 * Thin Portal subclass of XtraReportEmployeesSchedules; it declares nothing but a constructor
 * forwarding the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeesSchedulesSummaryXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeesSchedules
    {
        public PortalEmployeesSchedulesSummaryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
