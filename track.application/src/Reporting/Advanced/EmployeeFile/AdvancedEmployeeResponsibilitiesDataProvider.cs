/*
 * Supplies the responsibilities section of the employee file report. It resolves the employee ids
 * chosen by the filters and passes them to the responsibilities mapper, whose row list becomes the
 * report data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Responsabilidades do colaborador (ResponsibilityEmployee), uma linha por associação.
    /// </summary>
    public sealed class AdvancedEmployeeResponsibilitiesDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-responsibilities";
        public string DisplayName => "Ficha — Responsabilidades";
        public Type ViewModelType => typeof(ResponsibilitiesRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Everything runs synchronously before Task.FromResult, so a failure in resolving or
            // mapping is thrown straight to the caller instead of being stored in the task.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeResponsibilitiesReportMapper.Map(logic, employeeIds));
        }
    }
}
