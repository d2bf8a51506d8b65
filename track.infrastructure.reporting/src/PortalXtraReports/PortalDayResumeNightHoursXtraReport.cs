/*
 * Portal subclass of XtraReportEmployeesNightWork that adds no members and passes the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeNightHoursXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeesNightWork
    {
        public PortalDayResumeNightHoursXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
