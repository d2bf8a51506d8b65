/*
 * Exposes the employee extra-hour types report under the key "employee-type-extra-hours". It
 * resolves employee ids from the filters and returns the mapper's rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeTypeExtraHoursDataProvider : IAdvancedReportDataProvider
    {
        /// <inheritdoc />
        public string ReportKindKey => "employee-type-extra-hours";

        /// <inheritdoc />
        public string DisplayName => "Ficha — Tipos de horas extra";

        /// <inheritdoc />
        public Type ViewModelType => typeof(TypeExtraHoursRowViewModel);

        /// <inheritdoc />
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            List<Guid> employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            // Runs synchronously in a completed task, so mapper exceptions are thrown directly by
            // GetDataAsync. The object returned is a List<TypeExtraHoursRowViewModel>, matching
            // ViewModelType.
            return Task.FromResult<object>(AdvancedEmployeeTypeExtraHoursReportMapper.Map(logic, employeeIds));
        }
    }
}
