/*
 * Thin Portal subclass of EmplDayResumeMovsES_XtraReport; the constructor forwards the logic
 * context and adds nothing.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalDayResumeMovsEsXtraReport : track.infrastructure.reporting.XtraReports.EmplDayResumeMovsES_XtraReport
    {
        public PortalDayResumeMovsEsXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
