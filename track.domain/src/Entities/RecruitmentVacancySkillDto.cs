/*
 * Join record with a TableName attribute for RecruitmentVacancySkill, linking one vacancy to one
 * skill.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancySkill")]
    public class RecruitmentVacancySkillDto
    {
        [Key]
        public Guid IdRecruitmentVacancySkill { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdRecruitmentVacancy { get; set; }
        public Guid IdSkill { get; set; }
        /// <summary>
        /// Flags whether the linked skill is required for the vacancy.
        /// </summary>
        public bool IsRequired { get; set; }
    }
}
