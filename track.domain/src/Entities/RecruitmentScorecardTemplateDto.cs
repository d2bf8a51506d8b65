/*
 * Record with a TableName attribute for RecruitmentScorecardTemplate: a named template with an
 * active flag and decimal minimum and maximum scores.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentScorecardTemplate")]
    public class RecruitmentScorecardTemplateDto
    {
        [Key]
        public Guid IdRecruitmentScorecardTemplate { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool IsActive { get; set; }
        public decimal MaxScore { get; set; }
        public decimal MinScore { get; set; }
        public string Name { get; set; }
    }
}
