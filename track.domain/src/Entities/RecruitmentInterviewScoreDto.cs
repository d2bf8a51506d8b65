/*
 * Record with a TableName attribute for RecruitmentInterviewScore: one candidate's score and notes
 * against one scorecard criterion, optionally tied to an interview session.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentInterviewScore")]
    public class RecruitmentInterviewScoreDto
    {
        [Key]
        public Guid IdRecruitmentInterviewScore { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid? IdRecruitmentInterviewSession { get; set; }
        public Guid IdRecruitmentScorecardCriterion { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Nullable, so a score row can exist for a criterion before any score is given.
        /// </summary>
        public decimal? Score { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
