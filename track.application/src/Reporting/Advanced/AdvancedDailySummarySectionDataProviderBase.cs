/*
 * Builds per-employee daily summary reports for one section chosen by each subclass. The employee
 * ids and date range come from the filters; a general day resume is queried for them, and the
 * mapper combines it with the matching enabled employees. Subclasses supply the key, display name
 * and section, and may override the consult options.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;

namespace track.application.Reporting.Advanced;

public abstract class AdvancedDailySummarySectionDataProviderBase : IAdvancedReportDataProvider
{
    public abstract string ReportKindKey { get; }
    public abstract string DisplayName { get; }
    protected abstract AdvancedDailySummarySection Section { get; }

    public Type ViewModelType => typeof(AdvancedDailySummaryEmployeeReportViewModel);

    protected virtual PortalReportsQueries.GeneralDayResumeConsultOptions BuildConsultOptions(ILogicContext logic)
    {
        return PortalReportsQueries.GeneralDayResumeConsultOptions.ForAdvancedReports();
    }

    public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
    {
        var employeeIds = AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
        // A missing start or end date falls back to today, and any time part is dropped, so with
        // no filters the report covers only the current day.
        var startDate = (filters.StartDate ?? DateTime.Today).Date;
        var endDate = (filters.EndDate ?? DateTime.Today).Date;

        var dayResume = PortalReportsQueries.ConsultGeneralDayResume(logic, employeeIds, startDate, endDate, BuildConsultOptions(logic));
        // Only enabled employees whose id is among the resolved ids are passed on, so an id that
        // is not in the enabled list gets no employee entry.
        var employees = logic.EmployeeDetails.EmployeeEnabledList.Where(employee => employeeIds.Contains(employee.IdEmployees));

        var options = new AdvancedDailySummaryMapOptions
        {
            StartDate = startDate,
            EndDate = endDate,
            FillAllDaysInPeriod = false,
            ShowAbsencesColor = logic.Parameters.ParametersDto.ShowAbsencesColor,
            Logic = logic,
            RequestedEmployeeIds = employeeIds,
            Section = Section
        };

        var reports = AdvancedDailySummaryReportMapper.Map(dayResume, employees, options);
        // All the work is done synchronously, and the result is handed back as an already
        // completed task.
        return Task.FromResult<object>(reports);
    }
}
