namespace track.application.Reporting.Advanced
{
    /// <summary>
    /// Which part of the daily summary a data provider fills.
    /// </summary>
    public enum AdvancedDailySummarySection
    {
        Main,
        Delays,
        Faults,
        ExtraHours
    }
}
