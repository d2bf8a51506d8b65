using System;
using track.domain.Constants;

namespace track.application.Helpers
{
    /// <summary>
    /// What the audit log records about a program that is not a browser (the desktop app and the
    /// service), and the end of a day.
    /// </summary>
    public static class SharedUtils
    {
        /// <summary>
        /// The running program and its runtime, e.g. "timetrack (.NET 4.0.30319.42000)".
        /// </summary>
        public static string GetBrowserInfo()
        {
            var process = AppDomain.CurrentDomain.FriendlyName ?? string.Empty;
            return $"{process} (.NET {Environment.Version})";
        }

        /// <summary>
        /// The machine and its operating system, e.g. "PC01 (Unix 6.1.0.0)".
        /// </summary>
        public static string GetDeviceInfo()
        {
            return $"{Environment.MachineName} ({Environment.OSVersion})";
        }

        public static DateTime GetEndDay(DateTime date)
        {
            return AppConstants.GetEndDay(date);
        }
    }
}
