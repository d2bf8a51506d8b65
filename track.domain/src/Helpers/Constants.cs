namespace track.domain.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// Date and time as the data layer writes it into SQL text (read with SET DATEFORMAT ymd).
        /// </summary>
        public const string DateTimeDataBaseFormatStringHours = "yyyy-MM-dd HH:mm:ss";
    }
}
