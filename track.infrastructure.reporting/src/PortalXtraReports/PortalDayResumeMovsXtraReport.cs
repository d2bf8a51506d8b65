/*
 * Thin Portal subclass of EmplDayResumeMovsXtraReport whose empty constructor hands the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeMovsXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport
    {
        public PortalDayResumeMovsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
