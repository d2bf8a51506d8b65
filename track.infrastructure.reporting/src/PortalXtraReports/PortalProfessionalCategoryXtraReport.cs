/*
 * Thin Portal subclass of XtraReportCareerFunction; it declares only a constructor forwarding the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalProfessionalCategoryXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCareerFunction
    {
        public PortalProfessionalCategoryXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
