/*
 * Helpers that turn employee ids into the identity columns and display strings of the advanced
 * employee report rows. BuildEmployeeDisplayMap and LoadEmployeePhotos each build a lookup keyed
 * by employee id, and ApplyEmployeeIdentity then reads both lookups to fill one row. The Format
 * and Lookup methods turn raw values into report text, with empty strings standing for absent
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Reporting.Advanced;

public static class AdvancedEmployeeReportMapperHelper
{
    /// <summary>
    /// Forwards to AdvancedDailySummaryDataProvider, so employee reports and the daily summary pick
    /// employees from filters in the same way.
    /// </summary>
    public static List<Guid> ResolveEmployeeIds(AdvancedReportFilterContext? filters, ILogicContext logic)
    {
        return AdvancedDailySummaryDataProvider.ResolveEmployeeIds(filters, logic);
    }

    public static Dictionary<Guid, EmployeeDisplayInfo> BuildEmployeeDisplayMap(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds)
    {
        // A set makes each membership test constant time, and repeated ids in the input collapse
        // into one.
        var idSet = new HashSet<Guid>(employeeIds);
        // Only employees in EmployeeEnabledList get an entry, so a requested id that is not in
        // that list has no key. ToDictionary throws if that list holds the same IdEmployees twice.
        return logic.EmployeeDetails.EmployeeEnabledList
            .Where(employee => idSet.Contains(employee.IdEmployees))
            .ToDictionary(
                employee => employee.IdEmployees,
                employee => new EmployeeDisplayInfo(
                    employee.IdEmployees,
                    employee.Number,
                    employee.Name ?? string.Empty,
                    employee.Department?.Name ?? string.Empty));
    }

    public static Dictionary<Guid, byte[]> LoadEmployeePhotos(
        ILogicContext logic,
        IEnumerable<Guid> employeeIds)
    {
        var result = new Dictionary<Guid, byte[]>();

        // Distinct avoids running the same query twice for a repeated id.
        foreach (var employeeId in employeeIds.Distinct())
        {
            if (employeeId == Guid.Empty)
                continue;

            // Runs one query per employee and keeps only the first picture found.
            var picture = logic.CrudService
                .GetByColumn<EmployeePictureDto>(employeeId, "idEmployee")
                .FirstOrDefault();

            var bytes = picture?.ImageBytes;

            // Null or zero-length images are left out, so callers see a missing key rather than an
            // empty entry.
            if (bytes is { Length: > 0 })
                result[employeeId] = picture!.ImageBytes;
        }

        return result;
    }

    public static void ApplyEmployeeIdentity(
        AdvancedEmployeeFlatRowViewModelBase row,
        Guid employeeId,
        IReadOnlyDictionary<Guid, EmployeeDisplayInfo> employeeDisplayMap,
        IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
    {
        row.IdEmployee = employeeId;

        // When the id has no display entry, the number, name and department keep whatever values
        // the row already had.
        if (employeeDisplayMap.TryGetValue(employeeId, out var display))
        {
            row.EmployeeNumber = display.EmployeeNumber;
            row.EmployeeName = display.EmployeeName;
            row.DepartmentName = display.DepartmentName;
        }

        // A missing photo becomes an empty array, so PhotoBytes is never null after this call.
        row.PhotoBytes = photoByEmployeeId.TryGetValue(employeeId, out var bytes)
            ? bytes
            : Array.Empty<byte>();
    }

    /// <summary>
    /// Any date up to one day after AppConstants.GetMinimunDate() renders as an empty cell, so
    /// placeholder minimum dates print blank.
    /// </summary>
    public static string FormatDate(DateTime date)
        => date <= AppConstants.GetMinimunDate().AddDays(1)
            ? string.Empty
            : date.ToString("yyyy-MM-dd");

    public static string FormatDateNullable(DateTime? date)
        => date is null || date.Value <= AppConstants.GetMinimunDate().AddDays(1)
            ? string.Empty
            : date.Value.ToString("yyyy-MM-dd");

    public static string FormatBool(bool value) => value ? "Sim" : "Não";

    /// <summary>
    /// Only exactly 1 gives "Sim", so 0, 2 and -1 all print "Não".
    /// </summary>
    public static string FormatBoolInt(int value) => value == 1 ? "Sim" : "Não";

    /// <summary>
    /// The invariant culture always uses a dot, so 1.5f prints "1.5" whatever the current culture
    /// is.
    /// </summary>
    public static string FormatFloat(float value)
        => value.ToString(CultureInfo.InvariantCulture);

    public static string FormatDecimal(decimal value)
        => value.ToString(CultureInfo.InvariantCulture);

    public static string FormatNullableBool(bool? value)
        => value == true ? "Sim" : value == false ? "Não" : string.Empty;

    public static string FormatTimeOfDay(DateTime value)
        => value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

    public static string FormatIntNullable(int? value)
        => value?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;

    public static string LookupName<T>(IEnumerable<T>? source, Func<T, Guid> idSelector, Func<T, string> nameSelector, Guid id)
    {
        if (source is null || id == Guid.Empty)
            return string.Empty;

        // Linear scan that returns the first match, so with duplicate ids the earliest item wins.
        var item = source.FirstOrDefault(candidate => idSelector(candidate) == id);
        return item is null ? string.Empty : nameSelector(item);
    }

    public static string LookupNameNullable<T>(IEnumerable<T>? source, Func<T, Guid?> idSelector, Func<T, string> nameSelector, Guid? id)
    {
        if (id is null || id.Value == Guid.Empty)
            return string.Empty;

        // Items whose id is null are mapped to Guid.Empty, and they can never match because an
        // empty id was already rejected above.
        return LookupName(source, item => idSelector(item) ?? Guid.Empty, nameSelector, id.Value);
    }

    /// <summary>
    /// Carries the values from BuildEmployeeDisplayMap into ApplyEmployeeIdentity.
    /// </summary>
    public sealed record EmployeeDisplayInfo(
        Guid IdEmployee,
        int EmployeeNumber,
        string EmployeeName,
        string DepartmentName);
}
