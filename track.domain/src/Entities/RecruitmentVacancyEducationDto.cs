/*
 * Join record with a TableName attribute for RecruitmentVacancyEducation, linking one vacancy to
 * one academic degree; its creation date starts at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyEducation")]
    public class RecruitmentVacancyEducationDto
    {
        [Key]
        public Guid IdRecruitmentVacancyEducation { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdAcademicDegree { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
    }
}
