/*
 * Portal subclass of XtraReportProofOfLifeReportEmployees that adds no members and passes the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalProofOfLifePensionersXtraReport : track.infrastructure.reporting.XtraReports.XtraReportProofOfLifeReportEmployees
    {
        public PortalProofOfLifePensionersXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
