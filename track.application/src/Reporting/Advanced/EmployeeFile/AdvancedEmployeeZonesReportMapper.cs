/*
 * Turns employee-zone links into display rows, one per link. The display and photo maps are built
 * once and the zone table is read once. Each row gets the employee's identity and the zone name
 * matched by IdZones. An empty id list returns an empty list, and rows are sorted by employee
 * number and then name.
 */
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting.Advanced.EmployeeFile;

public static class AdvancedEmployeeZonesReportMapper
{
    public static List<ZonesRowViewModel> Map(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds)
    {
        var rows = new List<ZonesRowViewModel>();
        if (employeeIds.Count == 0)
            return rows;

        var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
        var photoMap = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

        var employeeZones = AdvancedEmployeeFileReportDataLoader.LoadZones(logic, employeeIds);
        // The zone table is read once here, outside the loop.
        var zones = logic.AuxiliarTables.Zones;
        foreach (var employeeZone in employeeZones)
        {
            var row = CreateRow(employeeZone.IdEmployees, employeeDisplayMap, photoMap);
            // Uses the non-nullable lookup because IdZones on the link is passed as a plain value;
            // a null zone name becomes an empty string.
            row.ZoneName = AdvancedEmployeeReportMapperHelper.LookupName(
                zones, z => z.IdZones, z => z.Name ?? string.Empty, employeeZone.IdZones);
            rows.Add(row);
        }

        return rows
            .OrderBy(row => row.EmployeeNumber)
            .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
    }

    private static ZonesRowViewModel CreateRow(
        Guid employeeId,
        IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
        IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
    {
        var row = new ZonesRowViewModel();
        AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
        return row;
    }
}
