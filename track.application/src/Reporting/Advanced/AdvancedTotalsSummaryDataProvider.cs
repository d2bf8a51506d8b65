/*
 * Builds the rows of the daily-summary totals report, with one row per mapped employee carrying
 * the period totals. It resolves the employee ids from the filters and runs
 * PortalReportsQueries.ConsultGeneralDayResume with the advanced-report options over the date
 * range. It then maps the result through AdvancedDailySummaryReportMapper together with the
 * enabled employees among those ids, and flattens each mapped entry into a totals row. All the
 * work runs synchronously and is returned as an already completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Enums;

namespace track.application.Reporting.Advanced
{
    public sealed class AdvancedTotalsSummaryDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "totals-summary";

        public string DisplayName => "Totais do resumo diário";

        public Type ViewModelType => typeof(AdvancedTotalsSummaryRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
            // Missing dates default to today and any time part is dropped, so with no date filters
            // the report covers the current day only.
            var start = (filters.StartDate ?? DateTime.Today).Date;
            var end = (filters.EndDate ?? DateTime.Today).Date;

            var result = PortalReportsQueries.ConsultGeneralDayResume(
                logic,
                employeeIds,
                start,
                end,
                PortalReportsQueries.GeneralDayResumeConsultOptions.ForAdvancedReports());

            var employeesInScope = logic.EmployeeDetails.EmployeeEnabledList
                .Where(e => employeeIds.Contains(e.IdEmployees));

            // The mapper is asked to fill every day of the period when either of the two report
            // parameters is switched on.
            var fillAll = logic.Parameters.ParametersDto.AllDaysInReports
                || logic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays;

            var masters = AdvancedDailySummaryReportMapper.Map(
                result,
                employeesInScope,
                new AdvancedDailySummaryMapOptions
                {
                    StartDate = start,
                    EndDate = end,
                    FillAllDaysInPeriod = fillAll,
                    ShowAbsencesColor = logic.Parameters.ParametersDto.ShowAbsencesColor,
                    Logic = logic,
                    RequestedEmployeeIds = employeeIds
                });

            // Rows are sorted by employee number and then by name, so the final order does not
            // depend on the order the mapper produced.
            var rows = masters
                .OrderBy(master => master.Employee.EmployeeNumber)
                .ThenBy(master => master.Employee.EmployeeName)
                .Select(master => new AdvancedTotalsSummaryRowViewModel
                {
                    IdEmployee = master.Employee.IdEmployee,
                    EmployeeNumber = master.Employee.EmployeeNumber,
                    EmployeeName = master.Employee.EmployeeName,
                    DepartmentName = master.Employee.DepartmentName,
                    RhEmployeeNumber = master.Employee.RhEmployeeNumber,
                    PhotoBytes = master.Employee.PhotoBytes,
                    ExpectedHours = master.Totals.ExpectedHours,
                    EffectiveHours = master.Totals.EffectiveHours,
                    Late = master.Totals.Late,
                    ExtraHours = master.Totals.ExtraHours,
                    AbsenceInfo = master.Totals.AbsenceInfo
                })
                .ToList();

            return Task.FromResult<object>(rows);
        }
    }
}
