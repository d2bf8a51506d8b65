/*
 * Holds a calculated score for one subject employee within one evaluation group: a weighted
 * average plus the time it was calculated.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEvaluationGroupEmployeeScore")]
    public class PerformanceSurveyEvaluationGroupEmployeeScoreDto
    {
        [Key]
        public Guid IdPerformanceSurveyEvaluationGroupEmployeeScore { get; set; }
        /// <summary>
        /// CalculatedAt and CreatedAt both start at AppConstants.GetMinimunDate() until they are
        /// assigned.
        /// </summary>
        public DateTime CalculatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeesSubject { get; set; }
        public Guid IdPerformanceSurveyEvaluationGroup { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// WeightedAverage is nullable, so a row may carry no average.
        /// </summary>
        public decimal? WeightedAverage { get; set; }
    }
}
