/*
 * Loads the vacation records of the resolved employees within the filtered dates and approval
 * filter, then groups them into per-employee report entries through AdvancedVacationsReportMapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Reporting.Advanced
{
    public sealed class AdvancedVacationsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "vacations";

        public string DisplayName => "Férias";

        public Type ViewModelType => typeof(AdvancedVacationsEmployeeReportViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
            var start = (filters.StartDate ?? DateTime.Today).Date;
            var end = (filters.EndDate ?? DateTime.Today).Date;
            // Moves the end to 23:59:59 of the end day, so the last day is covered up to its final
            // second.
            var endExclusive = end.AddDays(1).AddSeconds(-1);

            // With no employee ids the repository is not called, and the mapper then finds no
            // vacations and returns an empty list.
            var vacationDtos = employeeIds.Count == 0
                ? new List<VacationDto>()
                : logic.VacationRepository.GetVacationListDto(
                    employeeIds,
                    start,
                    endExclusive,
                    filters.AbsenceApprovedFilter);

            var rows = AdvancedVacationsReportMapper.Map(vacationDtos, logic, employeeIds);

            return Task.FromResult<object>(rows);
        }
    }
}
