/*
 * Holds one band of the hours-by-department report: a number and a name tied to a cost center,
 * with one text for each day from Monday to Sunday, all starting empty.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TaskManagementHoursByDepartmentWeekBandViewModel
    {
        public string Friday { get; set; } = string.Empty;
        public Guid IdCostCenter { get; set; }
        public string Monday { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Saturday { get; set; } = string.Empty;
        public string Sunday { get; set; } = string.Empty;
        public string Thursday { get; set; } = string.Empty;
        public string Tuesday { get; set; } = string.Empty;
        public string Wednesday { get; set; } = string.Empty;
    }
}
