/*
 * Thin Portal subclass of XtraReportMovementsByZone whose only constructor hands the logic context
 * to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalMovementsByZoneXtraReport : track.infrastructure.reporting.XtraReports.XtraReportMovementsByZone
    {
        public PortalMovementsByZoneXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
