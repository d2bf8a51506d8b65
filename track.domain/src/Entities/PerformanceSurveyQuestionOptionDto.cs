/*
 * Holds one option of a question, linked by IdPerformanceSurveyQuestion, with its text,
 * description, option value and active flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyQuestionOption")]
    public class PerformanceSurveyQuestionOptionDto
    {
        [Key]
        public Guid IdPerformanceSurveyQuestionOption { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DisplayOrder and NumericValue are strings here. Ordering by DisplayOrder therefore
        /// compares text, so "10" sorts before "2".
        /// </summary>
        public string DisplayOrder { get; set; }
        public Guid IdPerformanceSurveyQuestion { get; set; }
        public bool IsActive { get; set; }
        public string NumericValue { get; set; }
        public string OptionValue { get; set; }
        public string Text { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
