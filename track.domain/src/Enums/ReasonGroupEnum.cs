namespace track.domain.Enums
{
    public enum ReasonGroupEnum
    {
        Absences
    }
}
