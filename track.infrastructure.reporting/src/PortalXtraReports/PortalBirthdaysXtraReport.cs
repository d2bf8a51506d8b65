/*
 * Portal subclass of XtraReportBirthdays with no members beyond a constructor forwarding the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalBirthdaysXtraReport : track.infrastructure.reporting.XtraReports.XtraReportBirthdays
    {
        public PortalBirthdaysXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
