/*
 * Holds the definition of a performance survey: name, description, active flag, and optional
 * start, end and due dates. It also has several optional due-day fields and integer recurrence,
 * evaluation-cycle and status codes.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("PerformanceSurvey")]
    public class PerformanceSurveyDto
    {
        [Key]
        public Guid IdPerformanceSurvey { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// DueDay, DueDayOfMonth, DueDayOfWeek and DueMonth are all nullable ints, so each may be
        /// absent.
        /// </summary>
        public int? DueDay { get; set; }
        public int? DueDayOfMonth { get; set; }
        public int? DueDayOfWeek { get; set; }
        public int? DueMonth { get; set; }
        public DateTime? EndDate { get; set; }
        public int EvaluationCycleType { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public int RecurrenceType { get; set; }
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Status is stored as an int, so compare it against casts of SurveyStatus; for example,
        /// (int)SurveyStatus.Published is 1.
        /// </summary>
        public int Status { get; set; }
        /// <summary>PerformanceSurvey.status (the values of Enums.PerformanceSurveyStatus).</summary>
        public enum SurveyStatus
        {
            Draft = 0,
            Published = 1,
            Finished = 2
        }
        public DateTime? UpdatedAt { get; set; }
    }
}
