/*
 * Carries the month schedule report: the month and year, the employee lines, and the reasons and
 * schedules lists, each starting empty.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByMonthReportViewModel
    {
        public string DataType { get; set; } = string.Empty;
        public List<ScheduleByMonthReportEmployeeViewModel> Employees { get; set; } = new List<ScheduleByMonthReportEmployeeViewModel>();
        /// <summary>
        /// Month and Year are plain ints, and nothing here rejects a Month of 0 or 13.
        /// </summary>
        public int Month { get; set; }
        public List<SchedulesReportReasonViewModel> Reasons { get; set; } = new List<SchedulesReportReasonViewModel>();
        public string Schedule { get; set; } = string.Empty;
        public int ScheduleSchedulesReportDaysByMonthReportDay { get; set; }
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; } = new List<SchedulesReportScheduleViewModel>();
        public string Start { get; set; } = string.Empty;
        public int Year { get; set; }
    }
}
