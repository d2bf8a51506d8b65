/*
 * Portal subclass of XtraReportProofOfLifeReportStatisticsDay whose only constructor forwards the
 * logic context unchanged to the base report.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalProofOfLifeStatisticsByDayXtraReport : track.infrastructure.reporting.XtraReports.XtraReportProofOfLifeReportStatisticsDay
    {
        public PortalProofOfLifeStatisticsByDayXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
