/*
 * Produces one report row per responsibility assignment of the selected employees. Each row pairs
 * the employee's identity and photo with the responsibility name looked up in the responsibilities
 * table. Identity and photo maps are loaded once and shared by all rows. The rows are then sorted
 * by employee number and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapeia EmployeeResponsibilityDto para a view model de responsabilidades.
    /// </summary>
    public static class AdvancedEmployeeResponsibilitiesReportMapper
    {
        public static List<ResponsibilitiesRowViewModel> Map(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<ResponsibilitiesRowViewModel>();
            // With no ids, the method returns the empty list and skips every load.
            if (employeeIds.Count == 0)
                return rows;

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var items = AdvancedEmployeeFileReportDataLoader.LoadResponsibilities(logic, employeeIds);
            var responsibilities = logic.AuxiliarTables.Responsibilities;

            foreach (var item in items)
            {
                // Rows are per record, so an employee with three responsibilities gets three rows.
                // The sort then keeps those rows together.
                var row = CreateRow(item.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.ResponsibilityName = AdvancedEmployeeReportMapperHelper.LookupName(
                    responsibilities,
                    r => r.IdResponsibility,
                    r => r.Name ?? string.Empty,
                    item.IdResponsibility);
                rows.Add(row);
            }

            // The stable sort keeps each employee's records in load order. Equal numbers fall back
            // to a case-insensitive name comparison in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Fills only the employee columns. The responsibility name is set by Map.
        /// </summary>
        private static ResponsibilitiesRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new ResponsibilitiesRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
