namespace track.domain.Enums
{
    public enum PerformanceSurveyAssignmentKind
    {
        Self,
        Manager,
        Superior
    }
}
