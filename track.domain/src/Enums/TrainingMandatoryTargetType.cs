namespace track.domain.Enums
{
    public enum TrainingMandatoryTargetType
    {
        Employee,
        Department,
        Profile
    }
}
