/*
 * Thin Portal subclass of XtraReportEfectiveWorkOnlyResume; its only constructor passes the logic
 * context unchanged to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalActualWorkOnlyResumeXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEfectiveWorkOnlyResume
    {
        public PortalActualWorkOnlyResumeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
