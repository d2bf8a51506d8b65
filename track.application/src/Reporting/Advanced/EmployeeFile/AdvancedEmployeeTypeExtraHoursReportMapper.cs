/*
 * Converts the extra-hour type records of the given employees into report rows. Identity fields
 * come from maps loaded once per call. Each record contributes its code, description, factor, hour
 * count, by-period flag and start and end times as text. Rows are sorted by employee number and
 * then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeTypeExtraHoursReportMapper
    {
        public static List<TypeExtraHoursRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<TypeExtraHoursRowViewModel> rows = new List<TypeExtraHoursRowViewModel>();
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            List<track.domain.Entities.EmployeeTypeExtraHourDto> raw =
                AdvancedEmployeeFileReportDataLoader.LoadTypeExtraHours(logic, employeeIds);

            foreach (track.domain.Entities.EmployeeTypeExtraHourDto item in raw)
            {
                TypeExtraHoursRowViewModel row = CreateRow(item.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                row.Code = item.Code ?? string.Empty;
                row.Description = item.Description ?? string.Empty;
                // Plain ToString has no format or culture argument, so these numbers follow the
                // default text form of their type in the current culture.
                row.Factor = item.Factor.ToString();
                row.NumberHours = item.NumberHours.ToString();
                // Start and end times go through FormatTimeOfDay, while the by-period flag uses
                // the same yes/no formatter as the other reports.
                row.IsByPeriod = AdvancedEmployeeReportMapperHelper.FormatBool(item.IsByPeriod);
                row.StartTime = AdvancedEmployeeReportMapperHelper.FormatTimeOfDay(item.StartTime);
                row.EndTime = AdvancedEmployeeReportMapperHelper.FormatTimeOfDay(item.EndTime);
                rows.Add(row);
            }

            // The ordering is stable, so one employee's extra-hour types stay in loader order when
            // number and case-insensitive name match.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Creates the row and applies the employee identity before Map copies the record fields.
        /// </summary>
        private static TypeExtraHoursRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            TypeExtraHoursRowViewModel row = new TypeExtraHoursRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
