namespace track.infrastructure.data.BaseDatos
{
    /// <summary>
    /// PerformanceSurveyQuestion.questionType values the repository reads; Rating is the scale
    /// question the score calculators count (question type 2).
    /// </summary>
    public enum PerformanceSurveyQuestionType : byte
    {
        Rating = 2,
        SingleChoice = 3,
        MultipleChoice = 4,
        Dropdown = 5
    }
}
