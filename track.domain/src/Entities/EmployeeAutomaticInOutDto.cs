/*
 * Row of EmployeesAutomaticInsOuts: a per-employee rule with a date range, days to repeat, a time
 * and a movement type, plus flags for which movements to add.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesAutomaticInsOuts")]
    public class EmployeeAutomaticInOutDto
    {
        [Key]
        public Guid IdEmployeesAutomaticInsOuts { get; set; }
        public int AccordingToSchedule { get; set; }
        /// <summary>1: the service runs the rule; a new rule is active.</summary>
        public int Active { get; set; } = 1;
        public bool AddBreakMovements { get; set; }
        public bool AddEntryExitMovements { get; set; }
        /// <summary>
        /// BeginDate, EndDate, LastRun and RandomTime all start from AppConstants.GetMinimunDate on
        /// a new object, while Time and DaysToRepeat are free text.
        /// </summary>
        public DateTime BeginDate { get; set; } = AppConstants.GetMinimunDate();
        public string DaysToRepeat { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployee { get; set; }
        public DateTime LastRun { get; set; } = AppConstants.GetMinimunDate();
        public Guid MovimentType { get; set; }
        public bool OnlyAddIfHaveMovements { get; set; }
        public DateTime RandomTime { get; set; } = AppConstants.GetMinimunDate();
        public string Time { get; set; }
    }
}
