/*
 * Record with a TableName attribute for RecruitmentKillerQuestionAnswer: a candidate's answer text
 * to one killer question.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentKillerQuestionAnswer")]
    public class RecruitmentKillerQuestionAnswerDto
    {
        [Key]
        public Guid IdRecruitmentKillerQuestionAnswer { get; set; }
        public string AnswerText { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid IdRecruitmentKillerQuestion { get; set; }
        /// <summary>
        /// Nullable, so besides true and false it can hold no result at all, which is distinct from
        /// a false match.
        /// </summary>
        public bool? IsMatch { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
