/*
 * Portal subclass of XtraReportCountPeople that passes Resx.Zone as the second base argument.
 * PortalCountPeopleXtraReport passes Resx.Device on the same base.
 */
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCountPeopleByZoneXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCountPeople
    {
        public PortalCountPeopleByZoneXtraReport(ILogicContext logic)
            : base(logic, Resx.Zone)
        {
        }
    }
}
