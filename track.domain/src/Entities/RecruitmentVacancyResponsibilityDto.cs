/*
 * Join record with a TableName attribute for RecruitmentVacancyResponsibility, linking one vacancy
 * to one responsibility; its creation date starts at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyResponsibility")]
    public class RecruitmentVacancyResponsibilityDto
    {
        [Key]
        public Guid IdRecruitmentVacancyResponsibility { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdRecruitmentVacancy { get; set; }
        public Guid IdResponsibility { get; set; }
    }
}
