namespace track.application.Interfaces
{
    /// <summary>
    /// Why ScheduleSequenceApplyService.Apply failed; None on success.
    /// </summary>
    public enum ScheduleSequenceApplyError
    {
        None,
        InvalidDateRange,
        MonthlyScaleRequired,
        SequenceRequired,
        WeekdaySelectionRequired,
        NonCyclicSequenceTooShort,
        NoApplicableDays
    }
}
