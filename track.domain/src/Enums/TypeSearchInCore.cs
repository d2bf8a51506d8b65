namespace track.domain.Enums
{
    public enum TypeSearchInCore
    {
        UntilNow
    }
}
