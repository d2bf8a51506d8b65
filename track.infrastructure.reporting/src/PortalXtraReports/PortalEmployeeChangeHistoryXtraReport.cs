/*
 * Portal subclass of XtraReportEmployeeChangeHistory whose only member is a constructor passing
 * the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeeChangeHistoryXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeeChangeHistory
    {
        public PortalEmployeeChangeHistoryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
