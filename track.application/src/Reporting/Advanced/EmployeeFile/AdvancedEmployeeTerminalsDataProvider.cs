/*
 * Exposes the employee terminals report under the key "employee-terminals". It resolves employee
 * ids from the filters and hands them to the terminals mapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeTerminalsDataProvider : IAdvancedReportDataProvider
    {
        /// <inheritdoc />
        public string ReportKindKey => "employee-terminals";

        /// <inheritdoc />
        public string DisplayName => "Ficha — Terminais";

        /// <inheritdoc />
        public Type ViewModelType => typeof(TerminalsRowViewModel);

        /// <inheritdoc />
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            List<Guid> employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            // Nothing here awaits, so the list is wrapped in a completed task. Any exception from
            // resolving ids or mapping escapes directly from this call. Callers cast the object
            // result to List<TerminalsRowViewModel>.
            return Task.FromResult<object>(AdvancedEmployeeTerminalsReportMapper.Map(logic, employeeIds));
        }
    }
}
