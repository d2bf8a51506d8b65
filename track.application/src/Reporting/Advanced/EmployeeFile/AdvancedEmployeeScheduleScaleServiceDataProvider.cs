/*
 * Supplies the service scale section of the employee file report. It resolves the employee ids
 * chosen by the filters and passes them to the service scale mapper, whose returned rows become
 * the report data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Escalas de serviço do colaborador.
    /// </summary>
    public sealed class AdvancedEmployeeScheduleScaleServiceDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-schedule-scale-service";
        public string DisplayName => "Ficha — Escalas de serviço";
        public Type ViewModelType => typeof(ScheduleScaleServiceRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // All work happens synchronously before Task.FromResult, so any exception from
            // resolving or mapping is thrown to the caller rather than carried by the task.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeScheduleScaleServiceReportMapper.Map(logic, employeeIds));
        }
    }
}
