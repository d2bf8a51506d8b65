/*
 * Portal subclass of EmplRegisterXtraReport that adds no behaviour and only passes the logic
 * context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalRegistrationXtraReport : track.infrastructure.reporting.XtraReports.EmplRegisterXtraReport
    {
        public PortalRegistrationXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
