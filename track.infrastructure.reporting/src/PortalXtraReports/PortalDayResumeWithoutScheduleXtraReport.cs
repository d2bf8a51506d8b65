/*
 * Portal subclass of XtraReportEmployeeDayResumeWithoutSchedule with no behaviour of its own
 * beyond forwarding the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeWithoutScheduleXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeeDayResumeWithoutSchedule
    {
        public PortalDayResumeWithoutScheduleXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
