namespace track.domain.Enums
{
    /// <summary>
    /// PerformanceSurveyAssignment.status. Submitting an answer sets 2 (completed); a draft in
    /// progress is 1.
    /// </summary>
    public enum PerformanceSurveyAssignmentStatus
    {
        Pending = 0,
        InProgress = 1,
        Completed = 2,
        Cancelled = 3,
        NotAnswered = 4,
        NotYetOpen = 5,
        Expired = 6,
        Skipped = 7
    }
}
