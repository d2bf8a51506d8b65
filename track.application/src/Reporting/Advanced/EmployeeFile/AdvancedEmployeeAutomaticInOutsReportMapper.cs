/*
 * Builds one report row per automatic movement record of the given employees. It turns each
 * record's flags, dates, tolerance, weekdays, movement type and time into display text. Employee
 * display data, photos, records and the auxiliary movement types table are all read once before
 * the loop. Each record then gets its identity from the shared helper plus its own fields, and the
 * rows are sorted by employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>ViewModel maps for the advanced employee file automatic in-outs report.</summary>
    public static class AdvancedEmployeeAutomaticInOutsReportMapper
    {
        public static List<AutomaticInOutsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<AutomaticInOutsRowViewModel>();
            // An empty id list returns before anything is loaded.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var records = AdvancedEmployeeFileReportDataLoader.LoadAutomaticInOuts(logic, employeeIds);
            var movementTypes = logic.AuxiliarTables.MovimentTypes;

            // Each record gives one row, so employees without automatic movements do not appear.
            foreach (var record in records)
            {
                var row = CreateRow(record.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                // Active and AccordingToSchedule use the integer flag formatter. The three
                // movement options below use the boolean formatter.
                row.Active = AdvancedEmployeeReportMapperHelper.FormatBoolInt(record.Active);
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(record.BeginDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(record.EndDate);
                // The tolerance column is filled from RandomTime, formatted as a time of day.
                row.Tolerance = AdvancedEmployeeReportMapperHelper.FormatTimeOfDay(record.RandomTime);
                row.AccordingToSchedule = AdvancedEmployeeReportMapperHelper.FormatBoolInt(record.AccordingToSchedule);
                row.EntryExitMovements = AdvancedEmployeeReportMapperHelper.FormatBool(record.AddEntryExitMovements);
                row.BreakMovements = AdvancedEmployeeReportMapperHelper.FormatBool(record.AddBreakMovements);
                row.DeviceMovementsRequired = AdvancedEmployeeReportMapperHelper.FormatBool(record.OnlyAddIfHaveMovements);
                // DaysToRepeat is copied as it is, and null becomes an empty string.
                row.DaysOfTheWeek = record.DaysToRepeat ?? string.Empty;
                // The movement type name is found by matching the record's MovimentType against
                // IdMovimentsType.
                row.MovementTypeName = AdvancedEmployeeReportMapperHelper.LookupName(
                    movementTypes,
                    item => item.IdMovimentsType,
                    item => item.Name ?? string.Empty,
                    record.MovimentType);
                // A null time becomes an empty string.
                row.Time = record.Time ?? string.Empty;
                rows.Add(row);
            }

            // Rows are sorted by employee number, then by name ignoring case in the current
            // culture. The sort is stable, so one employee's movements keep the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Identity and photo are filled by the shared helper before the caller sets the
        /// record-specific fields.
        /// </summary>
        private static AutomaticInOutsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new AutomaticInOutsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
