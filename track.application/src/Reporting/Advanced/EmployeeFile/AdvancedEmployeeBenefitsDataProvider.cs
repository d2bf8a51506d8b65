/*
 * Exposes the benefits report under the key "employee-benefits". It resolves employee ids from the
 * filters and passes them to the benefits mapper, whose result becomes the report data.
 */
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>Provider: benefícios por colaborador.</summary>
    public sealed class AdvancedEmployeeBenefitsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-benefits";

        public string DisplayName => "Ficha — Benefícios";

        public System.Type ViewModelType => typeof(BenefitsRowViewModel);

        /// <summary>
        /// The mapper's list is returned already complete inside Task.FromResult, so nothing here
        /// runs asynchronously.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeBenefitsReportMapper.Map(logic, employeeIds));
        }
    }
}
