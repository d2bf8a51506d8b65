/*
 * Carries the year schedule report: the year, the employee month lines, and the reasons and
 * schedules lists. All three lists start empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByYearReportViewModel
    {
        public List<ScheduleByYearReportEmployeeViewModel> Employees { get; set; } = new List<ScheduleByYearReportEmployeeViewModel>();
        public List<SchedulesReportReasonViewModel> Reasons { get; set; } = new List<SchedulesReportReasonViewModel>();
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; } = new List<SchedulesReportScheduleViewModel>();
        public int Year { get; set; }
    }
}
