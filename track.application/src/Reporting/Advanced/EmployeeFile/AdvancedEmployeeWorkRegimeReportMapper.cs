/*
 * Turns employees' work-regime records into display rows. The display and photo maps are built
 * once; each loaded regime then becomes a row with its active flag, dates, on-site day count and
 * period name. Rows are sorted by employee number and then name. An empty id list returns an empty
 * list without loading anything.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting.Advanced.EmployeeFile;

public static class AdvancedEmployeeWorkRegimeReportMapper
{
    public static List<WorkRegimeRowViewModel> Map(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds)
    {
        var rows = new List<WorkRegimeRowViewModel>();
        if (employeeIds.Count == 0)
            return rows;

        var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
        var photoMap = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

        var regimes = AdvancedEmployeeFileReportDataLoader.LoadWorkRegimes(logic, employeeIds);
        foreach (var regime in regimes)
        {
            var row = CreateRow(regime.IdEmployee, employeeDisplayMap, photoMap);
            row.Active = AdvancedEmployeeReportMapperHelper.FormatBool(regime.IsActive);
            row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(regime.StartDate);
            // The end date may be absent, so it goes through the nullable formatter, while the
            // start date uses the plain one.
            row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDateNullable(regime.EndDate);
            // NumberDays is written with the current culture's default number formatting.
            row.OnSiteDays = regime.NumberDays.ToString();
            // The period name comes from the data loader's mapping of PeriodType, not from a
            // lookup table.
            row.Period = AdvancedEmployeeFileReportDataLoader.ResolveWorkRegimePeriodName(regime.PeriodType);
            rows.Add(row);
        }

        // Stable ordering keeps an employee's regimes in loader order; names compare
        // case-insensitively.
        return rows
            .OrderBy(row => row.EmployeeNumber)
            .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
    }

    private static WorkRegimeRowViewModel CreateRow(
        Guid employeeId,
        IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
        IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
    {
        var row = new WorkRegimeRowViewModel();
        AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
        return row;
    }
}
