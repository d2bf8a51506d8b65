/*
 * Records one movement of an employee or machine on a task in a sector. It holds who started and
 * finished it, its start and end, its break, drive, extra and normal hours, and done, approved and
 * on-break flags.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TaskManagementEmployeesOrMachinesMovements")]
    public class TaskManagementEmployeeOrMachineMovementDto
    {
        [Key]
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
        public bool Approved { get; set; }
        public DateTime BreakHours { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public bool Done { get; set; }
        public DateTime DriveHours { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// EndDate and StartDate are nullable, so a row can exist with either date still unset.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public DateTime ExtraHours { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// These ids are non-nullable Guids, so an unknown employee is stored as Guid.Empty rather
        /// than null.
        /// </summary>
        public Guid IdEmployeesThatFinished { get; set; }
        public Guid IdEmployeesThatStarted { get; set; }
        public Guid IdMachines { get; set; }
        public Guid IdSectors { get; set; }
        public Guid IdTaskManagement { get; set; }
        /// <summary>
        /// NormalHours is nullable, while BreakHours, DriveHours and ExtraHours start from
        /// AppConstants.GetMinimunDate(). Readers must handle both forms.
        /// </summary>
        public DateTime? NormalHours { get; set; }
        public string Observations { get; set; }
        public bool OnBreak { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
