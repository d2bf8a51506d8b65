namespace track.domain.Enums
{
    public enum MovimentInsertTypes
    {
        Automatik = 0,
        Manual = 1
    }
}
