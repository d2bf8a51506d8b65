/*
 * Places a question into a survey at a DisplayOrder, optionally on a page. The placement can have
 * its own optional rating scale alongside the question's.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyQuestionSurvey")]
    public class PerformanceSurveyQuestionSurveyDto
    {
        [Key]
        public Guid IdPerformanceSurveyQuestionSurvey { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public int DisplayOrder { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        /// <summary>
        /// A null IdPerformanceSurveyPage leaves the placement on no page.
        /// </summary>
        public Guid? IdPerformanceSurveyPage { get; set; }
        public Guid IdPerformanceSurveyQuestion { get; set; }
        public Guid? IdPerformanceSurveyRatingScale { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
