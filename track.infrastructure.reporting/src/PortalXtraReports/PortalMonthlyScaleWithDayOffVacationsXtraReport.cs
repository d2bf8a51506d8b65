/*
 * Portal subclass of EmployeesMonthlySchedulesWithDayOffVacationsXtraReport whose empty
 * constructor just passes the logic context to the base report constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMonthlyScaleWithDayOffVacationsXtraReport : track.infrastructure.reporting.XtraReports.EmployeesMonthlySchedulesWithDayOffVacationsXtraReport
    {
        public PortalMonthlyScaleWithDayOffVacationsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
