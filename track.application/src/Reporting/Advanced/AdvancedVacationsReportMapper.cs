/*
 * Turns vacation records into one report entry per employee, each holding that employee's
 * vacations, day totals and display details. The records become view models, are passed to
 * EmployeeInfoMerger with the full employee list, get the names of who approved them, and are
 * grouped by employee. An employee order is then built from the requested ids, or from all enabled
 * employees when none were requested. Entries are emitted in that order, and only for employees
 * with at least one vacation. Photos are filled in last, once all entries exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.application.Reporting.Advanced
{
    public static class AdvancedVacationsReportMapper
    {
        public static List<ViewModels.Reporting.Advanced.AdvancedVacationsEmployeeReportViewModel> Map(
            IEnumerable<VacationDto> vacationDtos,
            ILogicContext logic,
            IReadOnlyList<Guid> requestedEmployeeIds)
        {
            var vacationRows = ViewModelFactory.CreateMany(vacationDtos ?? Enumerable.Empty<VacationDto>());
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(vacationRows, logic.EmployeeDetails.EmployeeList);

            // Approvals are fetched in one call for the distinct vacation ids. A vacation with no
            // approval entry keeps its existing WhoApproved value.
            var approvalsById = logic.Core.GetApprovalsInfoByIdGeneralList(
                vacationRows.Select(vacation => vacation.IdVacations).Distinct().ToList());
            foreach (var vacation in vacationRows)
            {
                if (approvalsById.TryGetValue(vacation.IdVacations, out var approval))
                {
                    vacation.WhoApproved = approval.ApprovedByNames;
                }
            }

            // Each employee's vacations are ordered by start date and then by day count. Groups
            // for employees missing from the order built below never reach the result.
            var vacationsByEmployee = vacationRows
                .GroupBy(vacation => vacation.IdEmployee)
                .ToDictionary(
                    group => group.Key,
                    group => group.OrderBy(row => row.StartDate).ThenBy(row => row.NumberDays).ToList());

            var employeeIds = BuildEmployeeOrder(logic, requestedEmployeeIds);
            var masters = new List<ViewModels.Reporting.Advanced.AdvancedVacationsEmployeeReportViewModel>();

            foreach (var employeeId in employeeIds)
            {
                if (!vacationsByEmployee.TryGetValue(employeeId, out var rows) || rows.Count == 0)
                {
                    continue;
                }

                // The header details come from the enabled employee aggregate when one is found,
                // and otherwise from the first vacation row.
                var aggregate = logic.EmployeeDetails.EmployeeEnabledList
                    .FirstOrDefault(employee => employee.IdEmployees == employeeId);

                masters.Add(new ViewModels.Reporting.Advanced.AdvancedVacationsEmployeeReportViewModel
                {
                    Employee = aggregate != null
                        ? MapEmployeeFromAggregate(aggregate)
                        : MapEmployeeFromVacationRow(rows[0]),
                    Vacations = rows,
                    Totals = ComputeTotals(rows)
                });
            }

            PopulateEmployeePhotos(masters, logic);
            return masters;
        }

        private static ViewModels.Reporting.Advanced.AdvancedVacationsTotalsViewModel ComputeTotals(
            IEnumerable<ViewModels.VacationViewModel> vacations)
        {
            var rows = vacations.ToList();
            var total = rows.Sum(vacation => vacation.NumberDays);
            // Example: a 5-day row approved by both and a 3-day row approved but not by the
            // superior give a total of 8, with 5 approved and 3 not approved.
            var approved = rows.Where(IsFullyApproved).Sum(vacation => vacation.NumberDays);

            return new ViewModels.Reporting.Advanced.AdvancedVacationsTotalsViewModel
            {
                TotalDays = total,
                ApprovedDays = approved,
                NotApprovedDays = total - approved
            };
        }

        private static bool IsFullyApproved(ViewModels.VacationViewModel vacation)
        {
            return vacation.Approved && vacation.ApprovedBySuperior;
        }

        private static List<Guid> BuildEmployeeOrder(
            ILogicContext logic,
            IReadOnlyList<Guid> requestedEmployeeIds)
        {
            // An empty request means all enabled employees, ordered by number and then by name.
            if (requestedEmployeeIds.Count == 0)
            {
                return logic.EmployeeDetails.EmployeeEnabledList
                    .OrderBy(employee => employee.Number)
                    .ThenBy(employee => employee.Name)
                    .Select(employee => employee.IdEmployees)
                    .ToList();
            }

            // Requested ids that are not enabled employees are dropped. The rest are sorted by
            // number and then by name, not kept in request order, and an id listed twice stays in
            // the order twice.
            var employeeById = logic.EmployeeDetails.EmployeeEnabledList
                .Where(employee => requestedEmployeeIds.Contains(employee.IdEmployees))
                .ToDictionary(employee => employee.IdEmployees);

            return requestedEmployeeIds
                .Where(employeeById.ContainsKey)
                .OrderBy(employeeId => employeeById[employeeId].Number)
                .ThenBy(employeeId => employeeById[employeeId].Name)
                .ToList();
        }

        private static void PopulateEmployeePhotos(
            IEnumerable<ViewModels.Reporting.Advanced.AdvancedVacationsEmployeeReportViewModel> masters,
            ILogicContext logic)
        {
            foreach (var master in masters)
            {
                var employeeId = master.Employee.IdEmployee;
                // Entries without an employee id are skipped. For each of the others, one picture
                // query runs and the first picture returned is used.
                if (employeeId == Guid.Empty)
                {
                    continue;
                }

                var picture = logic.CrudService
                    .GetByColumn<EmployeePictureDto>(employeeId, "idEmployee")
                    .FirstOrDefault();

                var imageBytes = picture?.ImageBytes;
                // A missing or empty image leaves PhotoBytes as it was.
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    master.Employee.PhotoBytes = picture.ImageBytes;
                }
            }
        }

        private static ViewModels.Reporting.Advanced.AdvancedDailySummaryEmployeeInfoViewModel MapEmployeeFromAggregate(
            track.application.Dtos.Aggregates.EmployeeAggregateDto aggregate)
        {
            // A null department or a null HR number becomes an empty string.
            return new ViewModels.Reporting.Advanced.AdvancedDailySummaryEmployeeInfoViewModel
            {
                IdEmployee = aggregate.IdEmployees,
                EmployeeNumber = aggregate.Number,
                EmployeeName = aggregate.Name,
                DepartmentName = aggregate.Department?.Name ?? string.Empty,
                RhEmployeeNumber = aggregate.Employee.RhEmployeeNumber ?? string.Empty
            };
        }

        private static ViewModels.Reporting.Advanced.AdvancedDailySummaryEmployeeInfoViewModel MapEmployeeFromVacationRow(
            ViewModels.VacationViewModel vacationRow)
        {
            // This fallback sets no HR number and takes the department name straight from the
            // vacation row.
            return new ViewModels.Reporting.Advanced.AdvancedDailySummaryEmployeeInfoViewModel
            {
                IdEmployee = vacationRow.IdEmployee,
                EmployeeNumber = vacationRow.Number,
                EmployeeName = vacationRow.Name,
                DepartmentName = vacationRow.DepartmentName
            };
        }
    }
}
