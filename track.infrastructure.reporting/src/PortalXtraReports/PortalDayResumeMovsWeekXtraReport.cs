/*
 * Portal subclass of EmplDayResumeMovs_WeekXtraReport whose constructor forwards the logic context
 * with string.Empty as the second base argument.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeMovsWeekXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovs_WeekXtraReport
    {
        public PortalDayResumeMovsWeekXtraReport(ILogicContext logic)
            : base(logic, string.Empty)
        {
        }
    }
}
