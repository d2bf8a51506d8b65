/*
 * Supplies the "absences" advanced report. It resolves the employees to report on from the filters
 * and loads their absences with reasons for the chosen day range. AdvancedAbsencesReportMapper
 * then turns these into report entries.
 */
namespace track.application.Reporting.Advanced;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced;

public sealed class AdvancedAbsencesDataProvider : IAdvancedReportDataProvider
{
    public string ReportKindKey => "absences";

    public string DisplayName => "Ausências";

    public Type ViewModelType => typeof(AdvancedAbsencesEmployeeReportViewModel);

    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
        var startDate = (filters.StartDate ?? DateTime.Today).Date;
        var endDate = (filters.EndDate ?? DateTime.Today).Date;
        // The end bound is the last second of the end day, so absences on the end date are
        // included; missing dates default to today.
        var endExclusive = endDate.AddDays(1).AddSeconds(-1);
        // With no resolved employees the repository is not queried and the mapper gets an empty
        // list.
        var absences = employeeIds.Count == 0
            ? new List<track.application.Dtos.Aggregates.AbsenceWithReasonDto>()
            : logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                employeeIds,
                startDate,
                endExclusive,
                null,
                0,
                filters.AbsenceApprovedFilter,
                false);
        return Task.FromResult<object>(AdvancedAbsencesReportMapper.Map(absences, logic, employeeIds));
    }
}
