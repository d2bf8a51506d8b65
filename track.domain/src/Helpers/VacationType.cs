namespace track.domain.Helpers
{
    /// <summary>
    /// The exports pass (int)VacationType.Recurrent as the approval filter of the vacation query,
    /// where 1 selects approved vacations.
    /// </summary>
    public enum VacationType
    {
        Recurrent = 1
    }
}
