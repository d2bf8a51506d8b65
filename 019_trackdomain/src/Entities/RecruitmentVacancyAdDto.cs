using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyAd")]
    public class RecruitmentVacancyAdDto
    {
        [Key]
        public Guid IdRecruitmentVacancyAd { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime GeneratedAt { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
