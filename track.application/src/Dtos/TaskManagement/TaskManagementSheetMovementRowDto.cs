/*
 * Row combining task fields (codes, name, task observations) with one employee movement on a
 * sector. It holds a start and an optional end, a Day text, observation text, four hour quantities
 * and an approval flag, and is keyed by the movement id.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementSheetMovementRowDto
    {
        public string Code { get; set; } = string.Empty;
        public string CodeAuxiliar { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string TaskObservations { get; set; } = string.Empty;
        public string Sector { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string Employee { get; set; } = string.Empty;
        public int Number { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Day { get; set; } = string.Empty;
        public string Observations { get; set; } = string.Empty;
        /// <summary>
        /// Extra, break and drive hours are DateTime values rather than TimeSpan, and of the four
        /// hour quantities only NormalHours may be null.
        /// </summary>
        public DateTime ExtraHours { get; set; }
        public DateTime BreakHours { get; set; }
        public DateTime DriveHours { get; set; }
        public DateTime? NormalHours { get; set; }
        public bool Approved { get; set; }
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
    }
}
