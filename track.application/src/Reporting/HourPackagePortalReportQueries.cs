/*
 * Runs three portal reports (day resume with package hours, totals per period and details per
 * period) and also loads and tabulates accumulated monthly package balances. Each Consult method
 * turns the employee ids into an ArrayList of strings and stretches the end date to the last
 * second of its day. It then calls an external ConsultData that fills DataTables passed by ref,
 * and maps the filled report table into typed grid rows. The mappers read cells through the Get
 * helpers, which return defaults for absent columns or DBNull. LoadAccumulatedMonthlyRows produces
 * rows that BuildAccumulatedPackageHoursReportTable can turn back into a DataTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Reports;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Reporting;

/// <summary>
/// Consulta reportes principales expuestos al portal (Day Resume, Packages Availability,
/// Totals Employee Period, Details Employee Period).
/// </summary>
public static class HourPackagePortalReportQueries
{
    /// <summary>
    /// Holds both forms of the day resume output: GridRows is built from ReportResult, and
    /// ReportSelectedEmployees is the second table ConsultData fills. The property initializers
    /// keep a default-constructed instance free of nulls.
    /// </summary>
    public sealed class DayResumePackageHoursQueryResult
    {
        public List<HourPackageDayResumeGridRowDto> GridRows { get; set; } = new();
        public DataTable ReportResult { get; set; } = new();
        public DataTable ReportSelectedEmployees { get; set; } = new();
    }

    /// <summary>
    /// Same shape as the day resume result, with rows for the totals-per-period report.
    /// </summary>
    public sealed class TotalsPeriodQueryResult
    {
        public List<HourPackageTotalsPeriodGridRowDto> GridRows { get; set; } = new();
        public DataTable ReportResult { get; set; } = new();
        public DataTable ReportSelectedEmployees { get; set; } = new();
    }

    /// <summary>
    /// Same shape as the day resume result, with rows for the details-per-period report.
    /// </summary>
    public sealed class DetailsPeriodQueryResult
    {
        public List<HourPackageDetailsPeriodGridRowDto> GridRows { get; set; } = new();
        public DataTable ReportResult { get; set; } = new();
        public DataTable ReportSelectedEmployees { get; set; } = new();
    }

    /// <summary>
    /// Only the report table and the selected-employees table reach the caller; every other table
    /// ConsultData fills is discarded once this method returns.
    /// </summary>
    public static DayResumePackageHoursQueryResult ConsultEmployeesDayResumeWithPackageHours(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endDate,
        bool showMovementsDetails)
    {
        // A null employeeIds throws inside the conversion's foreach, and an empty one passes an
        // empty ArrayList on to ConsultData.
        var listEmployeesId = ToEmployeeIdArrayList(employeeIds);
        var report = new DataTable();
        var empSelResult = new DataTable();
        // These tables exist only because ConsultData requires ref arguments for them; their
        // contents are never read here.
        var absenceInformation = new DataTable();
        var extraHours = new DataTable();
        var serviceHours = new DataTable();
        var justificationsResult = new DataTable();
        var incidences = new DataTable();
        var shiftsResult = new DataTable();
        var schedulesResult = new DataTable();
        var restDay = new DataTable();
        var packageHoursTable = new DataTable();
        // Despite its name this is the inclusive upper bound: an endDate at 14:30 on some day
        // becomes 23:59:59 of that same day. Rows stamped within that last second's fraction fall
        // outside it.
        var startDateFull = endDate.Date.AddDays(1).AddSeconds(-1);

        // Every argument is positional, so the order of the flags and ref tables must match the
        // callee's signature exactly. Swapping two tables of the same type would still compile.
        // startDate is cut to midnight, so the range runs from the start of the first day to the
        // end of the last.
        logicReportGeneral.ConsultData(
            logic,
            listEmployeesId,
            startDate.Date,
            startDateFull,
            logic.Parameters.ParametersDto.ShowAbsencesColor,
            false,
            false,
            false,
            showMovementsDetails,
            false,
            ref report,
            ref absenceInformation,
            ref extraHours,
            ref serviceHours,
            ref justificationsResult,
            ref empSelResult,
            ref incidences,
            ref shiftsResult,
            ref schedulesResult,
            ref restDay,
            ref packageHoursTable,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false,
            false);

        // Mapping must follow ConsultData, since report is empty until that call fills it.
        var gridRows = MapDayResumeGridRows(report);
        return new DayResumePackageHoursQueryResult
        {
            GridRows = gridRows,
            ReportResult = report,
            ReportSelectedEmployees = empSelResult
        };
    }

    /// <summary>
    /// Follows the same steps as the day resume query but with a report logic that fills only two
    /// tables.
    /// </summary>
    public static TotalsPeriodQueryResult ConsultPackageHoursTotalsPeriod(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endDate)
    {
        var listEmployeesId = ToEmployeeIdArrayList(employeeIds);
        var report = new DataTable();
        var empSelResult = new DataTable();
        var startDateFull = endDate.Date.AddDays(1).AddSeconds(-1);

        // startDate.Date and startDateFull give the same whole-day range as in the day resume
        // query.
        logicReportPackageHoursTotalsPeriod.ConsultData(
            logic,
            listEmployeesId,
            startDate.Date,
            startDateFull,
            ref report,
            ref empSelResult);

        return new TotalsPeriodQueryResult
        {
            GridRows = MapTotalsPeriodGridRows(report),
            ReportResult = report,
            ReportSelectedEmployees = empSelResult
        };
    }

    /// <summary>
    /// Identical in flow to the totals query, differing only in the report logic called and the
    /// mapper used.
    /// </summary>
    public static DetailsPeriodQueryResult ConsultPackageHoursDetailsPeriod(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endDate)
    {
        var listEmployeesId = ToEmployeeIdArrayList(employeeIds);
        var report = new DataTable();
        var empSelResult = new DataTable();
        var startDateFull = endDate.Date.AddDays(1).AddSeconds(-1);

        logicReportPackageHoursDetailsPeriod.ConsultData(
            logic,
            listEmployeesId,
            startDate.Date,
            startDateFull,
            ref report,
            ref empSelResult);

        return new DetailsPeriodQueryResult
        {
            GridRows = MapDetailsPeriodGridRows(report),
            ReportResult = report,
            ReportSelectedEmployees = empSelResult
        };
    }

    /// <summary>
    /// Each Guid becomes its default hyphenated string form, and the ArrayList keeps the caller's
    /// order and any duplicates.
    /// </summary>
    private static ArrayList ToEmployeeIdArrayList(IReadOnlyList<Guid> employeeIds)
    {
        var list = new ArrayList();
        foreach (var id in employeeIds)
        {
            list.Add(id.ToString());
        }

        return list;
    }

    /// <summary>
    /// Produces one DTO per table row in table order, with capacity sized from the row count to
    /// avoid regrowth.
    /// </summary>
    private static List<HourPackageDayResumeGridRowDto> MapDayResumeGridRows(DataTable table)
    {
        var rows = new List<HourPackageDayResumeGridRowDto>(table.Rows.Count);
        foreach (DataRow row in table.Rows)
        {
            // The TryParse result is ignored, so a missing, empty or malformed idEmployee yields
            // Guid.Empty instead of throwing.
            Guid.TryParse(GetStr(row, "idEmployee"), out var employeeId);
            // Column names must match the report table's names as written, for example
            // "efectiveHours" for EffectiveHours. A column absent from the table gives a default
            // value (empty string, 0, null or false), not an error.
            rows.Add(new HourPackageDayResumeGridRowDto
            {
                IdEmployees = employeeId,
                Number = GetInt(row, "number"),
                Name = GetStr(row, "name"),
                DepartmentName = GetStr(row, "depName"),
                Date = GetDateTime(row, "date"),
                WeekDayName = GetStr(row, "weekDayName"),
                MovEntry1 = GetStr(row, "movEntry1"),
                MovExit1 = GetStr(row, "movExit1"),
                MovEntry2 = GetStr(row, "movEntry2"),
                MovExit2 = GetStr(row, "movExit2"),
                MovEntry3 = GetStr(row, "movEntry3"),
                MovExit3 = GetStr(row, "movExit3"),
                MovEntry4 = GetStr(row, "movEntry4"),
                MovExit4 = GetStr(row, "movExit4"),
                ExpectedHours = GetStr(row, "expectedHours"),
                EffectiveHours = GetStr(row, "efectiveHours"),
                ExtraHours = GetStr(row, "extraHours"),
                Late = GetStr(row, "late"),
                AbsenceInfo = GetStr(row, "absenceInfo"),
                MovementsDetails = GetStr(row, "movementsDetails"),
                PackageHoursMonthBefore = GetStr(row, "packageHoursMonthBefore"),
                PackageHoursBalanceDay = GetStr(row, "packageHoursBalanceDay"),
                PackageHoursBalanceMonth = GetStr(row, "packageHoursBalanceMonth"),
                PackageHoursBalanceMonthAccumulated = GetStr(row, "packageHoursBalanceMonthAccumulated"),
                HourPackageApproved = GetBool(row, "hourPackageApproved"),
                JustificationByEmployee = GetBool(row, "justificationByEmployee")
            });
        }

        return rows;
    }

    /// <summary>
    /// Maps the totals report the same way; every period field stays a preformatted string copied
    /// from the table.
    /// </summary>
    private static List<HourPackageTotalsPeriodGridRowDto> MapTotalsPeriodGridRows(DataTable table)
    {
        var rows = new List<HourPackageTotalsPeriodGridRowDto>(table.Rows.Count);
        foreach (DataRow row in table.Rows)
        {
            Guid.TryParse(GetStr(row, "idEmployee"), out var employeeId);
            // DateEnd comes from the "date" column. A missing balance column leaves an empty
            // string, not a zero balance.
            rows.Add(new HourPackageTotalsPeriodGridRowDto
            {
                IdEmployees = employeeId,
                Number = GetInt(row, "number"),
                Name = GetStr(row, "name"),
                DepartmentName = GetStr(row, "depName"),
                DateBeforeLast = GetStr(row, "dateBeforeLast"),
                StrBalanceBeforeLast = GetStr(row, "strBalanceBeforeLast"),
                StrNegativeBeforeLast = GetStr(row, "strNegativeBeforeLast"),
                StrPositiveBeforeLast = GetStr(row, "strPositiveBeforeLast"),
                DateLast = GetStr(row, "dateLast"),
                StrBalanceLast = GetStr(row, "strBalanceLast"),
                StrNegativeLast = GetStr(row, "strNegativeLast"),
                StrPositiveLast = GetStr(row, "strPositiveLast"),
                DateEnd = GetStr(row, "date"),
                StrBalance = GetStr(row, "strBalance"),
                RhEmployeeNumber = GetStr(row, "rhEmployeeNumber")
            });
        }

        return rows;
    }

    /// <summary>
    /// Maps the details report with the same defaults and Guid.Empty fallback as the other mappers.
    /// </summary>
    private static List<HourPackageDetailsPeriodGridRowDto> MapDetailsPeriodGridRows(DataTable table)
    {
        var rows = new List<HourPackageDetailsPeriodGridRowDto>(table.Rows.Count);
        foreach (DataRow row in table.Rows)
        {
            // As in the other mappers, an unparsable employee id silently becomes Guid.Empty.
            Guid.TryParse(GetStr(row, "idEmployee"), out var employeeId);
            rows.Add(new HourPackageDetailsPeriodGridRowDto
            {
                IdEmployees = employeeId,
                Number = GetInt(row, "number"),
                Name = GetStr(row, "name"),
                DepartmentName = GetStr(row, "depName"),
                DateBeforePeriod = GetStr(row, "dateBeforePeriod"),
                StrBalanceBeforePeriod = GetStr(row, "strBalanceBeforePeriod"),
                StrNegativePeriod = GetStr(row, "strNegativePeriod"),
                StrPositivePeriod = GetStr(row, "strPositivePeriod"),
                DateEnd = GetStr(row, "date"),
                StrBalance = GetStr(row, "strBalance"),
                RhEmployeeNumber = GetStr(row, "rhEmployeeNumber")
            });
        }

        return rows;
    }

    /// <summary>
    /// Both a missing column and DBNull give an empty string, so callers cannot tell them apart.
    /// Numbers and dates are rendered by their own ToString, which follows the current culture.
    /// </summary>
    private static string GetStr(DataRow row, string column)
    {
        if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
        {
            return string.Empty;
        }

        return row[column]?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// A missing column or DBNull gives 0. Convert.ToInt32 rounds a double cell to the nearest even
    /// integer (2.5 becomes 2) and throws FormatException on text like "12.5".
    /// </summary>
    private static int GetInt(DataRow row, string column)
    {
        if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
        {
            return 0;
        }

        return Convert.ToInt32(row[column], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns null instead of DateTime.MinValue, so DTOs can tell an empty date apart. A text cell
    /// is parsed with invariant culture and throws FormatException if it is not a valid date.
    /// </summary>
    private static DateTime? GetDateTime(DataRow row, string column)
    {
        if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
        {
            return null;
        }

        return Convert.ToDateTime(row[column], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A missing column or DBNull gives false, so an unknown flag reads as not set.
    /// </summary>
    private static bool GetBool(DataRow row, string column)
    {
        if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
        {
            return false;
        }

        var value = row[column];
        // A real boolean cell is returned unchanged without any string conversion.
        if (value is bool booleanValue)
        {
            return booleanValue;
        }

        // Any other value counts as true only if its text equals "true" in any casing, so "True"
        // gives true while 1 or "1" gives false.
        return string.Equals(value.ToString(), "true", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Carga saldos acumulados por mes.
    /// </summary>
    public static List<HourPackageAccumulatedMonthlyGridRowDto> LoadAccumulatedMonthlyRows(
        ICrudService crudService,
        IReadOnlyList<Guid> employeeIds,
        DateTime startMonth,
        DateTime endMonth,
        IReadOnlyDictionary<Guid, (int Number, string Name, string DepartmentName, string RhEmployeeNumber)> employeeLookup)
    {
        // Returning early avoids running a query with an empty In filter.
        if (employeeIds.Count == 0)
            return new List<HourPackageAccumulatedMonthlyGridRowDto>();

        // start is the first of startMonth at midnight. end is the first of the month after
        // endMonth minus one tick, its last instant, so 30-day, 31-day and leap months need no
        // special case.
        var start = new DateTime(startMonth.Year, startMonth.Month, 1);
        var end = new DateTime(endMonth.Year, endMonth.Month, 1)
            .AddMonths(1)
            .AddTicks(-1);

        // The sort runs in memory after the fetch, so rows come grouped by employee and then by
        // date in ascending order.
        var packages = crudService
            .GetByFilters<HourPackageDto>(
            [
                CrudFilter.In("IdEmployee", employeeIds.Cast<object>()),
                CrudFilter.GreaterThanOrEqual("Date", start),
                CrudFilter.LessThanOrEqual("Date", end)
            ])
            .OrderBy(p => p.IdEmployee)
            .ThenBy(p => p.Date)
            .ToList();

        // Emits exactly one output row per fetched package, with no grouping or totals.
        var output = new List<HourPackageAccumulatedMonthlyGridRowDto>(packages.Count);
        foreach (var package in packages)
        {
            // Packages whose employee is missing from the lookup are still emitted, with number 0
            // and empty name, department and RH number.
            if (!employeeLookup.TryGetValue(package.IdEmployee, out var info))
                info = (0, string.Empty, string.Empty, string.Empty);

            // BalanceStr copies the package's own formatted text, so it is not rebuilt from
            // Balance.
            output.Add(new HourPackageAccumulatedMonthlyGridRowDto
            {
                IdHoursPackage = package.IdHoursPackage,
                IdEmployees = package.IdEmployee,
                Number = info.Number,
                Name = info.Name,
                DepartmentName = info.DepartmentName,
                Date = package.Date,
                Month = package.Month,
                Year = package.Year,
                Balance = package.Balance,
                BalanceStr = package.BalanceHoursFormat,
                RhEmployeeNumber = info.RhEmployeeNumber
            });
        }

        return output;
    }

    /// <summary>
    /// Tabla del reporte acumulado mensual.
    /// </summary>
    public static DataTable BuildAccumulatedPackageHoursReportTable(
        IEnumerable<HourPackageAccumulatedMonthlyGridRowDto> rows)
    {
        // idEmployee is stored as a string, the same form the other report tables use and that the
        // mappers parse back with Guid.TryParse.
        var table = new DataTable();
        table.Columns.Add("idHoursPackage", typeof(Guid));
        table.Columns.Add("idEmployee", typeof(string));
        table.Columns.Add("date", typeof(DateTime));
        table.Columns.Add("month", typeof(int));
        table.Columns.Add("year", typeof(int));
        table.Columns.Add("balance", typeof(float));
        table.Columns.Add("number", typeof(int));
        table.Columns.Add("name", typeof(string));
        table.Columns.Add("depName", typeof(string));
        table.Columns.Add("rhEmployeeNumber", typeof(string));
        table.Columns.Add("balanceStr", typeof(string));

        // The row sequence is enumerated only once, so a lazy query is executed a single time.
        foreach (var row in rows)
        {
            // Values are positional and must stay in the same order as the columns added above.
            // Reordering either list without the other puts values in the wrong columns or fails
            // type conversion.
            table.Rows.Add(
                row.IdHoursPackage,
                row.IdEmployees.ToString(),
                row.Date,
                row.Month,
                row.Year,
                row.Balance,
                row.Number,
                row.Name,
                row.DepartmentName,
                row.RhEmployeeNumber,
                row.BalanceStr);
        }

        // An empty input still returns a table with all eleven columns and no rows.
        return table;
    }
}
