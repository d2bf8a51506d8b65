/*
 * Portal subclass of EmplDayResumeMovsWithPackageHoursXtraReport whose only constructor forwards
 * the logic context to the base unchanged.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalHourPackageDailySummaryXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsWithPackageHoursXtraReport
    {
        public PortalHourPackageDailySummaryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
