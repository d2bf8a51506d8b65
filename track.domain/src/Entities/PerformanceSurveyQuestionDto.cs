/*
 * Holds one survey question: its code, text, optional description with a flag to show it, and an
 * active flag. It also has a byte question type and optional links to an evaluation type and a
 * rating scale.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyQuestion")]
    public class PerformanceSurveyQuestionDto
    {
        [Key]
        public Guid IdPerformanceSurveyQuestion { get; set; }
        public string Code { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid? IdPerformanceSurveyEvaluationType { get; set; }
        public Guid? IdPerformanceSurveyRatingScale { get; set; }
        public bool IsActive { get; set; }
        public string QuestionText { get; set; }
        /// <summary>
        /// QuestionType is a byte code, so it holds values from 0 to 255.
        /// </summary>
        public byte QuestionType { get; set; }
        public bool ShowDescription { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
