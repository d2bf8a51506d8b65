/*
 * Exposes the automatic schedule parameters report under the key
 * "employee-ai-schedule-parameters". It passes the employee ids resolved from the filters to its
 * mapper.
 */
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>Provider: parâmetros globais de escalas IA por colaborador (1 linha por colaborador × parametrização).</summary>
    public sealed class AdvancedEmployeeAiScheduleParametersDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-ai-schedule-parameters";

        public string DisplayName => "Ficha — Escalas automáticas — Parâmetros";

        public System.Type ViewModelType => typeof(AiScheduleParametersRowViewModel);

        /// <summary>
        /// The work runs synchronously inside Task.FromResult, so failures are thrown by this call
        /// rather than when the task is awaited.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeAiScheduleParametersReportMapper.Map(logic, employeeIds));
        }
    }
}
