namespace track.domain.Enums
{
    public enum WorkCodes
    {
        Work = 0,
        RestAutomatic = 1
    }
}
