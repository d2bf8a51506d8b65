using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Interfaces;
using track.application.ReportViewModel;

namespace track.application.Reporting
{
    /// <summary>
    /// The day-by-day consult of the selected employees, with their days grouped by week
    /// (weekCalc) by the report that prints it.
    /// </summary>
    public class logicReportAccumulatedPerWeek
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            bool showColor, ref DataTable result, ref DataTable selectedEmployees)
        {
            var report = new WorkResumeReport(pLogic).GetWorkResumeReport(ReportDataTables.ToGuidList(selectedIdEmployees), searchStart, searchStop, showColor);
            result = ReportDataTables.ToDataTable(report.DayViewModel.OrderBy(d => d.Number).ThenBy(d => d.Date));
            selectedEmployees = ReportDataTables.ToDataTable(report.SelectedEmployees);
        }
    }

    /// <summary>
    /// The days an employee clocked in without a schedule: days with a record, a first entry and
    /// no expected hours.
    /// </summary>
    public class logicReportEmployeeDayResumeWithoutSchedule
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedEmployees)
        {
            var report = new WorkResumeReport(pLogic).GetWorkResumeReport(ReportDataTables.ToGuidList(selectedIdEmployees), searchStart, searchStop);
            var days = report.DayViewModel
                .Where(d => d.Exists && !string.IsNullOrEmpty(d.MovEntry1) && IsZero(d.ExpectedHours))
                .ToList();
            var employees = new HashSet<Guid>(days.Select(d => d.IdEmployee));
            result = ReportDataTables.ToDataTable(days);
            selectedEmployees = ReportDataTables.ToDataTable(report.SelectedEmployees.Where(e => employees.Contains(e.IdEmployee)));
        }

        private static bool IsZero(string hours)
        {
            return string.IsNullOrWhiteSpace(hours) || hours.Trim() == "00:00" || hours.Trim() == "0";
        }
    }

    /// <summary>
    /// The timesheet: every day of the selected employees, the employees, and each one's totals.
    /// </summary>
    public class logicReportTimesheet
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedEmployees, ref DataTable totalEmployees)
        {
            var report = new WorkResumeReport(pLogic).GetWorkResumeReport(ReportDataTables.ToGuidList(selectedIdEmployees), searchStart, searchStop,
                getResume: true);
            result = ReportDataTables.ToDataTable(report.DayViewModel);
            selectedEmployees = ReportDataTables.ToDataTable(report.SelectedEmployees);
            totalEmployees = ReportDataTables.ToDataTable(report.Totals);
        }
    }

    /// <summary>
    /// One row per employee and day: effective (normal), extra and night extra hours, absences
    /// and late time of the day, its difference to the expected hours and the running balance of
    /// those differences. With useFilterDate the balance runs over the dates asked; without it,
    /// it runs from the first day of that year and the rows before the start are left out.
    /// </summary>
    public class logicReportBalance
    {
        public static void ConsultData(ILogicContext pLogic, string employeesClause, DateTime searchStart, DateTime searchStop,
            bool showColor, bool showAbsenceDetails, ref DataTable result, ref DataTable selectedEmployees, bool useFilterDate)
        {
            var ids = ReportDataTables.ToGuidList((employeesClause ?? string.Empty).Split(',').Select(x => x.Trim().Trim('\'')));
            var from = useFilterDate ? searchStart : new DateTime(searchStart.Year, 1, 1);
            var report = new WorkResumeReport(pLogic).GetWorkResumeReport(ids, from, searchStop, showColor, showAbsenceDetails);

            var rows = new List<BalanceRow>();
            foreach (var employeeDays in report.DayViewModel.GroupBy(d => d.IdEmployee))
            {
                double accumulated = 0;
                foreach (var day in employeeDays.OrderBy(d => d.Date))
                {
                    double difference = day.Exists ? day.HoursEfectiveWork - day.HoursExpectedWork : 0;
                    accumulated += difference;
                    if (day.Date.Date < searchStart.Date)
                        continue;

                    rows.Add(new BalanceRow
                    {
                        IdEmployee = day.IdEmployee,
                        Number = day.Number,
                        Name = day.Name,
                        DepName = day.Department,
                        Date = day.Date,
                        Normal = day.EfectiveHours,
                        Extra = day.ExtraHours,
                        ExtraNight = day.ExtraHoursNight,
                        Absence = day.AbsenceInfo,
                        Fault = day.Late,
                        Difference = FormatHours(difference),
                        Accumulated = FormatHours(accumulated),
                        Details = day.ExtraInfo
                    });
                }
            }

            var shown = new HashSet<Guid>(rows.Select(r => r.IdEmployee));
            result = ReportDataTables.ToDataTable(rows);
            selectedEmployees = ReportDataTables.ToDataTable(report.SelectedEmployees.Where(e => shown.Contains(e.IdEmployee)));
        }

        private static string FormatHours(double hours)
        {
            return track.domain.Helpers.Conversions.HoursToHourFormat(hours);
        }

        private sealed class BalanceRow
        {
            public Guid IdEmployee { get; set; }
            public int Number { get; set; }
            public string Name { get; set; }
            public string DepName { get; set; }
            public DateTime Date { get; set; }
            public string Normal { get; set; }
            public string Extra { get; set; }
            public string ExtraNight { get; set; }
            public string Absence { get; set; }
            public string Fault { get; set; }
            public string Difference { get; set; }
            public string Accumulated { get; set; }
            public string Details { get; set; }
        }
    }
}
