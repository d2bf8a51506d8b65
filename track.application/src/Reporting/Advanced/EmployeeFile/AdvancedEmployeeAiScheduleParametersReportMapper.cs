/*
 * Builds one report row per automatic schedule parameter record of the given employees, with
 * identity and photo supplied by shared helpers. The display map, photos and records are loaded
 * once. For each record, the dates are formatted, the three consecutive-day limits are turned into
 * text and the allowed days are copied. The rows are then sorted by employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeAiScheduleParametersReportMapper
    {
        public static List<AiScheduleParametersRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<AiScheduleParametersRowViewModel>();
            // An empty id list returns before anything is loaded.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var records = AdvancedEmployeeFileReportDataLoader.LoadAiScheduleParameters(logic, employeeIds);

            // Each record gives one row, so employees with no parameter records do not appear.
            foreach (var record in records)
            {
                var row = CreateRow(record.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(record.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDateNullable(record.EndDate);
                // The three limits are written to the row as plain text using ToString.
                row.MinConsecutiveWorkDays = record.MinConsecutiveWorkDays.ToString();
                row.MaxConsecutiveWorkDays = record.MaxConsecutiveWorkDays.ToString();
                row.MaxConsecutiveOffDays = record.MaxConsecutiveOffDays.ToString();
                // A null allowed-days string becomes an empty string.
                row.AllowedDays = record.AllowedDaysString ?? string.Empty;
                rows.Add(row);
            }

            // Rows are sorted by employee number, then by name ignoring case in the current
            // culture. The sort is stable, so one employee's rows keep the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static AiScheduleParametersRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new AiScheduleParametersRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
