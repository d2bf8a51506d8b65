/*
 * Builds one report row per allowed-schedule record loaded for the given employees. Employee
 * identity and photo come from shared helpers, and the schedule name comes from the auxiliary
 * schedules table. All lookups are prepared once before the loop. Each record then becomes a row
 * with formatted dates and a base-schedule flag, and the rows are sorted by employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeAiScheduleAllowedReportMapper
    {
        public static List<AiScheduleAllowedRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<AiScheduleAllowedRowViewModel>();
            // With no ids, nothing is looked up and an empty list is returned.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            // Display data, photos and records are each loaded once for the whole id list before
            // any row is built.
            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var records = AdvancedEmployeeFileReportDataLoader.LoadAiAllowedSchedules(logic, employeeIds);
            var schedules = logic.AuxiliarTables.Schedules;

            // Rows follow records, so an employee with no records gets no row and one with several
            // records gets several rows.
            foreach (var entry in records)
            {
                var row = CreateRow(entry.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                // The schedule name is found by matching the record's IdSchedule against
                // IdSchedules in the auxiliary table.
                row.ScheduleName = AdvancedEmployeeReportMapperHelper.LookupName(
                    schedules,
                    item => item.IdSchedules,
                    item => item.Name ?? string.Empty,
                    entry.IdSchedule);
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(entry.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDateNullable(entry.EndDate);
                row.IsBaseSchedule = AdvancedEmployeeReportMapperHelper.FormatBool(entry.IsBaseSchedule);
                rows.Add(row);
            }

            // Rows are sorted by employee number, then by name ignoring case in the current
            // culture. OrderBy is stable, so one employee's rows keep the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Identity fields and the photo are applied through the shared helper, in the same way as
        /// the other employee file mappers here.
        /// </summary>
        private static AiScheduleAllowedRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new AiScheduleAllowedRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
