/*
 * Record with a TableName attribute for RecruitmentScorecardCriterion: an ordered,
 * integer-weighted criterion inside one scorecard template.
 */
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
        public DateTime? DeletedAt { get; set; }
        public Guid IdRecruitmentScorecardTemplate { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Integer weight with no range enforced here.
        /// </summary>
        public int Weight { get; set; }
    }
}
