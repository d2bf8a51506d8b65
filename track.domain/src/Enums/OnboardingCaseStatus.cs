namespace track.domain.Enums
{
    public enum OnboardingCaseStatus
    {
        NotStarted,
        InProgress,
        Completed,
        Cancelled
    }
}
