/*
 * Carries one employee's line of the month schedule report: identity and department, balances,
 * hour and schedule figures as text, the list of day cells and thirty-one flat day columns. The
 * Days list and the Day01 to Day31 strings hold the same month twice, so a change to one is not
 * seen in the other until the filler copies it.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByMonthReportEmployeeViewModel
    {
        /// <summary>
        /// Balance and BalanceMonthBefore are text, so working out a month-to-month difference
        /// means parsing both.
        /// </summary>
        public string Balance { get; set; } = string.Empty;
        public string BalanceMonthBefore { get; set; } = string.Empty;
        public string DayOff { get; set; } = string.Empty;
        /// <summary>
        /// Days starts as an empty list rather than null, so items can be added without a check.
        /// </summary>
        public List<ScheduleByMonthReportDaysViewModel> Days { get; set; } = new List<ScheduleByMonthReportDaysViewModel>();
        /// <summary>
        /// Dep and Department are two separate strings, and nothing here keeps them equal.
        /// </summary>
        public string Dep { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        /// <summary>
        /// The hour and schedule figures are preformatted strings, like the balances.
        /// </summary>
        public string NumberHoursExpected { get; set; } = string.Empty;
        public string NumberHoursSchedule { get; set; } = string.Empty;
        public string NumberHoursVacations { get; set; } = string.Empty;
        public string NumberSchedules { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Vacations { get; set; } = string.Empty;

        /// <summary>The day cells, Day01 to Day31, filled from Days by the month report (and bound by its grid's columns).</summary>
        public string Day01 { get; set; } = string.Empty;
        public string Day02 { get; set; } = string.Empty;
        public string Day03 { get; set; } = string.Empty;
        public string Day04 { get; set; } = string.Empty;
        public string Day05 { get; set; } = string.Empty;
        public string Day06 { get; set; } = string.Empty;
        public string Day07 { get; set; } = string.Empty;
        public string Day08 { get; set; } = string.Empty;
        public string Day09 { get; set; } = string.Empty;
        public string Day10 { get; set; } = string.Empty;
        public string Day11 { get; set; } = string.Empty;
        public string Day12 { get; set; } = string.Empty;
        public string Day13 { get; set; } = string.Empty;
        public string Day14 { get; set; } = string.Empty;
        public string Day15 { get; set; } = string.Empty;
        public string Day16 { get; set; } = string.Empty;
        public string Day17 { get; set; } = string.Empty;
        public string Day18 { get; set; } = string.Empty;
        public string Day19 { get; set; } = string.Empty;
        public string Day20 { get; set; } = string.Empty;
        public string Day21 { get; set; } = string.Empty;
        public string Day22 { get; set; } = string.Empty;
        public string Day23 { get; set; } = string.Empty;
        public string Day24 { get; set; } = string.Empty;
        public string Day25 { get; set; } = string.Empty;
        public string Day26 { get; set; } = string.Empty;
        public string Day27 { get; set; } = string.Empty;
        public string Day28 { get; set; } = string.Empty;
        public string Day29 { get; set; } = string.Empty;
        public string Day30 { get; set; } = string.Empty;
        /// <summary>
        /// Cells the filler doesn't write keep the empty default, such as Day31 of a 30-day month
        /// unless something sets it.
        /// </summary>
        public string Day31 { get; set; } = string.Empty;
    }
}
