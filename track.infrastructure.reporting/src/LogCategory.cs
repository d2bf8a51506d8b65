namespace track.infrastructure.reporting
{
    /// <summary>
    /// Names of the report log entries, written with the error they go with.
    /// </summary>
    internal static class LogCategory
    {
        internal const string RESX00016 = "RESX00016";
    }
}
