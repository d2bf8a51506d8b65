/*
 * Turns each blocked vacation period record of the given employees into a report row. The row
 * holds the employee's identity from maps built once, plus the period's formatted start and end
 * dates. No lookup table is involved. Rows are sorted by employee number and then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeVacationNotAllowedReportMapper
    {
        public static List<VacationNotAllowedRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<VacationNotAllowedRowViewModel> rows = new List<VacationNotAllowedRowViewModel>();
            // No selected employees means no loads and an empty list.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            List<track.domain.Entities.EmployeeNotAllowVacationDto> raw =
                AdvancedEmployeeFileReportDataLoader.LoadVacationNotAllowed(logic, employeeIds);

            // Each period record gives one row, so an employee with two blocked periods appears
            // twice.
            foreach (track.domain.Entities.EmployeeNotAllowVacationDto item in raw)
            {
                VacationNotAllowedRowViewModel row = CreateRow(item.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                // Both dates use the non-nullable FormatDate, since this record type supplies them
                // directly.
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.EndDate);
                rows.Add(row);
            }

            // Stable ordering keeps an employee's periods in loader order. Ties on number are
            // broken by name, ignoring case in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Builds an empty row and fills the identity fields from the shared display and photo
        /// maps.
        /// </summary>
        private static VacationNotAllowedRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            VacationNotAllowedRowViewModel row = new VacationNotAllowedRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
