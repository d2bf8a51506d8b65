/*
 * Supplies the schedule profile section of the employee file report. It resolves the filtered
 * employee ids and passes them to the schedule profile mapper, whose rows become the report data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Escalas (perfis de jornada) do colaborador, uma linha por atribuição.
    /// </summary>
    public sealed class AdvancedEmployeeScheduleProfileDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-schedule-profile";
        public string DisplayName => "Ficha — Escalas";
        public Type ViewModelType => typeof(ScheduleProfileRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Both steps finish before the completed task is returned, so the method never awaits
            // and exceptions reach the caller synchronously.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeScheduleProfileReportMapper.Map(logic, employeeIds));
        }
    }
}
