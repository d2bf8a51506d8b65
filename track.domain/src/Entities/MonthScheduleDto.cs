/*
 * Holds one MonthSchedules row for a Month and Year, with one Guid per day of the month in Day1 to
 * Day31 and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MonthSchedules")]
    public class MonthScheduleDto
    {
        [Key]
        public Guid IdMonthSchedules { get; set; }
        /// <summary>
        /// The day properties are listed in text order (Day1, Day10 to Day19, Day2, Day20 and so
        /// on), not in day order. Each one holds the Guid for that day of the month.
        /// </summary>
        public Guid Day1 { get; set; }
        public Guid Day10 { get; set; }
        public Guid Day11 { get; set; }
        public Guid Day12 { get; set; }
        public Guid Day13 { get; set; }
        public Guid Day14 { get; set; }
        public Guid Day15 { get; set; }
        public Guid Day16 { get; set; }
        public Guid Day17 { get; set; }
        public Guid Day18 { get; set; }
        public Guid Day19 { get; set; }
        public Guid Day2 { get; set; }
        public Guid Day20 { get; set; }
        public Guid Day21 { get; set; }
        public Guid Day22 { get; set; }
        public Guid Day23 { get; set; }
        public Guid Day24 { get; set; }
        public Guid Day25 { get; set; }
        public Guid Day26 { get; set; }
        public Guid Day27 { get; set; }
        public Guid Day28 { get; set; }
        /// <summary>
        /// Day29 to Day31 exist on every row, even for months shorter than 31 days. This class does
        /// not check them against Month.
        /// </summary>
        public Guid Day29 { get; set; }
        public Guid Day3 { get; set; }
        public Guid Day30 { get; set; }
        public Guid Day31 { get; set; }
        public Guid Day4 { get; set; }
        public Guid Day5 { get; set; }
        public Guid Day6 { get; set; }
        public Guid Day7 { get; set; }
        public Guid Day8 { get; set; }
        public Guid Day9 { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// Month and Year are plain ints with no range check in this class.
        /// </summary>
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
