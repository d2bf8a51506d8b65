/*
 * Maps each schedule profile assignment of the selected employees to one report row. Each row
 * holds the employee's identity and photo, the profile name looked up in the profiles table, and
 * the formatted start and end dates. Identity and photo maps are built once per call and shared by
 * every row. The rows are then ordered by employee number and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapeia EmployeeProfileDto para a view model de escalas do colaborador.
    /// </summary>
    public static class AdvancedEmployeeScheduleProfileReportMapper
    {
        public static List<ScheduleProfileRowViewModel> Map(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<ScheduleProfileRowViewModel>();
            // An empty id list short-circuits to an empty result without loading anything.
            if (employeeIds.Count == 0)
                return rows;

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var items = AdvancedEmployeeFileReportDataLoader.LoadScheduleProfiles(logic, employeeIds);
            var profiles = logic.AuxiliarTables.Profiles;

            foreach (var item in items)
            {
                // Each assignment gives one row, so an employee with several profiles over time
                // gets one row per period.
                var row = CreateRow(item.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.ScaleName = AdvancedEmployeeReportMapperHelper.LookupName(
                    profiles,
                    p => p.IdProfile,
                    p => p.Name ?? string.Empty,
                    item.IdProfile);
                // Start and end both go through FormatDate, so the two columns share one format.
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.DataInit);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.DataEnd);
                rows.Add(row);
            }

            // The stable sort leaves each employee's assignments in load order. Equal numbers fall
            // back to a case-insensitive current-culture name comparison.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Sets only the employee columns. Map fills in the profile name and dates.
        /// </summary>
        private static ScheduleProfileRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new ScheduleProfileRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
