/*
 * Exposes the aptitude exams report under the key "employee-aptitude-exams". It resolves employee
 * ids from the filters and passes them to the aptitude exams mapper.
 */
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>Provider: exames de aptidão por colaborador (1 linha por colaborador × exame).</summary>
    public sealed class AdvancedEmployeeAptitudeExamsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-aptitude-exams";

        public string DisplayName => "Ficha — Exames de aptidão";

        public System.Type ViewModelType => typeof(AptitudeExamsRowViewModel);

        /// <summary>
        /// Everything runs synchronously, and the finished list is wrapped in a completed task.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeAptitudeExamsReportMapper.Map(logic, employeeIds));
        }
    }
}
