/*
 * Portal subclass of EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport that adds no
 * members and passes the logic context straight through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalHourPackageDailySummaryWithMovementsXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport
    {
        public PortalHourPackageDailySummaryWithMovementsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
