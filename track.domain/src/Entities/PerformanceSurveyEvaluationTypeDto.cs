/*
 * Holds one named evaluation type with an optional deletion time. Questions and per-submission
 * type scores refer to it by its key.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEvaluationType")]
    public class PerformanceSurveyEvaluationTypeDto
    {
        [Key]
        public Guid IdPerformanceSurveyEvaluationType { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
