/*
 * Holds one evaluation type's integer Percentage weight within a survey, linking
 * IdPerformanceSurvey to IdPerformanceSurveyEvaluationType, with update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEvaluationTypeSurvey")]
    public class PerformanceSurveyEvaluationTypeSurveyDto
    {
        [Key]
        public Guid IdPerformanceSurveyEvaluationTypeSurvey { get; set; }
        /// <summary>
        /// CreatedAt starts at AppConstants.GetMinimunDate() rather than the DateTime default.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public Guid IdPerformanceSurveyEvaluationType { get; set; }
        public int Percentage { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
