/*
 * Maps the training records of the given employees to report rows, one row per record. Identity
 * fields come from display and photo maps built once. All other fields are copied straight from
 * the record: text with nulls turned into empty strings, and dates, hours and yes/no values
 * through the shared formatters. The rows are sorted by employee number, then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeTrainingReportMapper
    {
        public static List<TrainingRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<TrainingRowViewModel> rows = new List<TrainingRowViewModel>();
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            // Unlike the other employee-file mappers, no auxiliary table is needed, because every
            // shown value is on the training record itself.
            List<track.domain.Entities.TrainingDto> raw =
                AdvancedEmployeeFileReportDataLoader.LoadTraining(logic, employeeIds);

            foreach (track.domain.Entities.TrainingDto item in raw)
            {
                TrainingRowViewModel row = CreateRow(item.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                // Every text field is null-coalesced, so none of these row properties is ever
                // null, even for sparse records.
                row.Name = item.Name ?? string.Empty;
                row.Description = item.Description ?? string.Empty;
                // The date and the hours count are nullable, so they use the nullable formatter
                // variants rather than FormatDate or plain ToString.
                row.TrainingDate = AdvancedEmployeeReportMapperHelper.FormatDateNullable(item.DateTraining);
                row.NumberOfHours = AdvancedEmployeeReportMapperHelper.FormatIntNullable(item.NumberOfHours);
                row.Area = item.Area ?? string.Empty;
                row.ReferencePeriod = item.ReferencePeriod ?? string.Empty;
                row.Initiative = item.Initiative ?? string.Empty;
                row.Schedule = item.Schedule ?? string.Empty;
                row.Certified = item.Certified ?? string.Empty;
                row.Entity = item.Entity ?? string.Empty;
                row.EntityName = item.EntityName ?? string.Empty;
                row.Theme = item.Theme ?? string.Empty;
                // The row property TrainingValue is filled from the record's ValueTraining.
                row.TrainingValue = item.ValueTraining ?? string.Empty;
                // Efficiency and Presence are nullable flags and go through FormatNullableBool.
                // Presence lands in the row's Present property.
                row.Efficiency = AdvancedEmployeeReportMapperHelper.FormatNullableBool(item.Efficiency);
                row.Present = AdvancedEmployeeReportMapperHelper.FormatNullableBool(item.Presence);
                rows.Add(row);
            }

            // Stable sorting keeps each employee's trainings in loader order within equal number
            // and case-insensitive name.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Builds an empty training row and fills its identity fields through the shared helper.
        /// </summary>
        private static TrainingRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            TrainingRowViewModel row = new TrainingRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
