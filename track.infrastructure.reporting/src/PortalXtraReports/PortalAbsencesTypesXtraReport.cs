/*
 * Adds nothing to EmployeesAbsencesTypesXtraReport; its only constructor forwards the logic
 * context unchanged to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAbsencesTypesXtraReport : track.infrastructure.reporting.XtraReports.EmployeesAbsencesTypesXtraReport
    {
        public PortalAbsencesTypesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
