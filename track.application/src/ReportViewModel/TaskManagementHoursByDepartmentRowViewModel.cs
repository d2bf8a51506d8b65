/*
 * Holds one row of an hours-by-department report laid out across a week. For each day from Monday
 * to Sunday it keeps a date, a movements text and a total text. Beside these it keeps the
 * employee, cost center and department, a week number, a total in minutes with its text form, and
 * a RowKind that tells what sort of row this is.
 */
using System;
using System.Collections.Generic;
using track.domain.Constants;

namespace track.application.ReportViewModel
{
    public class TaskManagementHoursByDepartmentRowViewModel
    {
        public string CostCenterName { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string FridayDate { get; set; } = string.Empty;
        public string FridayMovsStr { get; set; } = string.Empty;
        public string FridayTotalStr { get; set; } = string.Empty;
        public Guid IdCostCenter { get; set; }
        public Guid IdEmployees { get; set; }
        public string MondayDate { get; set; } = string.Empty;
        public string MondayMovsStr { get; set; } = string.Empty;
        public string MondayTotalStr { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// RowKind is typed by HoursByDepartmentRowKind from track.domain.Constants, which is why
        /// that namespace is imported.
        /// </summary>
        public HoursByDepartmentRowKind RowKind { get; set; }
        public string SaturdayDate { get; set; } = string.Empty;
        public string SaturdayMovsStr { get; set; } = string.Empty;
        public string SaturdayTotalStr { get; set; } = string.Empty;
        public string SundayDate { get; set; } = string.Empty;
        public string SundayMovsStr { get; set; } = string.Empty;
        public string SundayTotalStr { get; set; } = string.Empty;
        public string ThursdayDate { get; set; } = string.Empty;
        public string ThursdayMovsStr { get; set; } = string.Empty;
        public string ThursdayTotalStr { get; set; } = string.Empty;
        /// <summary>
        /// TotalMinutes is the numeric total kept next to TotalStr, its text form; nothing here
        /// keeps the two in step, so whoever sets one has to set the other.
        /// </summary>
        public int TotalMinutes { get; set; }
        public string TotalStr { get; set; } = string.Empty;
        public string TuesdayDate { get; set; } = string.Empty;
        public string TuesdayMovsStr { get; set; } = string.Empty;
        public string TuesdayTotalStr { get; set; } = string.Empty;
        public string WednesdayDate { get; set; } = string.Empty;
        public string WednesdayMovsStr { get; set; } = string.Empty;
        public string WednesdayTotalStr { get; set; } = string.Empty;
        public int Week { get; set; }
    }
}
