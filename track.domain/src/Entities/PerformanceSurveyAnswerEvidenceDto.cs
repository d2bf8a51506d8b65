/*
 * Holds one evidence row attached to an answer through IdPerformanceSurveyAnswer. Besides its key,
 * it carries only nullable creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyAnswerEvidence")]
    public class PerformanceSurveyAnswerEvidenceDto
    {
        [Key]
        public Guid IdPerformanceSurveyAnswerEvidence { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdPerformanceSurveyAnswer { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
