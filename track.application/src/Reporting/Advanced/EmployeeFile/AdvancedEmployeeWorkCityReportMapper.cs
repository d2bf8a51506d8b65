/*
 * Turns each employee's work-city assignments into display rows. The display and photo maps are
 * built once and the city table is read once; each loaded assignment becomes a row. Its city name
 * is looked up by IdCity and its start and end dates are formatted. Rows are sorted by employee
 * number and then name, and an empty id list returns an empty list without loading.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting.Advanced.EmployeeFile;

public static class AdvancedEmployeeWorkCityReportMapper
{
    public static List<WorkCityRowViewModel> Map(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds)
    {
        var rows = new List<WorkCityRowViewModel>();
        if (employeeIds.Count == 0)
            return rows;

        var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
        var photoMap = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

        var workCities = AdvancedEmployeeFileReportDataLoader.LoadWorkCities(logic, employeeIds);
        // The city table is fetched once here rather than per row.
        var cities = logic.AuxiliarTables.Cities;
        foreach (var workCity in workCities)
        {
            var row = CreateRow(workCity.IdEmployees, employeeDisplayMap, photoMap);
            // Matches the assignment's IdCity against the table's IdCity through the nullable
            // lookup; a city with a null name contributes an empty string.
            row.CityName = AdvancedEmployeeReportMapperHelper.LookupNameNullable(
                cities, c => c.IdCity, c => c.Name ?? string.Empty, workCity.IdCity);
            row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(workCity.StartDate);
            row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(workCity.EndDate);
            rows.Add(row);
        }

        // Stable ordering keeps several cities of one employee in loader order.
        return rows
            .OrderBy(row => row.EmployeeNumber)
            .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
    }

    private static WorkCityRowViewModel CreateRow(
        Guid employeeId,
        IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
        IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
    {
        var row = new WorkCityRowViewModel();
        AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
        return row;
    }
}
