/*
 * Computes parking charges from tariff tables and their minute steps. The time-based overload
 * splits the stay at midnights and at each table's time and season boundaries. It picks the
 * best-scoring table at the start of each segment and charges the segment as the difference of the
 * minute-based overload, evaluated at cumulative minutes since entry. The minute-based overload
 * walks the ordered steps, and each step covers the minutes from its own FromMinutes up to the
 * next step's. Tables, steps and holidays with DeletedAt set are ignored throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace track.application.Services.Parking
{
    public static class ParkTariffCalculator
    {
        /// <summary>
        /// Each step covers [FromMinutes, next FromMinutes). A step with no positive interval adds
        /// its Amount once when reached; otherwise it adds Amount for each started interval.
        /// Example: steps {from 0, amount 2, no interval} and {from 60, amount 1, interval 30} at
        /// 100 minutes give 2 + 1×2 = 4. Returns 0 for non-positive minutes or when no active steps
        /// remain.
        /// </summary>
        public static decimal CalculateDue(int elapsedMinutes, IReadOnlyList<ParkingTariffStepDto> steps)
        {
            if (elapsedMinutes <= 0 || steps == null || steps.Count == 0)
            {
                return 0;
            }

            // OrderBy is stable, so among steps with equal FromMinutes the earlier ones get an
            // empty range and are skipped below. Only the last of them in input order is charged.
            var orderedSteps = steps
                .Where(s => s != null && !s.DeletedAt.HasValue)
                .OrderBy(s => s.FromMinutes)
                .ToList();

            if (orderedSteps.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            for (int index = 0; index < orderedSteps.Count; index++)
            {
                var step = orderedSteps[index];
                int from = step.FromMinutes;
                // The last step is open-ended, reaching up to int.MaxValue.
                int to = index + 1 < orderedSteps.Count ? orderedSteps[index + 1].FromMinutes : int.MaxValue;

                // A step is reached only when elapsed minutes are strictly greater than its
                // FromMinutes, so a step starting at minute 60 charges nothing at exactly 60
                // minutes.
                if (to <= from || elapsedMinutes <= from)
                {
                    continue;
                }

                int toCharge = Math.Min(elapsedMinutes, to) - from;
                if (toCharge <= 0)
                {
                    continue;
                }

                if (!step.IntervalMinutes.HasValue || step.IntervalMinutes.Value <= 0)
                {
                    total += step.Amount;
                    continue;
                }

                int interval = step.IntervalMinutes.Value;
                // Ceiling division: 40 minutes at interval 30 gives (40 + 29) / 30 = 2 periods, so
                // a started interval is charged in full.
                int periods = (toCharge + interval - 1) / interval;
                total += step.Amount * periods;
            }

            return total;
        }

        /// <summary>
        /// Calcula el cobro completo entre <paramref name="start"/> y <paramref name="end"/>, eligiendo
        /// en cada tramo el tablón aplicable por prioridad.
        /// </summary>
        public static decimal CalculateDue(DateTime start, DateTime end, IReadOnlyList<ParkingTariffTableDto> tables, IReadOnlyList<ParkingTariffStepDto> steps, IReadOnlyList<HolidayDto> holidays)
        {
            if (end < start || tables == null || tables.Count == 0)
            {
                return 0;
            }

            // Stays shorter than one whole minute, including zero length, are charged as one
            // minute of the table picked at the start. The segment loop would produce due(0) −
            // due(0) = 0 for them.
            if (ElapsedMinutes(start, end) == 0)
            {
                return CalculateFirstMinuteDue(start, tables, steps, holidays);
            }

            var activeTables = tables.Where(t => t != null && !t.DeletedAt.HasValue).ToList();
            if (activeTables.Count == 0)
            {
                return 0;
            }

            // Steps are grouped by table id once, so each segment looks up its table's steps
            // directly.
            var stepsByTable = (steps ?? Array.Empty<ParkingTariffStepDto>())
                .Where(s => s != null && !s.DeletedAt.HasValue)
                .GroupBy(s => s.IdParkingTariffTables)
                .ToDictionary(g => g.Key, g => (IReadOnlyList<ParkingTariffStepDto>)g.ToList());
            var holidayList = holidays ?? Array.Empty<HolidayDto>();

            // The cut points are sorted, distinct and include start and end, so consecutive pairs
            // form the segments.
            var cuts = BuildCutPoints(start, end, activeTables);

            decimal total = 0;
            for (int index = 0; index < cuts.Count - 1; index++)
            {
                var segmentStart = cuts[index];
                var segmentEnd = cuts[index + 1];
                if (segmentEnd <= segmentStart)
                {
                    continue;
                }

                // The table is chosen only at the segment start. Cuts fall at every midnight and
                // at each table's time and season boundaries, so weekday, holiday, date and time
                // conditions do not change inside a segment.
                var table = PickTable(segmentStart, activeTables, holidayList);
                // Segments with no applicable table, or whose table has no active steps, add
                // nothing.
                if (table == null || !stepsByTable.TryGetValue(table.IdParkingTariffTables, out var tableSteps))
                {
                    continue;
                }

                // Se cobra el incremento sobre los minutos acumulados desde el inicio, para no
                // volver a cobrar la fracción de entrada en cada tramo.
                int start2 = ElapsedMinutes(start, segmentStart);
                int end2 = ElapsedMinutes(start, segmentEnd);
                // Example: take one flat step of 2 from minute 0 and segments at 0–30 and 30–50
                // minutes under the same table. They charge 2 − 0 = 2 and then 2 − 2 = 0.
                total += CalculateDue(end2, tableSteps) - CalculateDue(start2, tableSteps);
            }

            return total;
        }

        /// <summary>
        /// Counts whole minutes, rounded down: 59 seconds gives 0 and 90 seconds gives 1. A
        /// reversed range gives 0.
        /// </summary>
        public static int ElapsedMinutes(DateTime start, DateTime end)
        {
            if (end < start)
            {
                return 0;
            }

            var minutes = (int)Math.Floor((end - start).TotalMinutes);
            return minutes < 0 ? 0 : minutes;
        }

        private static decimal CalculateFirstMinuteDue(DateTime start, IReadOnlyList<ParkingTariffTableDto> tables, IReadOnlyList<ParkingTariffStepDto> steps, IReadOnlyList<HolidayDto> holidays)
        {
            var activeTables = tables.Where(t => t != null && !t.DeletedAt.HasValue).ToList();
            var table = PickTable(start, activeTables, holidays ?? Array.Empty<HolidayDto>());
            if (table == null)
            {
                return 0;
            }

            var tableSteps = (steps ?? Array.Empty<ParkingTariffStepDto>())
                .Where(s => s != null && !s.DeletedAt.HasValue && s.IdParkingTariffTables == table.IdParkingTariffTables)
                .ToList();
            // Charges exactly the steps that start at or before minute 0, the same as a one-minute
            // stay under this table.
            return CalculateDue(1, tableSteps);
        }

        private static List<DateTime> BuildCutPoints(DateTime start, DateTime end, IReadOnlyList<ParkingTariffTableDto> tables)
        {
            var cuts = new SortedSet<DateTime> { start, end };
            // Visits every calendar day the stay touches. Each day's midnight and each table's
            // daily time boundaries on that day become cuts.
            for (var day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                AddIfInside(cuts, day, start, end);
                foreach (var table in tables)
                {
                    if (table.TimeFromMinutes.HasValue)
                    {
                        AddIfInside(cuts, day.AddMinutes(table.TimeFromMinutes.Value), start, end);
                    }

                    if (table.TimeToMinutes.HasValue)
                    {
                        AddIfInside(cuts, day.AddMinutes(table.TimeToMinutes.Value), start, end);
                    }

                    // Season boundaries are computed in each visited day's year, so they are
                    // repeated for every day of that year, and the SortedSet drops the duplicates.
                    TryAddSeasonBoundary(cuts, table.ValidFromMonth, table.ValidFromDay, day.Year, start, end);
                    if (table.ValidToMonth.HasValue && table.ValidToDay.HasValue)
                    {
                        var seasonEnd = SafeDate(day.Year, table.ValidToMonth.Value, table.ValidToDay.Value);
                        if (seasonEnd.HasValue)
                        {
                            // The season end cut is the midnight after the last valid day,
                            // matching the inclusive end used by MatchesDate.
                            AddIfInside(cuts, seasonEnd.Value.AddDays(1), start, end);
                        }
                    }
                }
            }

            return cuts.ToList();
        }

        private static void TryAddSeasonBoundary(SortedSet<DateTime> cuts, int? month, int? day, int year, DateTime start, DateTime end)
        {
            var boundary = SafeDate(year, month, day);
            if (boundary.HasValue)
            {
                AddIfInside(cuts, boundary.Value, start, end);
            }
        }

        private static DateTime? SafeDate(int year, int? month, int? day)
        {
            if (!month.HasValue || month.Value < 1 || month.Value > 12 || !day.HasValue || day.Value < 1 || day.Value > 31)
            {
                return null;
            }
            // Clamps the day to the month's length, so 31 February becomes the 28th or 29th
            // depending on the year.
            var safeDay = Math.Min(day.Value, DateTime.DaysInMonth(year, month.Value));
            return new DateTime(year, month.Value, safeDay);
        }

        private static void AddIfInside(SortedSet<DateTime> cuts, DateTime value, DateTime start, DateTime end)
        {
            // Only strictly interior points are added, because start and end are already in the
            // set.
            if (value > start && value < end)
            {
                cuts.Add(value);
            }
        }

        /// <summary>
        /// The highest score wins. On ties the first table in list order is kept, because the
        /// comparison is strict. Returns null when every table scores −1.
        /// </summary>
        private static ParkingTariffTableDto PickTable(DateTime at, IReadOnlyList<ParkingTariffTableDto> tables, IReadOnlyList<HolidayDto> holidays)
        {
            bool isHoliday = IsHoliday(at, holidays);
            ParkingTariffTableDto best = null;
            int bestScore = -1;

            foreach (var table in tables)
            {
                int score = Score(table, at, isHoliday);
                if (score > bestScore)
                {
                    bestScore = score;
                    best = table;
                }
            }

            return bestScore >= 0 ? best : null;
        }

        /// <summary>
        /// Returns −1 when the table does not apply at that moment. Otherwise each weight outranks
        /// all lesser ones combined: holiday-only (1000) beats 111, a date range (100) beats 11,
        /// and a time range (10) beats 1. On a holiday, a matching holiday-only table therefore
        /// beats any regular table.
        /// </summary>
        private static int Score(ParkingTariffTableDto table, DateTime at, bool isHoliday)
        {
            if (table.HolidayOnly && !isHoliday)
            {
                return -1;
            }

            // Holiday-only tables skip the weekday check entirely.
            if (!table.HolidayOnly && !MatchesWeekdays(table, at))
            {
                return -1;
            }

            if (!MatchesDate(table, at) || !MatchesTime(table, at))
            {
                return -1;
            }

            int score = 0;
            if (table.HolidayOnly)
            {
                score += 1000;
            }
            if (HasDateRange(table))
            {
                score += 100;
            }
            if (HasTimeRange(table))
            {
                score += 10;
            }
            if (!table.HolidayOnly && HasRestrictedWeekdays(table))
            {
                score += 1;
            }

            return score;
        }

        /// <summary>
        /// Bit n of Weekdays stands for DayOfWeek n, with Sunday as bit 0. A value of 0 means a
        /// regular table never applies. All seven bits set matches every day but does not count as
        /// a restriction in Score.
        /// </summary>
        private static bool MatchesWeekdays(ParkingTariffTableDto table, DateTime at)
        {
            if (table.Weekdays == 0)
            {
                return false;
            }

            if (!HasRestrictedWeekdays(table))
            {
                return true;
            }

            int mask = 1 << (int)at.DayOfWeek;
            return (table.Weekdays & mask) != 0;
        }

        private static bool HasRestrictedWeekdays(ParkingTariffTableDto table)
        {
            return table.Weekdays != 0 && table.Weekdays != 0b1111111;
        }

        private static bool HasDateRange(ParkingTariffTableDto table)
        {
            return table.ValidFromMonth.HasValue || table.ValidToMonth.HasValue;
        }

        private static bool HasTimeRange(ParkingTariffTableDto table)
        {
            return table.TimeFromMinutes.HasValue || table.TimeToMinutes.HasValue;
        }

        private static bool MatchesDate(ParkingTariffTableDto table, DateTime at)
        {
            if (!HasDateRange(table))
            {
                return true;
            }

            // Dates are compared as month × 100 + day, so 15 March is 315. Missing or invalid
            // bounds fall back to 101 and 1231. When from is after to, the range wraps the year
            // end, so 1201 to 228 matches December through February.
            int current = at.Month * 100 + at.Day;
            int from = ToMonthDay(table.ValidFromMonth, table.ValidFromDay, 101);
            int to = ToMonthDay(table.ValidToMonth, table.ValidToDay, 1231);

            if (from <= to)
            {
                return current >= from && current <= to;
            }

            return current >= from || current <= to;
        }

        private static int ToMonthDay(int? month, int? day, int fallback)
        {
            if (!month.HasValue || month.Value < 1 || month.Value > 12 || !day.HasValue || day.Value < 1 || day.Value > 31)
            {
                return fallback;
            }
            return month.Value * 100 + day.Value;
        }

        private static bool MatchesTime(ParkingTariffTableDto table, DateTime at)
        {
            if (!HasTimeRange(table))
            {
                return true;
            }

            // Works in minutes since midnight over the half-open range [from, to). Missing bounds
            // default to 0 and 1440, and equal bounds mean all day. When from is greater than to
            // the range wraps midnight, so 1320 to 360 covers 22:00 to 06:00.
            int current = (int)Math.Floor(at.TimeOfDay.TotalMinutes);
            int from = table.TimeFromMinutes ?? 0;
            int to = table.TimeToMinutes ?? 1440;
            if (from == to)
            {
                return true;
            }
            if (from < to)
            {
                return current >= from && current < to;
            }
            return current >= from || current < to;
        }

        private static bool IsHoliday(DateTime at, IReadOnlyList<HolidayDto> holidays)
        {
            foreach (var holiday in holidays)
            {
                if (holiday == null || holiday.DeletedAt.HasValue)
                {
                    continue;
                }
                if (holiday.Month != at.Month || holiday.Day != at.Day)
                {
                    continue;
                }
                // A Fixed holiday or one with Year 0 recurs every year; otherwise only the stored
                // year matches.
                if (holiday.Fixed || holiday.Year == 0 || holiday.Year == at.Year)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
