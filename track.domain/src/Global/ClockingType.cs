namespace track.domain.Global
{
    public enum ClockingType
    {
        In = 0,
        Out = 1,
        OvertimeIn = 4,
        OvertimeOut = 5
    }
}
