/*
 * Portal subclass of XtraReportReportTaskManagementDayResume that adds no members and just
 * forwards the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalTaskManagementDayResumeXtraReport : track.infrastructure.reporting.XtraReports.XtraReportReportTaskManagementDayResume
    {
        public PortalTaskManagementDayResumeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
