/*
 * Portal subclass of XtraReportEmployeesByDevice with no members of its own; the constructor
 * forwards the logic context.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalEmployeesByDeviceXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEmployeesByDevice
    {
        public PortalEmployeesByDeviceXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
