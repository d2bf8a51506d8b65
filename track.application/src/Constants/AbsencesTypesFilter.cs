namespace track.application.Constants
{
    /// <summary>
    /// The countAbsenteeismOption of IAbsenceRepository.GetAbsencesWithReasonListDto: Normal (0)
    /// applies no countAbsenteeism filter.
    /// </summary>
    public enum AbsencesTypesFilter
    {
        Normal = 0
    }
}
