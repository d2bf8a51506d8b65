namespace track.domain.Enums
{
    public enum RecruitmentPlatformLookupKind
    {
    }
}
