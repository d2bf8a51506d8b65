/*
 * Portal subclass of XtraReportAccumulatedPerWeek that forwards the logic context and passes
 * string.Empty as the base's second argument.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeAccumulatedPerWeekXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccumulatedPerWeek
    {
        public PortalDayResumeAccumulatedPerWeekXtraReport(ILogicContext logic)
            : base(logic, string.Empty)
        {
        }
    }
}
