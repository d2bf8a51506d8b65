/*
 * Holds one assignment that asks an evaluator employee to assess a subject employee on a survey
 * for a period. It can also link to the resulting submission.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyAssignment")]
    public class PerformanceSurveyAssignmentDto
    {
        [Key]
        public Guid IdPerformanceSurveyAssignment { get; set; }
        public int AssignmentKind { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeesEvaluator { get; set; }
        public Guid IdEmployeesSubject { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        /// <summary>
        /// A null IdPerformanceSurveySubmission means no submission is linked to the assignment.
        /// </summary>
        public Guid? IdPerformanceSurveySubmission { get; set; }
        /// <summary>
        /// PeriodEnd and PeriodStart, like CreatedAt, start at AppConstants.GetMinimunDate() when
        /// not assigned. AssignmentKind and Status are plain ints.
        /// </summary>
        public DateTime PeriodEnd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime PeriodStart { get; set; } = AppConstants.GetMinimunDate();
        public int Status { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
