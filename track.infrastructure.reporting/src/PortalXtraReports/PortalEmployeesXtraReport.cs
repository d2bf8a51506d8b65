/*
 * Portal subclass of Report_AllEmployeesMoreDetails that adds no members and passes the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeesXtraReport : track.infrastructure.reporting.XtraReports.Report_AllEmployeesMoreDetails
    {
        public PortalEmployeesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
