/*
 * Builds per-employee overtime report entries from extra-hour records. Map indexes the overtime
 * types by id, groups entries by employee, then visits employees in number-then-name order. For
 * each one with entries it builds dated, typed rows and totals their quantities. Employee details
 * come from the enabled-employee list, or just the id when not found there, and a stored photo is
 * attached last.
 */
namespace track.application.Reporting.Advanced;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Entities;

public static class AdvancedCharacterizedOvertimeReportMapper
{
    public static List<AdvancedCharacterizedOvertimeEmployeeReportViewModel> Map(
        IEnumerable<ExtraHourDto> extraHours,
        ILogicContext logic,
        IReadOnlyList<Guid> requestedEmployeeIds)
    {
        // Types are keyed by id keeping the first of any duplicates, so ToDictionary cannot throw
        // on repeated ids; a null type list gives an empty lookup.
        var typesById = (logic.AuxiliarTables.TypeExtraHours ?? new List<TypeExtraHourDto>())
            .GroupBy(type => type.IdTypeExtraHours)
            .ToDictionary(group => group.Key, group => group.First());

        var entriesByEmployee = (extraHours ?? Enumerable.Empty<ExtraHourDto>())
            .GroupBy(entry => entry.IdEmployees)
            .ToDictionary(group => group.Key, group => group.ToList());

        var orderedEmployeeIds = BuildEmployeeOrder(logic, requestedEmployeeIds);
        var masters = new List<AdvancedCharacterizedOvertimeEmployeeReportViewModel>();

        foreach (var employeeId in orderedEmployeeIds)
        {
            if (!entriesByEmployee.TryGetValue(employeeId, out var employeeEntries) || employeeEntries.Count == 0)
            {
                continue;
            }

            var rows = BuildRows(employeeId, employeeEntries, typesById);
            if (rows.Count == 0)
            {
                continue;
            }

            var employeeAggregate = logic.EmployeeDetails.EmployeeEnabledList
                .FirstOrDefault(employee => employee.IdEmployees == employeeId);

            masters.Add(new AdvancedCharacterizedOvertimeEmployeeReportViewModel
            {
                Employee = employeeAggregate != null
                    ? MapEmployeeFromAggregate(employeeAggregate)
                    : new AdvancedDailySummaryEmployeeInfoViewModel { IdEmployee = employeeId },
                OvertimeEntries = rows,
                Totals = new AdvancedCharacterizedOvertimeTotalsViewModel
                {
                    TotalQuantity = FormatQuantity(rows.Sum(row => row.Quantity))
                }
            });
        }

        PopulateEmployeePhotos(masters, logic);
        return masters;
    }

    /// <summary>
    /// Rows are ordered by entry date and time, then by type code. An entry whose type id is
    /// missing from the lookup still yields a row with empty code and description and a factor of
    /// 0. The row date drops the time part, and the display text appends the weekday name in
    /// parentheses only when one is returned.
    /// </summary>
    private static List<AdvancedCharacterizedOvertimeRowViewModel> BuildRows(
        Guid employeeId,
        IEnumerable<ExtraHourDto> employeeEntries,
        IReadOnlyDictionary<Guid, TypeExtraHourDto> typesById)
    {
        var rows = new List<AdvancedCharacterizedOvertimeRowViewModel>();
        foreach (var entry in employeeEntries.OrderBy(entry => entry.Date).ThenBy(entry => ResolveTypeCode(entry, typesById)))
        {
            typesById.TryGetValue(entry.IdTypeExtraHours, out var typeExtraHour);
            var entryDate = entry.Date.Date;
            var dateText = DateTimeHelper.DateTimeToStringToShowToUser(entryDate);
            var weekDayName = BusinessCalendarHelper.GetWeekDayName(entryDate);
            rows.Add(new AdvancedCharacterizedOvertimeRowViewModel
            {
                IdEmployee = employeeId,
                Date = entryDate,
                DateText = dateText,
                WeekDayName = weekDayName,
                DateDisplay = string.IsNullOrEmpty(weekDayName) ? dateText : $"{dateText} ({weekDayName})",
                TypeCode = typeExtraHour?.Code ?? string.Empty,
                TypeDescription = typeExtraHour?.Description ?? string.Empty,
                Quantity = entry.Quantity,
                QuantityText = FormatQuantity(entry.Quantity),
                Factor = typeExtraHour?.Factor ?? 0m,
                FactorText = FormatFactor(typeExtraHour?.Factor ?? 0m)
            });
        }

        return rows;
    }

    /// <summary>
    /// Sort key for BuildRows; unknown types give an empty string and so sort first within a date.
    /// </summary>
    private static string ResolveTypeCode(ExtraHourDto entry, IReadOnlyDictionary<Guid, TypeExtraHourDto> typesById)
    {
        return typesById.TryGetValue(entry.IdTypeExtraHours, out var typeExtraHour) ? typeExtraHour.Code : string.Empty;
    }

    /// <summary>
    /// Same rule as the absences report: all enabled employees when none were requested, else only
    /// requested ids found among enabled employees, sorted by number then name.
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
    /// Takes the first picture matched on the idEmployee column; an empty id, no picture or empty
    /// image bytes leave PhotoBytes unset.
    /// </summary>
    private static void PopulateEmployeePhotos(
        IEnumerable<AdvancedCharacterizedOvertimeEmployeeReportViewModel> masters,
        ILogicContext logic)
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
    /// Rounds half away from zero to two decimals with invariant culture, so 2.5 becomes "2.50" and
    /// 1.235 becomes "1.24".
    /// </summary>
    private static string FormatQuantity(decimal value)
    {
        return Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints up to five decimals and drops trailing zeros, e.g. 1.50 gives "1.5" and 2 gives "2".
    /// </summary>
    private static string FormatFactor(decimal value)
    {
        return value.ToString("0.#####", CultureInfo.InvariantCulture);
    }
}
