/*
 * Calendar utilities for counting business days, detecting weekends, computing week numbers and
 * turning months and weekdays into display text. BusinessDaysUntil is the only real calculation;
 * the other methods are independent lookups. Some lookups return localized Resx resources and
 * others return fixed Portuguese strings. Unknown month numbers or weekday options fall through to
 * an empty string rather than throwing.
 */
using System;
using System.Globalization;
using track.resources.Resources.Localization;

namespace track.application.Helpers
{
    public static class BusinessCalendarHelper
    {
        /// <summary>
        /// Counts the number of business days between two dates inclusively, and the BankHolidays values are also removed.
        /// </summary>
        /// <param name="firstDay">The first day in the time interval.</param>
        /// <param name="lastDay">The last day in the time interval.</param>
        /// <param name="bankHolidays">Bank holidays (intra week free days without date).</param>
        public static int BusinessDaysUntil(DateTime firstDay, DateTime lastDay, DateTime[] bankHolidays)
        {
            // Times are dropped so both ends count as whole days and the range is inclusive.
            firstDay = firstDay.Date;
            lastDay = lastDay.Date;
            if (firstDay > lastDay)
            {
                throw new ArgumentException("Incorrect last day " + lastDay.ToString());
            }

            // Starts from the inclusive day count and later removes two weekend days per full
            // seven-day block. The leftover days, fewer than seven, are examined separately.
            TimeSpan span = lastDay - firstDay;
            int businessDays = span.Days + 1;
            int fullWeekCount = businessDays / 7;

            if (businessDays > fullWeekCount * 7)
            {
                // Days are renumbered Monday 1 through Sunday 7, and the last day is shifted by 7
                // when the leftover wraps past Sunday. For Friday to the following Tuesday: 5
                // days, no full week, first 5, last 2+7=9. Since 9 reaches 7, Saturday and Sunday
                // are both removed, leaving 3.
                int firstDayOfWeek = (int)firstDay.DayOfWeek == 0 ? 7 : (int)firstDay.DayOfWeek;
                int lastDayOfWeek = (int)lastDay.DayOfWeek == 0 ? 7 : (int)lastDay.DayOfWeek;
                if (lastDayOfWeek < firstDayOfWeek)
                {
                    lastDayOfWeek += 7;
                }

                // A leftover that starts Monday to Saturday loses 2 days if it reaches Sunday, or
                // 1 if it ends on Saturday.
                if (firstDayOfWeek <= 6)
                {
                    if (lastDayOfWeek >= 7)
                    {
                        businessDays -= 2;
                    }
                    else if (lastDayOfWeek >= 6)
                    {
                        businessDays -= 1;
                    }
                }
                else if (firstDayOfWeek <= 7 && lastDayOfWeek >= 7)
                {
                    // A leftover that starts on Sunday loses only that Sunday, because it ends
                    // before the next Saturday.
                    businessDays -= 1;
                }
            }

            businessDays -= fullWeekCount + fullWeekCount;

            // Each array entry whose date falls inside the range subtracts one day, so repeated
            // dates each count. bankHolidays must not be null, because foreach over a null array
            // throws.
            foreach (DateTime bankHoliday in bankHolidays)
            {
                DateTime bh = bankHoliday.Date;
                if (firstDay <= bh && bh <= lastDay)
                {
                    --businessDays;
                }
            }

            return businessDays;
        }

        public static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>
        /// Uses the current culture's calendar, with weeks starting Monday and week 1 being the
        /// first week that has at least four days in the new year. The result can vary between
        /// cultures whose calendars differ.
        /// </summary>
        public static int GetWeekCalc(DateTime dt)
        {
            CultureInfo ciCurr = CultureInfo.CurrentCulture;
            return ciCurr.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Maps 1 to 12 to localized month names from Resx; any other value returns an empty
        /// string.
        /// </summary>
        public static string GetMonthText(int month)
        {
            switch (month)
            {
                case 1:
                    return Resx.January;
                case 2:
                    return Resx.February;
                case 3:
                    return Resx.March;
                case 4:
                    return Resx.April;
                case 5:
                    return Resx.May;
                case 6:
                    return Resx.June;
                case 7:
                    return Resx.July;
                case 8:
                    return Resx.August;
                case 9:
                    return Resx.September;
                case 10:
                    return Resx.October;
                case 11:
                    return Resx.November;
                case 12:
                    return Resx.December;
            }

            return string.Empty;
        }

        /// <summary>
        /// Option 1 selects the resources whose names end in 2, and option 0 those ending in 3. Any
        /// other option gives an empty string for every weekday.
        /// </summary>
        public static string GetWeekDayName(DateTime date, int option)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    if (option == 1)
                    {
                        return Resx.Monday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Monday3;
                    }

                    return string.Empty;
                case DayOfWeek.Tuesday:
                    if (option == 1)
                    {
                        return Resx.Tuesday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Tuesday3;
                    }

                    return string.Empty;
                case DayOfWeek.Wednesday:
                    if (option == 1)
                    {
                        return Resx.Wednesday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Wednesday3;
                    }

                    return string.Empty;
                case DayOfWeek.Thursday:
                    if (option == 1)
                    {
                        return Resx.Thursday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Thursday3;
                    }

                    return string.Empty;
                case DayOfWeek.Friday:
                    if (option == 1)
                    {
                        return Resx.Friday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Friday3;
                    }

                    return string.Empty;
                case DayOfWeek.Saturday:
                    if (option == 1)
                    {
                        return Resx.Saturday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Saturday3;
                    }

                    return string.Empty;
                case DayOfWeek.Sunday:
                    if (option == 1)
                    {
                        return Resx.Sunday2;
                    }

                    if (option == 0)
                    {
                        return Resx.Sunday3;
                    }

                    return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns fixed Portuguese three-letter abbreviations whatever the current culture is.
        /// </summary>
        public static string GetWeekDayName(DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return "Seg";
                case DayOfWeek.Tuesday:
                    return "Ter";
                case DayOfWeek.Wednesday:
                    return "Qua";
                case DayOfWeek.Thursday:
                    return "Qui";
                case DayOfWeek.Friday:
                    return "Sex";
                case DayOfWeek.Saturday:
                    return "Sab";
                case DayOfWeek.Sunday:
                    return "Dom";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns lowercase Portuguese month names for 1 to 12, independent of Resx and culture,
        /// and an empty string for anything else.
        /// </summary>
        public static string GetMonthFromInt(int month)
        {
            switch (month)
            {
                case 1:
                    return "janeiro";
                case 2:
                    return "fevereiro";
                case 3:
                    return "março";
                case 4:
                    return "abril";
                case 5:
                    return "maio";
                case 6:
                    return "junho";
                case 7:
                    return "julho";
                case 8:
                    return "agosto";
                case 9:
                    return "setembro";
                case 10:
                    return "outubro";
                case 11:
                    return "novembro";
                case 12:
                    return "dezembro";
                default:
                    return string.Empty;
            }
        }
    }
}
