/*
 * Portal subclass of CountAcessDepartHour that adds no members and passes the logic context
 * straight to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessByDepartmentXtraReport : track.infrastructure.reporting.XtraReports.CountAcessDepartHour
    {
        public PortalAccessByDepartmentXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
