/*
 * Builds the hour-bank reports from one repository total query. HourPackageTotals calls that query
 * with fixed trailing arguments to get a running balance, the positive days or the negative days.
 * It also formats minutes and dates, and resolves the selection to employees through the auxiliary
 * tables. Each report class builds one row per resolved employee from those helpers. It then hands
 * the rows and the employee list to ReportDataTables.ToDataTable, so the row property names become
 * the columns the report reads. A row costs seven repository calls in the period totals and four
 * in the period details.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Reporting
{
    /// <summary>
    /// Hour bank figures of an employee, in minutes, read through
    /// IHourPackageRepository.GetTotalHoursPackageFromEmployeeAndDate: the balance up to a day
    /// (approved days and manual adjustments since the first record) and the positive and
    /// negative days of a period.
    /// </summary>
    internal static class HourPackageTotals
    {
        /// <summary>
        /// BalanceUntil passes this as the start of its range, so a balance covers only records
        /// from this day up to the given one.
        /// </summary>
        private static readonly DateTime FirstDay = new DateTime(2000, 1, 1);

        /// <summary>
        /// The three queries differ only in the range and in the last two arguments, which go
        /// unchanged to the repository: 0 and true here, 1 or 2 and false for the period figures.
        /// </summary>
        public static int BalanceUntil(ILogicContext logic, Guid idEmployee, DateTime day)
        {
            return logic.HourPackageRepository.GetTotalHoursPackageFromEmployeeAndDate(idEmployee, FirstDay, day, 0, true);
        }

        public static int Positive(ILogicContext logic, Guid idEmployee, DateTime start, DateTime end)
        {
            return logic.HourPackageRepository.GetTotalHoursPackageFromEmployeeAndDate(idEmployee, start, end, 1, false);
        }

        public static int Negative(ILogicContext logic, Guid idEmployee, DateTime start, DateTime end)
        {
            return logic.HourPackageRepository.GetTotalHoursPackageFromEmployeeAndDate(idEmployee, start, end, 2, false);
        }

        /// <summary>
        /// The repository returns minutes, and this formatting is used for every figure shown in
        /// both reports.
        /// </summary>
        public static string Format(int minutes) => minutes.MinutesToHourFormat();

        /// <summary>
        /// Invariant culture keeps the date text the same whatever the thread's culture is.
        /// </summary>
        public static string FormatDate(DateTime date) => date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// Each selected id is looked up in the cached employee list. Ids not found there are
        /// dropped, a duplicate id yields a duplicate row, and the result is sorted by employee
        /// number, which is the row order of both reports.
        /// </summary>
        public static List<WorkResumeEmployeeViewModel> Employees(ILogicContext logic, ArrayList selection)
        {
            var ids = ReportDataTables.ToGuidList(selection);
            // A missing AuxiliarTables gives empty lists, so the report comes back with no
            // employees instead of throwing.
            var employees = logic.AuxiliarTables?.Employees ?? new List<EmployeeDto>();
            var departments = logic.AuxiliarTables?.Departments ?? new List<DepartmentDto>();
            return ids
                .Select(id => employees.FirstOrDefault(e => e.IdEmployees == id))
                .Where(e => e != null)
                .Select(e => new WorkResumeEmployeeViewModel
                {
                    IdEmployee = e.IdEmployees,
                    Number = e.Number,
                    Name = e.Name ?? string.Empty,
                    RhEmployeeNumber = e.RhEmployeeNumber ?? string.Empty,
                    Department = departments.FirstOrDefault(d => d.IdDepartment == e.IdDepartment)?.Name ?? string.Empty
                })
                .OrderBy(e => e.Number)
                .ToList();
        }
    }

    /// <summary>
    /// Per employee: the hour bank of the two months before the end date's month (each with its
    /// closing balance and its positive and negative days) and the balance at the end date.
    /// </summary>
    public class logicReportPackageHoursTotalsPeriod
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedEmployees)
        {
            var employees = HourPackageTotals.Employees(pLogic, selectedIdEmployees);
            // Take a stop day in month M. monthStart is midnight on the 1st of M, and lastStart
            // and beforeLastStart are the 1sts of M-1 and M-2. The month of searchStop itself is
            // not split out; it only appears through the final balance.
            var monthStart = new DateTime(searchStop.Year, searchStop.Month, 1);
            var lastStart = monthStart.AddMonths(-1);
            var beforeLastStart = monthStart.AddMonths(-2);
            // Subtracting one second gives 23:59:59 on the last day of the month before. This
            // closes each month at its last second, so the next month's first day is not counted
            // in it.
            var lastEnd = monthStart.AddSeconds(-1);
            var beforeLastEnd = lastStart.AddSeconds(-1);

            // The period figures and balances are taken one employee at a time, through seven
            // repository queries each.
            var rows = employees.Select(e => new TotalsRow
            {
                IdEmployee = e.IdEmployee,
                Number = e.Number,
                Name = e.Name,
                DepName = e.Department,
                RhEmployeeNumber = e.RhEmployeeNumber,
                DateBeforeLast = HourPackageTotals.FormatDate(beforeLastEnd),
                StrBalanceBeforeLast = HourPackageTotals.Format(HourPackageTotals.BalanceUntil(pLogic, e.IdEmployee, beforeLastEnd)),
                StrNegativeBeforeLast = HourPackageTotals.Format(HourPackageTotals.Negative(pLogic, e.IdEmployee, beforeLastStart, beforeLastEnd)),
                StrPositiveBeforeLast = HourPackageTotals.Format(HourPackageTotals.Positive(pLogic, e.IdEmployee, beforeLastStart, beforeLastEnd)),
                DateLast = HourPackageTotals.FormatDate(lastEnd),
                StrBalanceLast = HourPackageTotals.Format(HourPackageTotals.BalanceUntil(pLogic, e.IdEmployee, lastEnd)),
                StrNegativeLast = HourPackageTotals.Format(HourPackageTotals.Negative(pLogic, e.IdEmployee, lastStart, lastEnd)),
                StrPositiveLast = HourPackageTotals.Format(HourPackageTotals.Positive(pLogic, e.IdEmployee, lastStart, lastEnd)),
                Date = HourPackageTotals.FormatDate(searchStop),
                StrBalance = HourPackageTotals.Format(HourPackageTotals.BalanceUntil(pLogic, e.IdEmployee, searchStop))
            }).ToList();

            // searchStart is not used here; every range derives from searchStop.
            result = ReportDataTables.ToDataTable(rows);
            selectedEmployees = ReportDataTables.ToDataTable(employees);
        }

        /// <summary>
        /// These property names are the column names the report binds, so renaming one changes the
        /// table's columns.
        /// </summary>
        private sealed class TotalsRow
        {
            public Guid IdEmployee { get; set; }
            public int Number { get; set; }
            public string Name { get; set; }
            public string DepName { get; set; }
            public string RhEmployeeNumber { get; set; }
            public string DateBeforeLast { get; set; }
            public string StrBalanceBeforeLast { get; set; }
            public string StrNegativeBeforeLast { get; set; }
            public string StrPositiveBeforeLast { get; set; }
            public string DateLast { get; set; }
            public string StrBalanceLast { get; set; }
            public string StrNegativeLast { get; set; }
            public string StrPositiveLast { get; set; }
            public string Date { get; set; }
            public string StrBalance { get; set; }
        }
    }

    /// <summary>
    /// Per employee: the hour bank balance on the day before the period, the positive and
    /// negative days of the period and the balance at its end.
    /// </summary>
    public class logicReportPackageHoursDetailsPeriod
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedEmployees)
        {
            var employees = HourPackageTotals.Employees(pLogic, selectedIdEmployees);
            // The time of day is dropped first, so a search starting at 08:00 on day D gives
            // 23:59:59 on day D-1. The opening balance then covers everything before the period's
            // first day.
            var before = searchStart.Date.AddSeconds(-1);

            var rows = employees.Select(e => new DetailsRow
            {
                IdEmployee = e.IdEmployee,
                Number = e.Number,
                Name = e.Name,
                DepName = e.Department,
                RhEmployeeNumber = e.RhEmployeeNumber,
                DateBeforePeriod = HourPackageTotals.FormatDate(before),
                StrBalanceBeforePeriod = HourPackageTotals.Format(HourPackageTotals.BalanceUntil(pLogic, e.IdEmployee, before)),
                StrNegativePeriod = HourPackageTotals.Format(HourPackageTotals.Negative(pLogic, e.IdEmployee, searchStart, searchStop)),
                StrPositivePeriod = HourPackageTotals.Format(HourPackageTotals.Positive(pLogic, e.IdEmployee, searchStart, searchStop)),
                Date = HourPackageTotals.FormatDate(searchStop),
                StrBalance = HourPackageTotals.Format(HourPackageTotals.BalanceUntil(pLogic, e.IdEmployee, searchStop))
            }).ToList();

            result = ReportDataTables.ToDataTable(rows);
            selectedEmployees = ReportDataTables.ToDataTable(employees);
        }

        /// <summary>
        /// As with TotalsRow, these property names become the columns of the details table.
        /// </summary>
        private sealed class DetailsRow
        {
            public Guid IdEmployee { get; set; }
            public int Number { get; set; }
            public string Name { get; set; }
            public string DepName { get; set; }
            public string RhEmployeeNumber { get; set; }
            public string DateBeforePeriod { get; set; }
            public string StrBalanceBeforePeriod { get; set; }
            public string StrNegativePeriod { get; set; }
            public string StrPositivePeriod { get; set; }
            public string Date { get; set; }
            public string StrBalance { get; set; }
        }
    }
}
