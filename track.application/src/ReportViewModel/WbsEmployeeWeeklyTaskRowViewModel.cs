/*
 * Holds one employee's hours on one task for one week: the employee, the ProjectWbs, the task code
 * and name, decimal hours for each day from Monday to Sunday, and RowTotal.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WbsEmployeeWeeklyTaskRowViewModel
    {
        public string DepName { get; set; } = string.Empty;
        public decimal HoursFri { get; set; }
        public decimal HoursMon { get; set; }
        public decimal HoursSat { get; set; }
        public decimal HoursSun { get; set; }
        public decimal HoursThu { get; set; }
        public decimal HoursTue { get; set; }
        public decimal HoursWed { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string ProjectWbs { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// RowTotal is a stored value; nothing here derives it from the seven day fields.
        /// </summary>
        public decimal RowTotal { get; set; }
        public string TaskCode { get; set; } = string.Empty;
        public string TaskName { get; set; } = string.Empty;
    }
}
