using System;
using System.Collections.Generic;

namespace track.application.Helpers
{
    /// <summary>
    /// Stores the day with its time stripped, so slices group by calendar date.
    /// </summary>
    public readonly struct CalendarDaySlice
    {
        public CalendarDaySlice(DateTime day, decimal hours)
        {
            Day = day.Date;
            Hours = hours;
        }

        public DateTime Day { get; }

        public decimal Hours { get; }
    }

    /// <summary>
    /// Splits clock intervals by calendar day without scaling duration.
    /// Overnight shifts count full elapsed hours on each local day boundary.
    /// </summary>
    public static class CalendarDayIntervalSplitter
    {
        public static bool CrossesMidnight(DateTime start, DateTime end)
        {
            // True only when the end is after the start day's midnight. An end exactly at midnight
            // does not count as crossing.
            return end > start && end > start.Date.AddDays(1);
        }

        /// <summary>
        /// Splits [start, end) by local calendar midnights. Segment durations sum to total elapsed hours.
        /// </summary>
        public static IReadOnlyList<CalendarDaySlice> Split(DateTime start, DateTime end)
        {
            var result = new List<CalendarDaySlice>();
            // An empty or reversed interval yields no slices.
            if (end <= start)
            {
                return result;
            }

            var cursor = start;
            while (cursor < end)
            {
                var nextMidnight = cursor.Date.AddDays(1);
                var sliceEnd = end < nextMidnight ? end : nextMidnight;
                // Hours are rounded to two decimals per slice, so the slice totals can differ from
                // the raw total by rounding. For example, 22:00 to 06:30 gives 2.00 and 6.50.
                var hours = Math.Round(Convert.ToDecimal((sliceEnd - cursor).TotalHours), 2);
                if (hours > 0)
                {
                    result.Add(new CalendarDaySlice(cursor.Date, hours));
                }

                // Guards against an infinite loop if the cursor fails to advance.
                if (sliceEnd <= cursor)
                {
                    break;
                }

                cursor = sliceEnd;
            }

            return result;
        }
    }
}
