/*
 * Exposes the employee tasks report under the key "employee-tasks". It resolves employee ids from
 * the filters and returns the tasks mapper's row list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeTasksDataProvider : IAdvancedReportDataProvider
    {
        /// <inheritdoc />
        public string ReportKindKey => "employee-tasks";

        /// <inheritdoc />
        public string DisplayName => "Ficha — Tarefas";

        /// <inheritdoc />
        public Type ViewModelType => typeof(TasksRowViewModel);

        /// <inheritdoc />
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            List<Guid> employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            // The work runs synchronously inside a completed task, so a mapper exception is thrown
            // straight out of GetDataAsync rather than faulting the task. The boxed result is a
            // List<TasksRowViewModel>, matching ViewModelType.
            return Task.FromResult<object>(AdvancedEmployeeTasksReportMapper.Map(logic, employeeIds));
        }
    }
}
