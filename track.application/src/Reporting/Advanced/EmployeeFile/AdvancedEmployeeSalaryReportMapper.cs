/*
 * Turns each loaded salary record of the selected employees into one report row. Each row carries
 * the employee's identity and photo, the salary type name from the salary types table, the
 * formatted date, the value and the document name. Identity and photo maps are loaded once and
 * shared by all rows. The result is sorted by employee number and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapeia EmployeeSalaryDto para a view model de histórico salarial.
    /// </summary>
    public static class AdvancedEmployeeSalaryReportMapper
    {
        public static List<SalaryRowViewModel> Map(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<SalaryRowViewModel>();
            // No ids means an empty list and no loading at all.
            if (employeeIds.Count == 0)
                return rows;

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var items = AdvancedEmployeeFileReportDataLoader.LoadSalaries(logic, employeeIds);
            var salaryTypes = logic.AuxiliarTables.SalaryTypes;

            foreach (var item in items)
            {
                // One row per salary record, so an employee's full history appears as consecutive
                // rows after sorting.
                var row = CreateRow(item.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                row.SalaryTypeName = AdvancedEmployeeReportMapperHelper.LookupName(
                    salaryTypes,
                    s => s.IdSalaryType,
                    s => s.Name ?? string.Empty,
                    item.IdSalaryType);
                row.SalaryDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.Date);
                // Value uses its own ToString with no explicit format argument.
                row.Value = item.Value.ToString();
                // Only the stored document name is shown, and null becomes an empty string.
                row.FileName = item.DocumentName ?? string.Empty;
                rows.Add(row);
            }

            // The stable sort keeps each employee's salary records in the order the loader
            // returned them. Name ties are compared case-insensitively in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Fills only the employee columns. Map adds the salary fields.
        /// </summary>
        private static SalaryRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new SalaryRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
