/*
 * Record with a TableName attribute for RecruitmentKillerQuestion: a question and its expected
 * answer, belonging to one vacancy.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentKillerQuestion")]
    public class RecruitmentKillerQuestionDto
    {
        [Key]
        public Guid IdRecruitmentKillerQuestion { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string ExpectedAnswer { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public string QuestionText { get; set; }
        /// <summary>
        /// Integer position among the vacancy's questions; this class does not enforce uniqueness.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
