/*
 * Exposes the employee work-city report under the key "employee-work-city". It resolves the
 * employee ids from the filters and maps them to WorkCityRowViewModel rows.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Threading.Tasks;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile;

public sealed class AdvancedEmployeeWorkCityDataProvider : IAdvancedReportDataProvider
{
    public string ReportKindKey => "employee-work-city";
    public string DisplayName => "Ficha — Cidades de trabalho";
    public Type ViewModelType => typeof(WorkCityRowViewModel);

    /// <summary>
    /// Runs synchronously and returns the list in a completed task typed as object.
    /// </summary>
    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
        return Task.FromResult<object>(
            AdvancedEmployeeWorkCityReportMapper.Map(logic, employeeIds));
    }
}
