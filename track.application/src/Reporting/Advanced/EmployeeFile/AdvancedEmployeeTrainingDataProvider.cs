/*
 * Exposes the employee training report under the key "employee-training". It resolves employee ids
 * from the filters and returns the training mapper's rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeTrainingDataProvider : IAdvancedReportDataProvider
    {
        /// <inheritdoc />
        public string ReportKindKey => "employee-training";

        /// <inheritdoc />
        public string DisplayName => "Ficha — Formação";

        /// <inheritdoc />
        public Type ViewModelType => typeof(TrainingRowViewModel);

        /// <inheritdoc />
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            List<Guid> employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            // The result is computed synchronously and returned as a completed task. An exception
            // surfaces from this call itself, and the object holds a List<TrainingRowViewModel>.
            return Task.FromResult<object>(AdvancedEmployeeTrainingReportMapper.Map(logic, employeeIds));
        }
    }
}
