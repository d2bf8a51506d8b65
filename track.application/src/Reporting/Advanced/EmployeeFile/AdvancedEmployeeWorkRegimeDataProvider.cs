/*
 * Exposes the employee work-regime report under the key "employee-work-regime". It resolves the
 * employee ids from the filters and maps them to WorkRegimeRowViewModel rows.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Threading.Tasks;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile;

public sealed class AdvancedEmployeeWorkRegimeDataProvider : IAdvancedReportDataProvider
{
    public string ReportKindKey => "employee-work-regime";
    public string DisplayName => "Ficha — Regime de trabalho";
    public Type ViewModelType => typeof(WorkRegimeRowViewModel);

    /// <summary>
    /// Runs synchronously and returns the list in a completed task typed as object.
    /// </summary>
    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
        return Task.FromResult<object>(
            AdvancedEmployeeWorkRegimeReportMapper.Map(logic, employeeIds));
    }
}
