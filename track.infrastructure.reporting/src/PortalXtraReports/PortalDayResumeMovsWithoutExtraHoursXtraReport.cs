/*
 * Adds nothing to EmplDayResumeMovsWithoutExtraHoursXtraReport; its only constructor passes the
 * logic context unchanged to the base constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeMovsWithoutExtraHoursXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsWithoutExtraHoursXtraReport
    {
        public PortalDayResumeMovsWithoutExtraHoursXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
