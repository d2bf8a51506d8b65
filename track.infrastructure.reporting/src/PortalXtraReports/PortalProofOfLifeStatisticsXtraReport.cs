/*
 * Thin Portal subclass of XtraReportProofOfLifeReportStatistics; its constructor passes the logic
 * context through and adds nothing else.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalProofOfLifeStatisticsXtraReport : track.infrastructure.reporting.XtraReports.XtraReportProofOfLifeReportStatistics
    {
        public PortalProofOfLifeStatisticsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
