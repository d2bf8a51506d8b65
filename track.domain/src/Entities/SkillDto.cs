/*
 * Describes a Skill row: a Guid key, a name, the lowercase-named skillDescription, who added it
 * and when, and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Skill")]
    public class SkillDto
    {
        [Key]
        public Guid IdSkill { get; set; }
        /// <summary>
        /// Starts from AppConstants.GetMinimunDate() instead of being left unset.
        /// </summary>
        public DateTime AddedHour { get; set; } = AppConstants.GetMinimunDate();
        public string AddedUser { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
        public string skillDescription { get; set; }
    }
}
