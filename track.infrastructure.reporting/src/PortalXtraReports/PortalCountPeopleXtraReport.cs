/*
 * Portal subclass of XtraReportCountPeople that passes Resx.Device as the second base argument.
 * PortalCountPeopleByZoneXtraReport passes Resx.Zone instead.
 */
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCountPeopleXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCountPeople
    {
        public PortalCountPeopleXtraReport(ILogicContext logic)
            : base(logic, Resx.Device)
        {
        }
    }
}
