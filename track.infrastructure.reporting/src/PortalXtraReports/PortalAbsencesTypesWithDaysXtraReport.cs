/*
 * Portal subclass of EmployeesAbsencesTypesWithDaysXtraReport that adds no members and just passes
 * the logic context to the base constructor.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalAbsencesTypesWithDaysXtraReport : track.infrastructure.reporting.XtraReports.EmployeesAbsencesTypesWithDaysXtraReport
    {
        public PortalAbsencesTypesWithDaysXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
