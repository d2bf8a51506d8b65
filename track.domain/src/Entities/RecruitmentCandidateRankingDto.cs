/*
 * Record with a TableName attribute for RecruitmentCandidateRanking: a candidate's overall decimal
 * score, rank text and recommendation for one vacancy.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentCandidateRanking")]
    public class RecruitmentCandidateRankingDto
    {
        [Key]
        public Guid IdRecruitmentCandidateRanking { get; set; }
        /// <summary>
        /// Starts at what AppConstants.GetMinimunDate() returns rather than the DateTime default,
        /// so an unset creation date reads as that value.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public decimal OverallScore { get; set; }
        public string Rank { get; set; }
        public DateTime? RankedAt { get; set; }
        public string Recommendation { get; set; }
    }
}
