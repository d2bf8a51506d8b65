/*
 * Carries one date's row of an employee task management report: the weekday name, entry and exit
 * times as text, the effective hours and extra info.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class EmployeeTaskManagementReportRowsViewModel
    {
        public DateTime Date { get; set; }
        public string EfectiveHours { get; set; } = string.Empty;
        public string ExtraInfo { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// There are five fixed entry slots and five exit slots, so a day holds at most five of
        /// each. Unused slots stay empty strings.
        /// </summary>
        public string MovEntry1 { get; set; } = string.Empty;
        public string MovEntry2 { get; set; } = string.Empty;
        public string MovEntry3 { get; set; } = string.Empty;
        public string MovEntry4 { get; set; } = string.Empty;
        public string MovEntry5 { get; set; } = string.Empty;
        public string MovExit1 { get; set; } = string.Empty;
        public string MovExit2 { get; set; } = string.Empty;
        public string MovExit3 { get; set; } = string.Empty;
        public string MovExit4 { get; set; } = string.Empty;
        public string MovExit5 { get; set; } = string.Empty;
        public string WeekDayName { get; set; } = string.Empty;
    }
}
