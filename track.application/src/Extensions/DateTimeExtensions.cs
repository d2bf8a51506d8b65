using System;

namespace track.application.Extensions
{
    /// <summary>Date helpers of the desktop reports.</summary>
    public static class DateTimeExtensions
    {
        /// <summary>The minutes of the time of day: 09:30 gives 570.</summary>
        public static int ToMinutes(this DateTime date) => date.Hour * 60 + date.Minute;
    }
}
