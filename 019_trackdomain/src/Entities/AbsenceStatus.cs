namespace track.domain.Entities
{
    public enum AbsenceStatus
    {
        Accepted,
        Approved
    }
}
