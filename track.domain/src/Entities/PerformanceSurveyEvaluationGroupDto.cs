/*
 * Holds one named evaluation group with an optional deletion time. EvaluationGroupSurvey and
 * EvaluationGroupEmployeeScore rows refer to it by its key.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEvaluationGroup")]
    public class PerformanceSurveyEvaluationGroupDto
    {
        [Key]
        public Guid IdPerformanceSurveyEvaluationGroup { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
