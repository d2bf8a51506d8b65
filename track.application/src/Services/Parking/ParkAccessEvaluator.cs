/*
 * Decides whether a parking access is allowed at a given moment. HasAccess walks the holder's
 * assignments in order. For each one active today, it looks up the time-zone schedule and picks
 * today's access block: the holiday block if today is a holiday and one is set, otherwise the
 * weekday's block. It then checks that the block is enabled and that the time of day falls in its
 * window, and the first assignment that passes grants access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Services.Parking
{
    public sealed class ParkAccessAssignment
    {
        public Guid IdTimeZones { get; init; }
        public DateTime StartDate { get; init; }
        public DateTime EndDate { get; init; }
    }

    public static class ParkAccessEvaluator
    {
        public static bool HasAccess(
            DateTime now,
            IReadOnlyList<ParkAccessAssignment> assignments,
            IReadOnlyDictionary<Guid, TimeZoneScheduleDto> schedulesByTimeZone,
            IReadOnlyDictionary<Guid, AccessScheduleDto> accessById,
            IReadOnlyList<HolidayDto> holidays)
        {
            // No assignments means no access; missing lookup dictionaries or missing entries skip
            // an assignment rather than failing.
            if (assignments == null || assignments.Count == 0)
                return false;

            // Computed once for the whole loop, since every assignment is checked against the same
            // moment.
            var holiday = IsHoliday(now, holidays);
            foreach (var assignment in assignments)
            {
                if (!IsAssignmentActive(now, assignment))
                    continue;

                if (schedulesByTimeZone == null || !schedulesByTimeZone.TryGetValue(assignment.IdTimeZones, out var schedule) || schedule == null)
                    continue;

                var blockId = ResolveBlockId(now, schedule, holiday);
                if (blockId == null || blockId == Guid.Empty)
                    continue;

                if (accessById == null || !accessById.TryGetValue(blockId.Value, out var access) || access == null)
                    continue;

                if (!access.Enable)
                    continue;

                if (!IsWithinWindow(now, access.Start, access.Stop))
                    continue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fixed holidays match their day and month in any year; other holidays also need the year
        /// to match.
        /// </summary>
        public static bool IsHoliday(DateTime now, IReadOnlyList<HolidayDto> holidays)
        {
            if (holidays == null || holidays.Count == 0)
                return false;

            return holidays.Any(h =>
                h.Day == now.Day &&
                h.Month == now.Month &&
                (h.Fixed || h.Year == now.Year));
        }

        /// <summary>
        /// Dates are compared by day and are inclusive at both ends. A start or end at or before
        /// AppConstants.GetMinimunDate() is treated as unset, leaving that side open.
        /// </summary>
        private static bool IsAssignmentActive(DateTime now, ParkAccessAssignment assignment)
        {
            var minimumDate = AppConstants.GetMinimunDate().Date;
            var today = now.Date;

            var startDate = assignment.StartDate.Date;
            if (startDate > minimumDate && today < startDate)
                return false;

            var endDate = assignment.EndDate.Date;
            if (endDate > minimumDate && today > endDate)
                return false;

            return true;
        }

        private static Guid? ResolveBlockId(DateTime now, TimeZoneScheduleDto schedule, bool holiday)
        {
            // The holiday block is used only when one is set; a schedule without it keeps its
            // ordinary weekday block on holidays.
            if (holiday && schedule.Hol != null && schedule.Hol != Guid.Empty)
                return schedule.Hol;

            switch (now.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return schedule.Sun;
                case DayOfWeek.Monday:
                    return schedule.Mon;
                case DayOfWeek.Tuesday:
                    return schedule.Tue;
                case DayOfWeek.Wednesday:
                    return schedule.Wed;
                case DayOfWeek.Thursday:
                    return schedule.Thu;
                case DayOfWeek.Friday:
                    return schedule.Fri;
                case DayOfWeek.Saturday:
                    return schedule.Sat;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only the time of day of each value is compared, with both ends inclusive. When stop is
        /// earlier than start, the window crosses midnight: 22:00–06:00 accepts 23:30 and 05:00 but
        /// not 12:00. Equal start and stop match only that exact time.
        /// </summary>
        private static bool IsWithinWindow(DateTime now, DateTime start, DateTime stop)
        {
            var current = now.TimeOfDay;
            var from = start.TimeOfDay;
            var to = stop.TimeOfDay;

            if (to < from)
                return current >= from || current <= to;

            return current >= from && current <= to;
        }
    }
}
