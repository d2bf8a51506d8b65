/*
 * Portal subclass of XtraReportProofOfLifeReport with no members of its own beyond forwarding the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalProofOfLifeXtraReport : track.infrastructure.reporting.XtraReports.XtraReportProofOfLifeReport
    {
        public PortalProofOfLifeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
