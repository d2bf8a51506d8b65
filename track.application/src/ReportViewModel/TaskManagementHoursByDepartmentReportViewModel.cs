/*
 * Groups an hours-by-department report: its rows, its week bands and one total in minutes. Both
 * lists start empty rather than null, so callers can add to them at once.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TaskManagementHoursByDepartmentReportViewModel
    {
        public List<TaskManagementHoursByDepartmentRowViewModel> Rows { get; set; } = new List<TaskManagementHoursByDepartmentRowViewModel>();
        public int TotalFinalMinutes { get; set; }
        public List<TaskManagementHoursByDepartmentWeekBandViewModel> WeekBands { get; set; } = new List<TaskManagementHoursByDepartmentWeekBandViewModel>();
    }
}
