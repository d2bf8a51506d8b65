namespace track.domain.Helpers
{
    /// <summary>
    /// The exports pass (int)DayType.Workday as the approval filter of the absence query, where 1
    /// selects approved absences.
    /// </summary>
    public enum DayType
    {
        Workday = 1
    }
}
