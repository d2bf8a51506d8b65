using System;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.Demo
{
    // Date and schedule helpers for the portal demo seeder.
    public sealed partial class PortalDemoSeeder
    {
        /// <summary>
        /// The year 2000 date is only a carrier for a time of day.
        /// </summary>
        private static DateTime Clock(int hour, int minute)
        {
            return new DateTime(2000, 1, 1, hour, minute, 0);
        }

        private static DateTime At(DateTime day, int hour, int minute)
        {
            return new DateTime(day.Year, day.Month, day.Day, hour, minute, 0);
        }

        /// <summary>
        /// Writes the weekday shift for every weekday of the month; weekends and
        /// days that do not exist in the month keep the default schedule.
        /// </summary>
        private static void ApplyWeekdaySchedule(MonthScheduleDto month, int year, int monthNumber, Guid weekdaySchedule)
        {
            int days = DateTime.DaysInMonth(year, monthNumber);
            // All 31 Day properties are set. Days that do not exist in the month, and weekends,
            // get the default schedule.
            for (int day = 1; day <= 31; day++)
            {
                Guid shift = AppIdentifiers.idSchedules;
                if (day <= days)
                {
                    DateTime date = new DateTime(year, monthNumber, day);
                    if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                        shift = weekdaySchedule;
                }

                // A missing property is skipped silently through the null-conditional call.
                typeof(MonthScheduleDto).GetProperty("Day" + day)?.SetValue(month, shift);
            }
        }

        /// <summary>
        /// Both ends are inclusive and the time is dropped; an end before the start yields nothing.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<DateTime> EachDay(DateTime start, DateTime endInclusive)
        {
            DateTime day = start.Date;
            while (day <= endInclusive.Date)
            {
                yield return day;
                day = day.AddDays(1);
            }
        }
    }
}
