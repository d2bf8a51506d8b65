/*
 * Adds nothing to XtraReportEfectiveWorkWithResume; the constructor hands the logic context to the
 * base and declares nothing else.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalActualWorkWithResumeXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEfectiveWorkWithResume
    {
        public PortalActualWorkWithResumeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
