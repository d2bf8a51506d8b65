/*
 * Reads and writes a month's per-day schedule ids and lays a month out as a calendar grid. A
 * MonthScheduleDto keeps one property per day, Day1 to Day31, which GetScheduleIdForDay and
 * SetScheduleIdForDay reach by name through reflection. AppIdentifiers.idSchedules serves as the
 * value for a day with no plan. BuildCalendarCells fills a grid from those values. TrySaveMonth
 * finds the profile's record for the year and month, loads or creates the month schedule,
 * overwrites all 31 days, then adds or updates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.Scheduling
{
    public static class MonthlyScalePersistence
    {
        /// <summary>
        /// Property names are matched ignoring case; a day outside 1 to 31, a missing property or a
        /// value that is not a Guid all yield AppIdentifiers.idSchedules.
        /// </summary>
        public static Guid GetScheduleIdForDay(MonthScheduleDto monthSchedule, int day)
        {
            if (day < 1 || day > 31) return AppIdentifiers.idSchedules;
            var prop = typeof(MonthScheduleDto).GetProperty($"Day{day}", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            var value = prop?.GetValue(monthSchedule);
            if (value is Guid g) return g;
            return AppIdentifiers.idSchedules;
        }

        /// <summary>
        /// True if at least one calendar day in the month has an assigned daily plan (not <see cref="AppIdentifiers.idSchedules"/>).
        /// </summary>
        public static bool HasAnyAssignedDailyPlan(MonthScheduleDto? monthSchedule, int year, int month)
        {
            if (monthSchedule == null || year < 1 || month < 1 || month > 12) return false;
            var daysInMonth = DateTime.DaysInMonth(year, month);
            for (int d = 1; d <= daysInMonth; d++)
            {
                var id = GetScheduleIdForDay(monthSchedule, d);
                // Guid.Empty and AppIdentifiers.idSchedules both count as unassigned, and only
                // days that exist in the month are checked, so Day30 is ignored for February.
                if (id != Guid.Empty && id != AppIdentifiers.idSchedules)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Out-of-range days and missing properties are ignored without error.
        /// </summary>
        public static void SetScheduleIdForDay(MonthScheduleDto monthSchedule, int day, Guid idSchedule)
        {
            if (day < 1 || day > 31) return;
            var prop = typeof(MonthScheduleDto).GetProperty($"Day{day}", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            prop?.SetValue(monthSchedule, idSchedule);
        }

        /// <summary>
        /// Always returns six rows of seven cells with Monday in the first column, and
        /// DateTime.DaysInMonth throws for a month outside 1 to 12. Without existing, every day
        /// gets AppIdentifiers.idSchedules.
        /// </summary>
        public static List<List<MonthlyScaleDayCellModel>> BuildCalendarCells(int year, int month, MonthScheduleDto? existing = null)
        {
            int daysInMonth = DateTime.DaysInMonth(year, month);
            var firstDay = new DateTime(year, month, 1);

            int firstDayOfWeekIndex = firstDay.DayOfWeek switch
            {
                DayOfWeek.Monday => 0,
                DayOfWeek.Tuesday => 1,
                DayOfWeek.Wednesday => 2,
                DayOfWeek.Thursday => 3,
                DayOfWeek.Friday => 4,
                DayOfWeek.Saturday => 5,
                DayOfWeek.Sunday => 6,
                _ => 0
            };

            var rows = new List<List<MonthlyScaleDayCellModel>>();
            int currentDay = 1;
            bool started = false;

            for (int r = 0; r < 6; r++)
            {
                var row = new List<MonthlyScaleDayCellModel>();
                for (int c = 0; c < 7; c++)
                {
                    // Numbering starts only in the first row, at the weekday of the 1st, then runs
                    // across later rows until the month ends; all other cells are inactive
                    // padding. For a month starting on a Wednesday, row 0 has two empty cells
                    // followed by days 1 to 5.
                    if (r == 0 && !started && c == firstDayOfWeekIndex)
                        started = true;

                    if (started && currentDay <= daysInMonth)
                    {
                        var day = currentDay;
                        row.Add(new MonthlyScaleDayCellModel
                        {
                            Day = day,
                            IsActive = true,
                            ScheduleId = existing == null ? AppIdentifiers.idSchedules : GetScheduleIdForDay(existing, day)
                        });
                        currentDay++;
                    }
                    else
                    {
                        row.Add(new MonthlyScaleDayCellModel { Day = null, IsActive = false, ScheduleId = AppIdentifiers.idSchedules });
                    }
                }
                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Returns false with a message for a null or empty map; otherwise the map's values replace
        /// all of the month's days.
        /// </summary>
        public static bool TrySaveMonth(ILogicContext logic, Guid profileId, int year, int month, IReadOnlyDictionary<int, Guid> dayToScheduleId, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (dayToScheduleId == null || dayToScheduleId.Count == 0)
            {
                errorMessage = "No days to save.";
                return false;
            }

            // Find existing profile month schedule record for this year/month
            var filters = new List<CrudFilter>
            {
                CrudFilter.Equal("IdProfile", profileId),
                CrudFilter.Equal("Month", month),
                CrudFilter.Equal("Year", year)
            };

            var records = logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(filters);
            // Only the first record matching the profile, month and year is used.
            var existingRecord = records?.FirstOrDefault();
            int daysInMonth = DateTime.DaysInMonth(year, month);

            MonthScheduleDto? monthSchedule = existingRecord != null
                ? logic.CrudService.Get<MonthScheduleDto>(existingRecord.IdMonthSchedules)
                : null;

            bool isNew = monthSchedule == null;

            if (monthSchedule == null)
            {
                monthSchedule = new MonthScheduleDto();
                for (int d = 1; d <= 31; d++)
                    SetScheduleIdForDay(monthSchedule, d, AppIdentifiers.idSchedules);
            }

            // Apply days
            for (int day = 1; day <= 31; day++)
            {
                // Days missing from the map and days past the month's end are reset to
                // AppIdentifiers.idSchedules, so a saved month holds only the given days; keys
                // outside 1 to 31 are ignored.
                Guid schedId = (day <= daysInMonth && dayToScheduleId.TryGetValue(day, out var sid)) ? sid : AppIdentifiers.idSchedules;
                SetScheduleIdForDay(monthSchedule, day, schedId);
            }

            if (isNew)
            {
                var newMonthSchedule = logic.CrudService.Add<MonthScheduleDto>(monthSchedule);
                if (!newMonthSchedule)
                {
                    errorMessage = "Failed to add month schedule.";
                    return false;
                }

                // The link record takes IdMonthSchedules from the DTO that was passed to Add.
                var profileMonthSchedule = new ProfileMonthScheduleDto
                {
                    Year = year,
                    Month = month,
                    IdProfile = profileId,
                    IdMonthSchedules = monthSchedule.IdMonthSchedules
                };

                if (!logic.CrudService.Add<ProfileMonthScheduleDto>(profileMonthSchedule))
                {
                    errorMessage = "Failed to link profile to month schedule.";
                    return false;
                }
            }
            else
            {
                var updated = logic.CrudService.Update<MonthScheduleDto>(monthSchedule);
                if (!updated)
                {
                    errorMessage = "Failed to update month schedule.";
                    return false;
                }
            }

            return true;
        }
    }
}
