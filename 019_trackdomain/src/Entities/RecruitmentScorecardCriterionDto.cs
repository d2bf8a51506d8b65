using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentScorecardCriterion")]
    public class RecruitmentScorecardCriterionDto
    {
        [Key]
        public Guid IdRecruitmentScorecardCriterion { get; set; }
        public int Weight { get; set; }
    }
}
