/*
 * Exposes the vacation-summary employee report under the key "employee-vacation-resume". It
 * resolves the employee ids from the filters and maps them to VacationResumeRowViewModel rows.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Threading.Tasks;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile;

public sealed class AdvancedEmployeeVacationResumeDataProvider : IAdvancedReportDataProvider
{
    public string ReportKindKey => "employee-vacation-resume";
    public string DisplayName => "Ficha — Resumo férias";
    public Type ViewModelType => typeof(VacationResumeRowViewModel);

    /// <summary>
    /// The work is synchronous; the list is returned in an already completed task typed as object.
    /// </summary>
    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
        return Task.FromResult<object>(
            AdvancedEmployeeVacationResumeReportMapper.Map(logic, employeeIds));
    }
}
