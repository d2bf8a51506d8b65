/*
 * Date and time formatting helpers, most of which forward to Conversions with a fixed pattern. A
 * few do their own work: an hour count that folds days into hours, localized day-month text, a
 * time-only DateTime, an interval overlap test and the minute part of a TimeSpan.
 */
using System;
using track.domain.Constants;
using track.domain.Helpers;

namespace track.application.Helpers
{
    using resources = track.resources.Resources;
    public static class DateTimeHelper
    {
        #region String

        public static string DateTimeToString(DateTime date)
        {
            return Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss");
        }

        public static string DateTimeToStringOnlyDate(DateTime date)
        {
            return Conversions.DateTimeToStringOnlyDate(date);
        }

        public static string DateTimeNowToString()
        {
            return Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false);
        }

        public static string DateTimeToStringToShowToUser(this DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        public static string DateTimeToStringOnlyHour(DateTime date)
        {
            return Conversions.DateTimeToStringOnlyHour(date);
        }

        public static string DateTimeToStringOnlyHourAbbreviated(this DateTime date, bool addDaysAsHours = false)
        {
            if (addDaysAsHours == true)
            {
                // Treats the date as a duration counted from the start of its year: day 2 at 03:15
                // gives (2 - 1) * 24 + 3 = 27, printed as 27:15. The year is ignored, and D2 pads
                // only to two digits, so larger totals print in full, such as 123:05.
                int hour = ((date.DayOfYear - 1) * 24) + date.Hour;
                return String.Format("{0:D2}:{1:00}", hour, date.Minute);
            }
            else
            {
                return Conversions.DateTimeToStringOnlyHourAbbreviated(date);
            }
        }

        public static string DateTimeToStringDayMonthText(DateTime date)
        {
            // Gives the unpadded day number followed by the localized resource for that month, so
            // the 5th of March gives 5, a space and March3's text.
            switch (date.Month)
            {
                case 1:
                    return date.Day.ToString() + " " + resources.Localization.Resx.January3;
                case 2:
                    return date.Day.ToString() + " " + resources.Localization.Resx.February3;
                case 3:
                    return date.Day.ToString() + " " + resources.Localization.Resx.March3;
                case 4:
                    return date.Day.ToString() + " " + resources.Localization.Resx.April3;
                case 5:
                    return date.Day.ToString() + " " + resources.Localization.Resx.May3;
                case 6:
                    return date.Day.ToString() + " " + resources.Localization.Resx.June3;
                case 7:
                    return date.Day.ToString() + " " + resources.Localization.Resx.July3;
                case 8:
                    return date.Day.ToString() + " " + resources.Localization.Resx.August3;
                case 9:
                    return date.Day.ToString() + " " + resources.Localization.Resx.September3;
                case 10:
                    return date.Day.ToString() + " " + resources.Localization.Resx.October3;
                case 11:
                    return date.Day.ToString() + " " + resources.Localization.Resx.November3;
                case 12:
                    return date.Day.ToString() + " " + resources.Localization.Resx.December3;
                default:
                    return date.ToString("yyyy-MM-dd");
            }
        }

        public static DateTime FormatDateTo2359(DateTime date)
        {
            return AppConstants.GetEndDay(date);
        }

        /// <summary>
        /// Retiro apenas a parte do tempo do DateTime
        /// </summary>
        public static DateTime GetHourFromDateTime(DateTime date)
        {
            // Keeps hour, minute and second on the first day of year 1, so times from different
            // days compare by time of day alone; milliseconds are dropped.
            return new DateTime(1, 1, 1, date.Hour, date.Minute, date.Second);
        }
        #endregion

        public static bool DateTimeRangesOverlap(DateTime startA, DateTime endA, DateTime startB, DateTime endB)
        {
            // Strict comparisons make touching intervals non-overlapping: 08:00-12:00 and
            // 12:00-13:00 give false, while 08:00-12:01 and 12:00-13:00 give true.
            return startA < endB && startB < endA;
        }

        public static string TimeSpanToHourFormat(TimeSpan timeSpan)
        {
            return Conversions.TimeSpanToHourFormat(timeSpan);
        }

        public static string GetMinutes(TimeSpan time)
        {
            string minutes = "0";
            // Takes the fractional part of the total hours as minutes: 1h45m is 1.75 hours, 0.75 *
            // 60 = 45, so the result is 45. Whole hours and days are ignored, and zero or negative
            // spans return 0.
            var preVal = time.TotalHours;
            if (preVal > 0)
            {
                minutes = Math.Round(((preVal % 1) * 60)).ToString();
            }

            return minutes;
        }
    }
}
