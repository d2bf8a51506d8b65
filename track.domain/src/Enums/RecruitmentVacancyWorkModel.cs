namespace track.domain.Enums
{
    public enum RecruitmentVacancyWorkModel
    {
        Onsite,
        Hybrid,
        Remote
    }
}
