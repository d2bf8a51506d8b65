/*
 * Turns vacation summary rows into report view models with each employee's photo attached, and
 * builds a sorted list of enabled employees for a given set of ids. Map first collects the
 * distinct employee ids and loads their photos once through LoadEmployeePhotos. It then copies
 * every input row field by field and keeps the input order. BuildEmployeeReportList works on its
 * own, from the enabled employee list held by the logic context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.application.ViewModels.Reporting.Advanced;

namespace track.application.Reporting.Advanced
{
    /// <summary>ViewModel maps for the advanced vacation summary report.</summary>
    public static class AdvancedVacationSummaryReportMapper
    {
        public static List<AdvancedVacationSummaryRowViewModel> Map(
            IEnumerable<VacationResumeReportViewModel> legacyRows,
            ILogicContext logic)
        {
            // A null input is treated as empty. The sequence is materialised once so that building
            // the id list and the projection do not enumerate it twice.
            var rows = (legacyRows ?? Enumerable.Empty<VacationResumeReportViewModel>()).ToList();
            if (rows.Count == 0)
            {
                return new List<AdvancedVacationSummaryRowViewModel>();
            }

            // Photos are fetched per distinct id, so rows for ids A, A and B query A and B once
            // each, and both A rows share A's photo.
            var photoByEmployeeId = LoadEmployeePhotos(logic, rows.Select(row => row.IdEmployee).Distinct().ToList());

            // Each input row gives exactly one output row. An employee without a stored photo gets
            // an empty byte array, not null.
            return rows.Select(row => new AdvancedVacationSummaryRowViewModel
            {
                IdEmployee = row.IdEmployee,
                EmployeeNumber = row.Number,
                EmployeeName = row.Name,
                DepartmentName = row.Department,
                RhEmployeeNumber = row.RhEmployeeNumber,
                PhotoBytes = photoByEmployeeId.TryGetValue(row.IdEmployee, out var photo) ? photo : Array.Empty<byte>(),
                Expected = row.Expected,
                Older = row.Older,
                Total = row.Total,
                Approved = row.Approved,
                AbsencesYear = row.AbsencesYear,
                Balance = row.Balance,
                Enjoyed = row.Enjoyed,
                AbsencesNextYear = row.AbsencesNextYear
            }).ToList();
        }

        public static List<EmployeeReportDto> BuildEmployeeReportList(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            // A null list throws here. An empty list returns at once without reading the employee
            // list.
            if (employeeIds.Count == 0)
            {
                return new List<EmployeeReportDto>();
            }

            // Ids that are not in the enabled employee list are dropped, and duplicate ids produce
            // only one entry.
            var idSet = new HashSet<Guid>(employeeIds);
            // Employees without a department get Guid.Empty and an empty department name. Results
            // are sorted by Number, then Name, using default comparers.
            return logic.EmployeeDetails.EmployeeEnabledList
                .Where(employee => idSet.Contains(employee.IdEmployees))
                .Select(employee => new EmployeeReportDto
                {
                    IdEmployees = employee.IdEmployees,
                    IdDepartment = employee.Department?.IdDepartment ?? Guid.Empty,
                    Number = employee.Number,
                    Name = employee.Name,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    DepartmentName = employee.Department?.Name ?? string.Empty
                })
                .OrderBy(employee => employee.Number)
                .ThenBy(employee => employee.Name)
                .ToList();
        }

        private static Dictionary<Guid, byte[]> LoadEmployeePhotos(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var photos = new Dictionary<Guid, byte[]>();
            foreach (var employeeId in employeeIds)
            {
                // Guid.Empty is skipped without running a query.
                if (employeeId == Guid.Empty)
                {
                    continue;
                }

                // Each id costs one query on the "idEmployee" column, and only the first matching
                // picture is used.
                var picture = logic.CrudService
                    .GetByColumn<domain.Entities.EmployeePictureDto>(employeeId, "idEmployee")
                    .FirstOrDefault();

                var imageBytes = picture?.ImageBytes;
                // Null or zero-length images are not stored, so Map falls back to an empty array
                // for those employees.
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    photos[employeeId] = picture!.ImageBytes!;
                }
            }

            return photos;
        }
    }
}
