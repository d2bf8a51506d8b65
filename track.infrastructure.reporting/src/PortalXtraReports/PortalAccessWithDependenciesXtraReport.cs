/*
 * Portal subclass of XtraReportEmployeesDependencies whose empty constructor only hands the logic
 * context to the base report.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessWithDependenciesXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeesDependencies
    {
        public PortalAccessWithDependenciesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
