using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancySkill")]
    public class RecruitmentVacancySkillDto
    {
        [Key]
        public Guid IdRecruitmentVacancySkill { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public Guid IdSkill { get; set; }
        public bool IsRequired { get; set; }
    }
}
