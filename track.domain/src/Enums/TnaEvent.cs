namespace track.domain.Enums
{
    public enum TnaEvent
    {
        ClockInFree = 1,
        ClockOutFree = 2
    }
}
