using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByMonthReportEmployeeViewModel
    {
        public string Balance { get; set; } = string.Empty;
        public string BalanceMonthBefore { get; set; } = string.Empty;
        public string DayOff { get; set; } = string.Empty;
        public List<ScheduleByMonthReportDaysViewModel> Days { get; set; } = new List<ScheduleByMonthReportDaysViewModel>();
        public string Dep { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string NumberHoursExpected { get; set; } = string.Empty;
        public string NumberHoursSchedule { get; set; } = string.Empty;
        public string NumberHoursVacations { get; set; } = string.Empty;
        public string NumberSchedules { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Vacations { get; set; } = string.Empty;
    }
}
