/*
 * Portal subclass of EmplEfectiveWorkXtraReport whose only member is a constructor forwarding the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalActualWorkXtraReport : track.infrastructure.reporting.XtraReports.EmplEfectiveWorkXtraReport
    {
        public PortalActualWorkXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
