/*
 * Supplies the salary history section of the employee file report. It resolves the filtered
 * employee ids and passes them to the salary mapper, whose row list is returned as the report
 * data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Histórico salarial do colaborador (EmployeeSalary), uma linha por registro.
    /// </summary>
    public sealed class AdvancedEmployeeSalaryDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-salary";
        public string DisplayName => "Ficha — Salários";
        public Type ViewModelType => typeof(SalaryRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // The lookup and mapping complete synchronously before Task.FromResult, so errors
            // propagate directly to the caller.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeSalaryReportMapper.Map(logic, employeeIds));
        }
    }
}
