/*
 * Holds one row of an extra-hours report for one employee on one date. The row carries the
 * employee's id, number, name and department, and the date as text parts: day, weekday name, week,
 * month and year. It also has a total and nineteen per-type columns. Every text field starts as an
 * empty string, so a column that is never set shows as blank, not null.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PortalReportingCharacterizedExtraHourRowViewModel
    {
        public string DateText { get; set; } = string.Empty;
        public string Day { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Month { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        /// <summary>
        /// TotalExtraHours is text, so the total is added up and formatted before it is set here.
        /// </summary>
        public string TotalExtraHours { get; set; } = string.Empty;
        /// <summary>
        /// Type1 to Type19 are nineteen separate text columns. They are declared in string sort
        /// order (Type1, Type10 to Type19, then Type2 to Type9), not numeric order.
        /// </summary>
        public string Type1 { get; set; } = string.Empty;
        public string Type10 { get; set; } = string.Empty;
        public string Type11 { get; set; } = string.Empty;
        public string Type12 { get; set; } = string.Empty;
        public string Type13 { get; set; } = string.Empty;
        public string Type14 { get; set; } = string.Empty;
        public string Type15 { get; set; } = string.Empty;
        public string Type16 { get; set; } = string.Empty;
        public string Type17 { get; set; } = string.Empty;
        public string Type18 { get; set; } = string.Empty;
        public string Type19 { get; set; } = string.Empty;
        public string Type2 { get; set; } = string.Empty;
        public string Type3 { get; set; } = string.Empty;
        public string Type4 { get; set; } = string.Empty;
        public string Type5 { get; set; } = string.Empty;
        public string Type6 { get; set; } = string.Empty;
        public string Type7 { get; set; } = string.Empty;
        public string Type8 { get; set; } = string.Empty;
        public string Type9 { get; set; } = string.Empty;
        public string Week { get; set; } = string.Empty;
        public string WeekDayName { get; set; } = string.Empty;
        public string Year { get; set; } = string.Empty;
    }
}
