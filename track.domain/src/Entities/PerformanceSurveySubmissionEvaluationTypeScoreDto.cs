/*
 * Holds the decimal average score that one submission got for one evaluation type, linking
 * IdPerformanceSurveySubmission to IdPerformanceSurveyEvaluationType, with creation, update and
 * deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveySubmissionEvaluationTypeScore")]
    public class PerformanceSurveySubmissionEvaluationTypeScoreDto
    {
        [Key]
        public Guid IdPerformanceSurveySubmissionEvaluationTypeScore { get; set; }
        /// <summary>
        /// AverageScore is a non-nullable decimal, so a row left unset reads as 0.
        /// </summary>
        public decimal AverageScore { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdPerformanceSurveyEvaluationType { get; set; }
        public Guid IdPerformanceSurveySubmission { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
