/*
 * Row for one movement under validation. Start, end and each hour quantity are carried twice: once
 * as a DateTime and once as a separate string, with nothing here keeping the two in step. Employee
 * and sector ids are nullable, while the task and movement ids are not.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementValidationMovementRowDto
    {
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
        public Guid IdTaskManagement { get; set; }
        public Guid? IdEmployees { get; set; }
        public Guid? IdSectors { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Employee { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string StartTime { get; set; } = string.Empty;
        public string EndTime { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the sheet movement row, NormalHours is non-nullable here.
        /// </summary>
        public DateTime NormalHours { get; set; }
        public DateTime ExtraHours { get; set; }
        public DateTime BreakHours { get; set; }
        public DateTime DriveHours { get; set; }
        public string NormalHoursTime { get; set; } = string.Empty;
        public string ExtraHoursTime { get; set; } = string.Empty;
        public string BreakHoursTime { get; set; } = string.Empty;
        public string DriveHoursTime { get; set; } = string.Empty;
        public bool Approved { get; set; }
        public string Observations { get; set; } = string.Empty;
        /// <summary>
        /// A plain settable flag; nothing in this class computes it from NormalHours.
        /// </summary>
        public bool HighlightAsLowNormalHours { get; set; }
    }
}
