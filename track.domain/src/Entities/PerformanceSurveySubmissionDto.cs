/*
 * Holds one filled survey by an evaluator about a subject employee. It has a short Status code, an
 * optional submission time, and creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveySubmission")]
    public class PerformanceSurveySubmissionDto
    {
        [Key]
        public Guid IdPerformanceSurveySubmission { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeesEvaluator { get; set; }
        public Guid IdEmployeesSubject { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public short Status { get; set; }
        /// <summary>
        /// SubmittedAt is nullable, unlike CreatedAt, which starts at
        /// AppConstants.GetMinimunDate().
        /// </summary>
        public DateTime? SubmittedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
