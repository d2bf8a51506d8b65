/*
 * Supplies the "characterized-overtime" advanced report. It resolves the employees from the
 * filters and loads their extra-hour entries dated within the chosen day range, sorted by date.
 * AdvancedCharacterizedOvertimeReportMapper then builds the report entries from them.
 */
namespace track.application.Reporting.Advanced;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Entities;

public sealed class AdvancedCharacterizedOvertimeDataProvider : IAdvancedReportDataProvider
{
    public string ReportKindKey => "characterized-overtime";

    public string DisplayName => "Tipos de horas extra";

    public Type ViewModelType => typeof(AdvancedCharacterizedOvertimeEmployeeReportViewModel);

    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
        var startDate = (filters.StartDate ?? DateTime.Today).Date;
        var endDate = (filters.EndDate ?? DateTime.Today).Date;
        // The last second of the end day, so entries dated on the end date fall inside the Between
        // range; missing dates default to today.
        var endExclusive = endDate.AddDays(1).AddSeconds(-1);
        // No resolved employees means no query and an empty entry list for the mapper.
        var extraHours = employeeIds.Count == 0
            ? new List<ExtraHourDto>()
            : logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    CrudFilter.In(nameof(ExtraHourDto.IdEmployees), employeeIds),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endExclusive)
                },
                new[]
                {
                    CrudOrderBy.Ascending(nameof(ExtraHourDto.Date))
                });
        return Task.FromResult<object>(AdvancedCharacterizedOvertimeReportMapper.Map(extraHours, logic, employeeIds));
    }
}
