namespace GenTime
{
    /// <summary>
    /// The program's hidden string table (strings kept out of reach of a reader). It holds none here:
    /// Get gives no text and IsBlocked keeps blocking what it guards.
    /// </summary>
    internal static class ProtectedStrings
    {
        public static string Get(int id)
        {
            return string.Empty;
        }

        public static bool IsBlocked(int id)
        {
            return true;
        }
    }
}
