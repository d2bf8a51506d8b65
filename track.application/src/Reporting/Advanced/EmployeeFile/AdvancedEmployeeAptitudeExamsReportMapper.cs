/*
 * Builds one report row per aptitude exam record for the given employees. The exam name comes from
 * the auxiliary aptitude exams table, and identity and photo come from shared helpers. All lookups
 * are loaded once up front. Each record then becomes a row, and the rows are sorted by employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>ViewModel maps for the advanced employee file aptitude exams report.</summary>
    public static class AdvancedEmployeeAptitudeExamsReportMapper
    {
        public static List<AptitudeExamsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<AptitudeExamsRowViewModel>();
            // With no ids, nothing is loaded and an empty list is returned.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var records = AdvancedEmployeeFileReportDataLoader.LoadAptitudeExams(logic, employeeIds);
            var exams = logic.AuxiliarTables.AptitudeExams;

            // Employees without exam records produce no rows, and an employee with two exams
            // produces two rows.
            foreach (var record in records)
            {
                var row = CreateRow(record.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                // The display name is found by matching the record's IdAptitudeExam against
                // IdAptitudeExams in the table.
                row.ExamName = AdvancedEmployeeReportMapperHelper.LookupName(
                    exams,
                    item => item.IdAptitudeExams,
                    item => item.Name ?? string.Empty,
                    record.IdAptitudeExam);
                // The exam date and the expiration date both go through the non-nullable date
                // formatter.
                row.ExamDate = AdvancedEmployeeReportMapperHelper.FormatDate(record.ExameDate);
                row.ExpirationDate = AdvancedEmployeeReportMapperHelper.FormatDate(record.ExpirationDate);
                // A null description becomes an empty string.
                row.Description = record.Description ?? string.Empty;
                rows.Add(row);
            }

            // Rows are sorted by number, then by name ignoring case in the current culture. The
            // sort is stable, so an employee's exams keep the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static AptitudeExamsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new AptitudeExamsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
