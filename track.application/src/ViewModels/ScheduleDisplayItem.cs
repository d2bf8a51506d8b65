namespace track.application.ViewModels
{
    /// <summary>
    /// The colours a scale report paints a cell holding a schedule abbreviation with.
    /// </summary>
    public class ScheduleDisplayItem
    {
        public string AbbreviationSchedule { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public string TextColor { get; set; } = string.Empty;
    }
}
