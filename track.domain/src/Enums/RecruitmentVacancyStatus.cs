namespace track.domain.Enums
{
    public enum RecruitmentVacancyStatus
    {
        Open,
        Closed
    }
}
