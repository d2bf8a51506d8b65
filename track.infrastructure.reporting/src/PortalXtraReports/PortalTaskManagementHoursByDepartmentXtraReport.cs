/*
 * Portal subclass of XtraReportTaskManagementByDepartment with no members of its own; the
 * constructor simply forwards the logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalTaskManagementHoursByDepartmentXtraReport : track.infrastructure.reporting.XtraReports.XtraReportTaskManagementByDepartment
    {
        public PortalTaskManagementHoursByDepartmentXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
