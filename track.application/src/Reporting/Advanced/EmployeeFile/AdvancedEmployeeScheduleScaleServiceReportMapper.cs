/*
 * Builds the rows of the employee-file report on scale services. For the given employee ids it
 * loads display data, photos and the employee-to-scale-service records once. Each record then
 * becomes one row with the employee's identity, the scale service name looked up by id, and
 * formatted start and end dates. The list comes back sorted by employee number and then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeScheduleScaleServiceReportMapper
    {
        /// <summary>
        /// There is one row per loaded record, not per employee. An employee with several scale
        /// services gets several rows, and one with none gets no row. A null list throws on Count.
        /// </summary>
        public static List<ScheduleScaleServiceRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<ScheduleScaleServiceRowViewModel> rows = new List<ScheduleScaleServiceRowViewModel>();
            // With no ids, nothing is loaded and an empty list is returned.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            List<track.domain.Entities.EmployeeScaleServiceDto> raw =
                AdvancedEmployeeFileReportDataLoader.LoadScheduleScaleServices(logic, employeeIds);
            // The auxiliary table is read once before the loop and then searched for each record
            // by Id_ScalesServices. A null Name becomes an empty string.
            List<track.domain.Entities.ScaleServiceDto> scaleServices = logic.AuxiliarTables.ScalesServices;

            foreach (track.domain.Entities.EmployeeScaleServiceDto item in raw)
            {
                ScheduleScaleServiceRowViewModel row = CreateRow(
                    item.IdEmployees,
                    employeeDisplayMap,
                    photoByEmployeeId);
                row.ScaleName = AdvancedEmployeeReportMapperHelper.LookupName(
                    scaleServices,
                    s => s.Id_ScalesServices,
                    s => s.Name ?? string.Empty,
                    item.Id_ScalesServices);
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.EndDate);
                rows.Add(row);
            }

            // LINQ ordering is stable, so rows with the same number and name keep the loader's
            // order. Name ties are compared ignoring case in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Starts an empty row and lets the shared helper fill the identity fields from the maps
        /// built once in Map.
        /// </summary>
        private static ScheduleScaleServiceRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            ScheduleScaleServiceRowViewModel row = new ScheduleScaleServiceRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
