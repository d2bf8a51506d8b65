/*
 * Holds one Statistics row: a date, plus connected devices and employee figures by state (in,
 * late, late out, on break, absent, at fault, on extra hours, on vacation and others).
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Statistics")]
    public class StatisticDto
    {
        [Key]
        public Guid IdStatistics { get; set; }
        public string ConnectedDevices { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Each Employees figure is a string, not a number. Any arithmetic needs parsing first and
        /// must handle null or non-numeric text.
        /// </summary>
        public string EmployeesAbsences { get; set; }
        public string EmployeesExtraHours { get; set; }
        public string EmployeesFault { get; set; }
        public string EmployeesIn { get; set; }
        public string EmployeesLate { get; set; }
        public string EmployeesLateOut { get; set; }
        public string EmployeesOnBreak { get; set; }
        public string EmployeesOthers { get; set; }
        public string EmployeesVacation { get; set; }
    }
}
