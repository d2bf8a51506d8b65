namespace track.domain.Enums
{
    /// <summary>
    /// PerformanceSurvey.status. A published survey is the active one that takes answers.
    /// </summary>
    public enum PerformanceSurveyStatus
    {
        Draft = 0,
        Published = 1,
        Active = Published,
        Finalized = 2
    }
}
