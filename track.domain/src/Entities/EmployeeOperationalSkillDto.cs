/*
 * Tagged for the EmployeeOperationalSkill table, this class ties an employee to an operational
 * requirement, with an end date and an optional deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeOperationalSkill")]
    public class EmployeeOperationalSkillDto
    {
        [Key]
        public Guid IdEmployeeOperationalSkill { get; set; }
        /// <summary>
        /// Not nullable, so an unset end date holds the GetMinimunDate value rather than null.
        /// </summary>
        public DateTime DateEnd { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Separate from DateEnd; null when no deletion time is recorded.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdOperationalRequirements { get; set; }
    }
}
