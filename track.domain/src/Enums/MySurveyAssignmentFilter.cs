namespace track.domain.Enums
{
    public enum MySurveyAssignmentFilter
    {
        All,
        ToDo,
        InProgress,
        NotAnswered,
        Completed
    }
}
