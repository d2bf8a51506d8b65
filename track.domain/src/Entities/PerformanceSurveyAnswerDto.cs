/*
 * Holds one PerformanceSurveyAnswer row: a decimal NumericValue for one question placement
 * (IdPerformanceSurveyQuestionSurvey) within one submission (IdPerformanceSurveySubmission), with
 * nullable creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyAnswer")]
    public class PerformanceSurveyAnswerDto
    {
        [Key]
        public Guid IdPerformanceSurveyAnswer { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdPerformanceSurveyQuestionSurvey { get; set; }
        public Guid IdPerformanceSurveySubmission { get; set; }
        public decimal NumericValue { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
