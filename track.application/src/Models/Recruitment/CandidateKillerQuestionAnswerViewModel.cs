/*
 * Pairs one killer question with a candidate's answer: question and expected answer text, the
 * given answer, a nullable match result, and a sort position.
 */
using System;

namespace track.application.Models.Recruitment
{
    public sealed class CandidateKillerQuestionAnswerViewModel
    {
        public Guid IdRecruitmentKillerQuestion { get; set; }
        public Guid? IdRecruitmentKillerQuestionAnswer { get; set; }
        public string QuestionText { get; set; } = string.Empty;
        public string ExpectedAnswer { get; set; }
        public string AnswerText { get; set; } = string.Empty;
        public bool? IsMatch { get; set; }
        public int SortOrder { get; set; }
    }
}
