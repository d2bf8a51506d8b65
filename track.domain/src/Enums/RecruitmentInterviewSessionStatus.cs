namespace track.domain.Enums
{
    public enum RecruitmentInterviewSessionStatus
    {
        Scheduled,
        Completed,
        Cancelled
    }
}
