/*
 * Supplies the operational-skills section of the employee file report. It resolves the employee
 * ids chosen by the filters and passes them to the operational-skills mapper, whose row list
 * becomes the report data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Habilidades operacionais com vencimento (EmployeeOperationSkill), uma linha por habilidade.
    /// </summary>
    public sealed class AdvancedEmployeeOperationalSkillsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-operational-skills";
        public string DisplayName => "Ficha — Habilidades operacionais";
        public Type ViewModelType => typeof(OperationalSkillsRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Ids are resolved and mapped before Task.FromResult runs, so the work is synchronous
            // and any exception reaches the caller directly rather than through the returned task.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeOperationalSkillsReportMapper.Map(logic, employeeIds));
        }
    }
}
