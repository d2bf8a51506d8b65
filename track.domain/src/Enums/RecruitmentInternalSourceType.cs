namespace track.domain.Enums
{
    public enum RecruitmentInternalSourceType
    {
    }
}
