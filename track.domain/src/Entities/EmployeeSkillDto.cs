/*
 * Tagged for the EmployeeSkill table, this class links one employee to one skill, with an end date
 * and an optional deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeSkill")]
    public class EmployeeSkillDto
    {
        [Key]
        public Guid IdEmployeeSkill { get; set; }
        /// <summary>
        /// Not nullable, so an unset end holds the GetMinimunDate value.
        /// </summary>
        public DateTime DateEnd { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Separate from DateEnd; null when no deletion time is set.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSkill { get; set; }
    }
}
