/*
 * Portal subclass of XtraReportLprEmployees that adds no members and just forwards the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalParksUserAccessXtraReport : track.infrastructure.reporting.XtraReports.XtraReportLprEmployees
    {
        public PortalParksUserAccessXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
