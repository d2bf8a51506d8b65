/*
 * Portal subclass of EmployeesExtraHoursParamXtraReport that adds no members and only forwards the
 * logic context to the base.
 */
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCharacterizedOvertimeXtraReport : track.infrastructure.reporting.XtraReports.EmployeesExtraHoursParamXtraReport
    {
        public PortalCharacterizedOvertimeXtraReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
