/*
 * Carries one employee's line of the month resume: identity, department, observations, and the day
 * counts and hour totals of the period.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class MonthResumeWithExtraHoursEmployeeViewModel
    {
        /// <summary>
        /// Every figure here, Count included, is a string. Callers get the values as shown and must
        /// parse them to compute with them.
        /// </summary>
        public string Count { get; set; } = string.Empty;
        public string DaysWork { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string Holidays { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string InjustifiedAbsences { get; set; } = string.Empty;
        public string JustifiedAbsences { get; set; } = string.Empty;
        /// <summary>
        /// JustifyString is text kept apart from the JustifiedAbsences figure.
        /// </summary>
        public string JustifyString { get; set; } = string.Empty;
        public string MinWorkHours { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Observations { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string TotalExtraHours { get; set; } = string.Empty;
        public string TotalLate { get; set; } = string.Empty;
        public string TotalWorkHours { get; set; } = string.Empty;
    }
}
