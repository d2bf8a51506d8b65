namespace track.domain.Enums
{
    /// <summary>
    /// PerformanceSurveySubmission.status: a draft is 0; submitting sets 1.
    /// </summary>
    public enum PerformanceSurveySubmissionStatus
    {
        InProgress = 0
    }
}
