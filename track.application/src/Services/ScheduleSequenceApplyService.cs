/*
 * Writes schedule ids from an ordered sequence into the per-day slots of a profile's month
 * schedules over a date range. Apply checks its preconditions, collects the matching days, and
 * checks the sequence is long enough when it is not cyclic. It then walks the days in order,
 * taking the next sequence line for each. Month schedules and profile links are read and written
 * only through the passed ICrudService. Links loaded at the start are kept in a local list that
 * also receives the ones created here, so later days of a new month reuse that month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Services
{
    /// <summary>
    /// Applies a schedule sequence across a date range using weekdays/position rules.
    /// </summary>
    public sealed class ScheduleSequenceApplyService : IScheduleSequenceApplyService
    {
        /// <summary>
        /// Null arguments throw, while invalid input is reported through
        /// ScheduleSequenceApplyResult.Fail in the order checked below, so the first failing rule
        /// decides the error. The success count is one per month schedule created plus one per day
        /// slot whose value changed in an already linked month.
        /// </summary>
        public ScheduleSequenceApplyResult Apply(
            ICrudService crud,
            Func<int, int, int, bool> isHoliday,
            bool ignoreHolidays,
            DateTime startDate,
            DateTime endDate,
            Guid idProfile,
            IReadOnlyList<int> selectedWeekdayIds,
            IReadOnlyList<SsElementWithScheduleDto> sequenceLines,
            int startSequenceNumber,
            bool cyclic)
        {
            if (crud == null)
            {
                throw new ArgumentNullException(nameof(crud));
            }

            if (isHoliday == null)
            {
                throw new ArgumentNullException(nameof(isHoliday));
            }

            if (selectedWeekdayIds == null)
            {
                throw new ArgumentNullException(nameof(selectedWeekdayIds));
            }

            if (sequenceLines == null)
            {
                throw new ArgumentNullException(nameof(sequenceLines));
            }

            var start = startDate.Date;
            var end = AppConstants.GetEndDay(endDate.Date);
            if (start > end)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.InvalidDateRange);
            }

            if (idProfile == Guid.Empty || idProfile == AppIdentifiers.idProfile)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.MonthlyScaleRequired);
            }

            if (sequenceLines.Count == 0)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.SequenceRequired);
            }

            var selectedDays = selectedWeekdayIds.ToList();
            if (selectedDays.Count == 0)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.WeekdaySelectionRequired);
            }

            // Collect all applicable days in the range
            var daysList = new List<DateTime>();
            // A holiday is detected by its day, month and year. With ignoreHolidays it is dropped
            // outright; otherwise it is kept if its weekday is selected or if id 8 is selected.
            for (var date = start; date <= end; date = date.AddDays(1))
            {
                var isHolidayDay = isHoliday(date.Day, date.Month, date.Year);
                if (ignoreHolidays && isHolidayDay)
                {
                    continue;
                }

                if (DayMatchesSelectedWeekdays(date, selectedDays, isHolidayDay))
                {
                    daysList.Add(date);
                }
            }

            if (daysList.Count == 0)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.NoApplicableDays);
            }

            var scheduleSequenceNumber = startSequenceNumber;
            var totalLines = sequenceLines.Count;

            // This counts the lines left from the start number to the end: with 10 lines and start
            // 4 there are 7, so 8 applicable days fail here. Cyclic sequences wrap and skip the
            // check.
            if (!cyclic && (totalLines - scheduleSequenceNumber + 1) < daysList.Count)
            {
                return ScheduleSequenceApplyResult.Fail(ScheduleSequenceApplyError.NonCyclicSequenceTooShort);
            }

            var updatedCount = 0;
            var existingMonthlyLinks = crud.GetByFilter<ProfileMonthScheduleDto>(CrudFilter.Equal("IdProfile", idProfile)).ToList();

            foreach (var day in daysList)
            {
                // Lines are matched by their Number field, not their list position. A number with
                // no matching line falls back to AppIdentifiers.idSchedules.
                var scheduleId = sequenceLines
                                     .FirstOrDefault(x => x.Number == scheduleSequenceNumber)?.IdSchedule ??
                                 AppIdentifiers.idSchedules;

                ++scheduleSequenceNumber;
                if (scheduleSequenceNumber > totalLines)
                {
                    scheduleSequenceNumber = 1;
                }

                var link = existingMonthlyLinks.FirstOrDefault(x => x.Year == day.Year && x.Month == day.Month);
                if (link == null)
                {
                    var monthSchedule = new MonthScheduleDto
                    {
                        Month = day.Month,
                        Year = day.Year
                    };

                    // The slot is a property named Day plus the day of month, e.g. Day31, found by
                    // reflection. If no writable property exists, the month schedule is still
                    // created, just without that day.
                    var propertyName = $"Day{day.Day}";
                    var prop = typeof(MonthScheduleDto).GetProperty(propertyName,
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    if (prop != null && prop.CanWrite)
                    {
                        prop.SetValue(monthSchedule, scheduleId);
                    }

                    crud.Add(monthSchedule);

                    // IdMonthSchedules is read from monthSchedule after crud.Add, so the link
                    // carries whatever id that object holds at that point.
                    var monthlyLink = new ProfileMonthScheduleDto
                    {
                        IdProfile = idProfile,
                        Month = day.Month,
                        Year = day.Year,
                        IdMonthSchedules = monthSchedule.IdMonthSchedules
                    };

                    crud.Add(monthlyLink);
                    // Adding the new link to the local list sends later days of the same month to
                    // the update branch instead of creating another month.
                    existingMonthlyLinks.Add(monthlyLink);
                    ++updatedCount;
                }
                else
                {
                    // A link whose month schedule cannot be loaded skips the day without counting
                    // it.
                    var monthSchedule = crud.Get<MonthScheduleDto>(link.IdMonthSchedules);
                    if (monthSchedule == null)
                    {
                        continue;
                    }

                    var propertyName = $"Day{day.Day}";
                    var prop = typeof(MonthScheduleDto).GetProperty(propertyName,
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    if (prop == null || !prop.CanWrite)
                    {
                        continue;
                    }

                    var oldValue = prop.GetValue(monthSchedule);
                    // A value is written and counted only when it differs, compared with the boxed
                    // value's Equals. Re-applying the same sequence therefore counts nothing for
                    // already linked months.
                    if (oldValue == null || !oldValue.Equals(scheduleId))
                    {
                        prop.SetValue(monthSchedule, scheduleId);
                        crud.Update(monthSchedule);
                        ++updatedCount;
                    }
                }
            }

            return ScheduleSequenceApplyResult.Ok(updatedCount);
        }

        /// <summary>
        /// Weekday ids run from 1 for Sunday to 7 for Saturday, and 8 selects every holiday
        /// regardless of its weekday.
        /// </summary>
        private static bool DayMatchesSelectedWeekdays(DateTime date, List<int> selectedDays, bool isHolidayDay)
        {
            if (isHolidayDay && selectedDays.Contains(8))
            {
                return true;
            }

            return date.DayOfWeek switch
            {
                DayOfWeek.Sunday => selectedDays.Contains(1),
                DayOfWeek.Monday => selectedDays.Contains(2),
                DayOfWeek.Tuesday => selectedDays.Contains(3),
                DayOfWeek.Wednesday => selectedDays.Contains(4),
                DayOfWeek.Thursday => selectedDays.Contains(5),
                DayOfWeek.Friday => selectedDays.Contains(6),
                DayOfWeek.Saturday => selectedDays.Contains(7),
                _ => false
            };
        }
    }
}
