/*
 * Turns absence DTOs into per-employee report entries. Map converts the rows to view models, fills
 * in employee display info and approver names, and groups the rows by employee sorted by start
 * date then end date. It then walks employees in number-then-name order, skipping those without
 * rows. Each entry takes employee details from the enabled-employee list when found, otherwise
 * from its first absence row, gets a formatted total duration, and finally a photo when one is
 * stored.
 */
namespace track.application.Reporting.Advanced;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.ViewModels;
using track.application.ViewModels.Reporting.Advanced;

public static class AdvancedAbsencesReportMapper
{
    public static List<AdvancedAbsencesEmployeeReportViewModel> Map(
        IEnumerable<AbsenceWithReasonDto> absenceDtos,
        ILogicContext logic,
        IReadOnlyList<Guid> requestedEmployeeIds)
    {
        // A null DTO sequence is treated as empty.
        var absences = ViewModelFactory.CreateMany(absenceDtos ?? Enumerable.Empty<AbsenceWithReasonDto>());
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(absences, logic.EmployeeDetails.EmployeeList);
        // Approval info is fetched once for all distinct absence ids; absences with no entry in
        // the result keep their existing WhoApproved value.
        var approvalsById = logic.Core.GetApprovalsInfoByIdGeneralList(absences.Select(a => a.IdAbsences).Distinct().ToList());
        foreach (var absence in absences)
        {
            if (approvalsById.TryGetValue(absence.IdAbsences, out var approval))
            {
                absence.WhoApproved = approval.ApprovedByNames;
            }
        }

        var absencesByEmployee = absences
            .GroupBy(absence => absence.IdEmployee)
            .ToDictionary(
                group => group.Key,
                group => group.OrderBy(row => row.StartDate).ThenBy(row => row.EndDate).ToList());

        var orderedEmployeeIds = BuildEmployeeOrder(logic, requestedEmployeeIds);
        var masters = new List<AdvancedAbsencesEmployeeReportViewModel>();
        foreach (var employeeId in orderedEmployeeIds)
        {
            // Employees in the order but without absences produce no entry, so the returned list
            // can be empty.
            if (!absencesByEmployee.TryGetValue(employeeId, out var rows) || rows.Count == 0)
            {
                continue;
            }

            var aggregate = logic.EmployeeDetails.EmployeeEnabledList
                .FirstOrDefault(employee => employee.IdEmployees == employeeId);

            masters.Add(new AdvancedAbsencesEmployeeReportViewModel
            {
                Employee = aggregate != null
                    ? MapEmployeeFromAggregate(aggregate)
                    : MapEmployeeFromAbsenceRow(rows[0]),
                Absences = rows,
                Totals = new AdvancedAbsencesTotalsViewModel
                {
                    TotalDuration = FormatTotalDuration(rows)
                }
            });
        }

        PopulateEmployeePhotos(masters, logic);
        return masters;
    }

    /// <summary>
    /// With no requested ids every enabled employee is listed; otherwise only requested ids that
    /// belong to enabled employees are kept, so absences of other requested employees never appear.
    /// Both branches sort by employee number, then name.
    /// </summary>
    private static List<Guid> BuildEmployeeOrder(ILogicContext logic, IReadOnlyList<Guid> requestedEmployeeIds)
    {
        if (requestedEmployeeIds.Count == 0)
        {
            return logic.EmployeeDetails.EmployeeEnabledList
                .OrderBy(employee => employee.Number)
                .ThenBy(employee => employee.Name)
                .Select(employee => employee.IdEmployees)
                .ToList();
        }

        var employeeById = logic.EmployeeDetails.EmployeeEnabledList
            .Where(employee => requestedEmployeeIds.Contains(employee.IdEmployees))
            .ToDictionary(employee => employee.IdEmployees);

        return requestedEmployeeIds
            .Where(employeeById.ContainsKey)
            .OrderBy(employeeId => employeeById[employeeId].Number)
            .ThenBy(employeeId => employeeById[employeeId].Name)
            .ToList();
    }

    /// <summary>
    /// Looks up each employee's picture by the idEmployee column and takes the first match; entries
    /// with an empty id, no picture or zero-length image bytes keep PhotoBytes unset.
    /// </summary>
    private static void PopulateEmployeePhotos(IEnumerable<AdvancedAbsencesEmployeeReportViewModel> masters, ILogicContext logic)
    {
        foreach (var master in masters)
        {
            var employeeId = master.Employee.IdEmployee;
            if (employeeId == Guid.Empty)
            {
                continue;
            }

            var picture = logic.CrudService
                .GetByColumn<track.domain.Entities.EmployeePictureDto>(employeeId, "idEmployee")
                .FirstOrDefault();
            var bytes = picture?.ImageBytes;
            if (bytes != null && bytes.Length > 0)
            {
                master.Employee.PhotoBytes = picture!.ImageBytes;
            }
        }
    }

    private static AdvancedDailySummaryEmployeeInfoViewModel MapEmployeeFromAggregate(EmployeeAggregateDto aggregate)
    {
        return new AdvancedDailySummaryEmployeeInfoViewModel
        {
            IdEmployee = aggregate.IdEmployees,
            EmployeeNumber = aggregate.Number,
            EmployeeName = aggregate.Name,
            DepartmentName = aggregate.Department?.Name ?? string.Empty,
            RhEmployeeNumber = aggregate.Employee.RhEmployeeNumber ?? string.Empty
        };
    }

    /// <summary>
    /// Fallback built from the absence row itself; the row carries no RH employee number, so that
    /// field keeps its default.
    /// </summary>
    private static AdvancedDailySummaryEmployeeInfoViewModel MapEmployeeFromAbsenceRow(AbsencesViewModel absenceRow)
    {
        return new AdvancedDailySummaryEmployeeInfoViewModel
        {
            IdEmployee = absenceRow.IdEmployee,
            EmployeeNumber = absenceRow.Number,
            EmployeeName = absenceRow.Name,
            DepartmentName = absenceRow.DepartmentName
        };
    }

    /// <summary>
    /// Sums each absence as Hours * 60 + Minutes and prints hours and minutes with no wrap at 24
    /// hours, e.g. 1h45 and 2h30 give 255 minutes, shown as 04:15.
    /// </summary>
    private static string FormatTotalDuration(IEnumerable<AbsencesViewModel> absences)
    {
        var totalMinutes = absences.Sum(absence => absence.Hours * 60 + absence.Minutes);
        var hours = totalMinutes / 60;
        var minutes = totalMinutes % 60;
        return string.Format(CultureInfo.InvariantCulture, "{0:D2}:{1:D2}", hours, minutes);
    }
}
