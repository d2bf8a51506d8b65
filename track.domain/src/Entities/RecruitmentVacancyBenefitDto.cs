/*
 * Join record with a TableName attribute for RecruitmentVacancyBenefit, linking one vacancy to one
 * benefit; its creation date starts at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyBenefit")]
    public class RecruitmentVacancyBenefitDto
    {
        [Key]
        public Guid IdRecruitmentVacancyBenefit { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdBenefit { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
    }
}
