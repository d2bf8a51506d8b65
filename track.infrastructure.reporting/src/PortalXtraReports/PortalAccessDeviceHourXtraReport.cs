/*
 * Portal subclass of XtraReportAccessDeviceHour with an empty constructor that only forwards the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAccessDeviceHourXtraReport : track.infrastructure.reporting.XtraReports.XtraReportAccessDeviceHour
    {
        public PortalAccessDeviceHourXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
