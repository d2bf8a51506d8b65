/*
 * Holds one employee's row of a working days and hours report: id, number, name and department,
 * plus minimum, worked and extra hours, each already formatted as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PortalReportingWorkingDaysHoursRowViewModel
    {
        public string DepartmentName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string MinWorkHours { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string TotalExtraHours { get; set; } = string.Empty;
        public string TotalWorkHours { get; set; } = string.Empty;
    }
}
