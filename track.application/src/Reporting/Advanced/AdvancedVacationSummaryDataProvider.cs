/*
 * Produces the vacation summary rows for a single year, taken from the start-date filter or else
 * the current year; the end date is not used. The resolved employees are turned into report
 * entries, passed to AbsenceReport for that year, and the result is mapped into row view models.
 */
using System;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Reporting.Advanced
{
    public sealed class AdvancedVacationSummaryDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "vacation-summary";

        public string DisplayName => "Resumo de férias";

        public Type ViewModelType => typeof(AdvancedVacationSummaryRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
            var year = (filters.StartDate ?? DateTime.Today).Year;

            var employeeReports = AdvancedVacationSummaryReportMapper.BuildEmployeeReportList(logic, employeeIds);
            var result = new AbsenceReport(logic).GetVacationResumeReport(employeeReports, year);
            var rows = AdvancedVacationSummaryReportMapper.Map(result, logic);

            return Task.FromResult<object>(rows);
        }
    }
}
