/*
 * Holds one employee's row of a service-scale planning. It carries the employee's id, number, HR
 * number and name, plus a schedule id. It has monthly figures such as expected hours, balance,
 * positive and negative hours, shift and hour counts, vacations, compensation hours and Sunday
 * days off. Then come Day1 to Day31, one per day of the month. The summary figures are text and
 * default to empty, so they are formatted before they are set; only Number is an integer and
 * MonthHours a TimeSpan.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class ScaleServiceViewModel
    {
        public string Balance { get; set; } = string.Empty;
        public string ExpectedHours { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public Guid IdSchedules { get; set; }
        /// <summary>
        /// MonthHours can be added to directly, unlike the text fields, and a TimeSpan keeps totals
        /// past 24 hours as days plus hours.
        /// </summary>
        public TimeSpan MonthHours { get; set; }
        public string NHoras { get; set; } = string.Empty;
        public string NTurnos { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string NegativeHours { get; set; } = string.Empty;
        public int Number { get; set; }
        public string NumberOfHoursCompensation { get; set; } = string.Empty;
        public string NumberVacations { get; set; } = string.Empty;
        public string PositiveHours { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string SundayDayOff { get; set; } = string.Empty;
        public string Tipo { get; set; } = string.Empty;
        /// <summary>Each day's schedule abbreviation (the planning's Day1..Day31 columns, set by name).</summary>
        public string Day1 { get; set; } public string Day2 { get; set; } public string Day3 { get; set; } public string Day4 { get; set; } public string Day5 { get; set; } public string Day6 { get; set; } public string Day7 { get; set; } public string Day8 { get; set; }
        public string Day9 { get; set; } public string Day10 { get; set; } public string Day11 { get; set; } public string Day12 { get; set; } public string Day13 { get; set; } public string Day14 { get; set; } public string Day15 { get; set; } public string Day16 { get; set; }
        public string Day17 { get; set; } public string Day18 { get; set; } public string Day19 { get; set; } public string Day20 { get; set; } public string Day21 { get; set; } public string Day22 { get; set; } public string Day23 { get; set; } public string Day24 { get; set; }
        /// <summary>
        /// Unlike the summary fields, Day1 to Day31 have no default, so any day that is never set
        /// stays null, not empty.
        /// </summary>
        public string Day25 { get; set; } public string Day26 { get; set; } public string Day27 { get; set; } public string Day28 { get; set; } public string Day29 { get; set; } public string Day30 { get; set; } public string Day31 { get; set; }
    }
}
