/*
 * Exposes the automatic in-outs report under the key "employee-automatic-in-outs". It resolves
 * employee ids from the filters and passes them to the matching mapper.
 */
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>Provider: marcações automáticas por colaborador (1 linha por colaborador × marcação automática).</summary>
    public sealed class AdvancedEmployeeAutomaticInOutsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-automatic-in-outs";

        public string DisplayName => "Ficha — Marcações automáticas";

        public System.Type ViewModelType => typeof(AutomaticInOutsRowViewModel);

        /// <summary>
        /// The work is synchronous and wrapped with Task.FromResult, so exceptions are thrown
        /// directly by this call.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeAutomaticInOutsReportMapper.Map(logic, employeeIds));
        }
    }
}
