/*
 * Tagged for the EmployeeProfile table, this class links an employee to a profile over a date
 * span, with optional update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeProfile")]
    public class EmployeeProfileDto
    {
        /// <summary>
        /// Nullable, so an unset update time stays null.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        [Key]
        public Guid IdEmployeeProfile { get; set; }
        /// <summary>
        /// Start and end default to the GetMinimunDate value; nothing here orders them.
        /// </summary>
        public DateTime DataEnd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DataInit { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Separate from DataEnd; null when no deletion time is set.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdProfile { get; set; }
    }
}
