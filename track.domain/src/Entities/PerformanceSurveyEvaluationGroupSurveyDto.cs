/*
 * Holds one survey's membership in an evaluation group, linking IdPerformanceSurvey to
 * IdPerformanceSurveyEvaluationGroup, with creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEvaluationGroupSurvey")]
    public class PerformanceSurveyEvaluationGroupSurveyDto
    {
        [Key]
        public Guid IdPerformanceSurveyEvaluationGroupSurvey { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public Guid IdPerformanceSurveyEvaluationGroup { get; set; }
        /// <summary>
        /// Percentage is an int, so weights are whole numbers such as 40 or 60.
        /// </summary>
        public int Percentage { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
