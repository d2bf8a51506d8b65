/*
 * Holds the overall result of one submission: a weighted average, a FinalCategory string, and the
 * time the result was calculated.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveySubmissionScore")]
    public class PerformanceSurveySubmissionScoreDto
    {
        [Key]
        public Guid IdPerformanceSurveySubmissionScore { get; set; }
        /// <summary>
        /// CalculatedAt and CreatedAt start at AppConstants.GetMinimunDate(), and WeightedAverage
        /// stays null until it is assigned.
        /// </summary>
        public DateTime CalculatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string FinalCategory { get; set; }
        public Guid IdPerformanceSurveySubmission { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public decimal? WeightedAverage { get; set; }
    }
}
