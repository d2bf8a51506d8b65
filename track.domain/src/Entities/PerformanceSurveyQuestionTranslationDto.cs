/*
 * Holds one question's QuestionText for the culture named in Culture, linked by
 * IdPerformanceSurveyQuestion. CreatedAt defaults to AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyQuestionTranslation")]
    public class PerformanceSurveyQuestionTranslationDto
    {
        [Key]
        public Guid IdPerformanceSurveyQuestionTranslation { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string Culture { get; set; }
        public Guid IdPerformanceSurveyQuestion { get; set; }
        public string QuestionText { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
