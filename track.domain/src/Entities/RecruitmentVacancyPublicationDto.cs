/*
 * Record with a TableName attribute for RecruitmentVacancyPublication, holding only its key and
 * the vacancy it belongs to.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyPublication")]
    public class RecruitmentVacancyPublicationDto
    {
        [Key]
        public Guid IdRecruitmentVacancyPublication { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
    }
}
