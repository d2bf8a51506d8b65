/*
 * Builds the daily summary report. It picks the employees, fixes the date range and runs the
 * general day resume query for that range. It then passes the result, the matching enabled
 * employees and the display settings to the mapper that produces the view model. The work is
 * synchronous and is returned as a completed task.
 */
namespace track.application.Reporting.Advanced
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using track.application.Dtos.Aggregates;
    using track.application.Interfaces;
    using track.application.ViewModels.Reporting.Advanced;

    public sealed class AdvancedDailySummaryDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "daily-summary";

        public string DisplayName => "Resumo diário";

        public Type ViewModelType => typeof(AdvancedDailySummaryEmployeeReportViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = ResolveEmployeeIds(filters, logic);
            // A missing date falls back to today and the time part is dropped, so with both dates
            // null the period is the single current day.
            var startDate = (filters.StartDate ?? DateTime.Today).Date;
            var endDate = (filters.EndDate ?? DateTime.Today).Date;

            var queryOptions = PortalReportsQueries.GeneralDayResumeConsultOptions.ForAdvancedReports();
            var result = PortalReportsQueries.ConsultGeneralDayResume(
                logic,
                employeeIds,
                startDate,
                endDate,
                queryOptions);

            var employees = logic.EmployeeDetails.EmployeeEnabledList
                .Where(employee => employeeIds.Contains(employee.IdEmployees));

            // Days are filled across the whole period when either parameter is on.
            var fillAllDaysInPeriod = logic.Parameters.ParametersDto.AllDaysInReports
                || logic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays;

            object viewModel = AdvancedDailySummaryReportMapper.Map(
                result,
                employees,
                new AdvancedDailySummaryMapOptions
                {
                    StartDate = startDate,
                    EndDate = endDate,
                    FillAllDaysInPeriod = fillAllDaysInPeriod,
                    ShowAbsencesColor = logic.Parameters.ParametersDto.ShowAbsencesColor,
                    Logic = logic,
                    RequestedEmployeeIds = employeeIds
                });

            return Task.FromResult(viewModel);
        }

        internal static List<Guid> ResolveEmployeeIds(
            AdvancedReportFilterContext filters,
            ILogicContext logic)
        {
            // When this role flag is set, the user's own IdEmployeeList is returned as is, and the
            // employee and department filters are ignored.
            if (logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                return logic.EmployeeDetails.IdEmployeeList.ToList();
            }

            IEnumerable<EmployeeAggregateDto> employees = logic.EmployeeDetails.EmployeeEnabledList;

            // With no selection, every enabled employee is included. Otherwise an employee is kept
            // when its id or its department is selected, so the two filters combine as a union. An
            // employee with no department can match only by id.
            if (filters.SelectedEmployeeIds.Count > 0 || filters.SelectedDepartmentIds.Count > 0)
            {
                employees = employees.Where(employee =>
                    filters.SelectedEmployeeIds.Contains(employee.IdEmployees) ||
                    (employee.Department != null && filters.SelectedDepartmentIds.Contains(employee.Department.IdDepartment)));
            }

            return employees
                .Select(employee => employee.IdEmployees)
                .Distinct()
                .ToList();
        }
    }
}
