/*
 * Exposes the employee report on periods where vacation is not allowed, under the key
 * "employee-vacation-not-allowed". It resolves employee ids from the filters and returns the
 * mapper's rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeVacationNotAllowedDataProvider : IAdvancedReportDataProvider
    {
        /// <inheritdoc />
        public string ReportKindKey => "employee-vacation-not-allowed";

        /// <inheritdoc />
        public string DisplayName => "Ficha — Períodos férias não permitidos";

        /// <inheritdoc />
        public Type ViewModelType => typeof(VacationNotAllowedRowViewModel);

        /// <inheritdoc />
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            List<Guid> employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            // The list is built synchronously and wrapped in a completed task. Exceptions
            // therefore come straight out of this call, and the object holds a
            // List<VacationNotAllowedRowViewModel>.
            return Task.FromResult<object>(AdvancedEmployeeVacationNotAllowedReportMapper.Map(logic, employeeIds));
        }
    }
}
