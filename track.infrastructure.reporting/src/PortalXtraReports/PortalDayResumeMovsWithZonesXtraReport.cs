/*
 * Portal subclass of EmplDayResumeMovsWithZonesXtraReport with no members of its own; the
 * constructor just forwards the logic context.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeMovsWithZonesXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsWithZonesXtraReport
    {
        public PortalDayResumeMovsWithZonesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
