/*
 * Thin Portal subclass of XtraReportTaskManagementDaySheet whose only constructor passes the logic
 * context through to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalTaskManagementDaySheetXtraReport : track.infrastructure.reporting.XtraReports.XtraReportTaskManagementDaySheet
    {
        public PortalTaskManagementDaySheetXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
