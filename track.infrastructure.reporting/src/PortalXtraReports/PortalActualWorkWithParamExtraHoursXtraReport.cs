/*
 * Portal subclass of XtraReportEfectiveWorkWithParamExtraHours that adds no behaviour and just
 * forwards the logic context to the base constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalActualWorkWithParamExtraHoursXtraReport : track.infrastructure.reporting.XtraReports.XtraReportEfectiveWorkWithParamExtraHours
    {
        public PortalActualWorkWithParamExtraHoursXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
