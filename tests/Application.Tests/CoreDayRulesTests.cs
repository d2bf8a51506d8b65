/*
 * Checks five day rules of Core by feeding times on one fixed day and comparing the TimeSpan or
 * count that comes back. Each Core is built over a FakeLogicContext that either keeps its default
 * settings or has them changed through a lambda. The Movement helper stamps every movement on that
 * same day, so each case reads as plain hours and minutes.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Application.Tests
{
    /// <summary>
    /// The day rules of the time engine that take plain values, through a Core over a context
    /// holding only the settings.
    /// </summary>
    public class CoreDayRulesTests
    {
        /// <summary>
        /// Every time in these tests is an offset from this midnight, so changing it moves all
        /// cases together without changing their arithmetic.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>
        /// Date and DateWithoutSeconds get the same value because the helper only takes whole
        /// minutes, so a rule reading either field sees the same time.
        /// </summary>
        private static MovementDto Movement(Guid type, int hour, int minute) =>
            new MovementDto { MovimentType = type, Date = Day.AddHours(hour).AddMinutes(minute), DateWithoutSeconds = Day.AddHours(hour).AddMinutes(minute) };

        [Fact]
        public void Night_hours_are_the_work_inside_the_night_periods()
        {
            var core = new Core(FakeLogicContext.Create());
            var movements = new List<MovementDto>
            {
                Movement(AppIdentifiers.idMovimentsTypeEntryWork, 20, 0),
                Movement(AppIdentifiers.idMovimentsTypeExitWork, 23, 30)
            };
            // The four values are read as two periods, each a start then an end: 22:00 to 07:00
            // the next day, then midnight to 07:00 on the same day.
            var night = new[] { Day.AddHours(22), Day.AddDays(1).AddHours(7), Day, Day.AddHours(7) };

            // 20:00-23:30 overlaps 22:00-07:00 by 1h30 and misses 00:00-07:00 of the same day.
            Assert.Equal(new TimeSpan(1, 30, 0), core.CalculateNightHours(movements, night));
        }

        [Fact]
        public void Late_time_after_the_break_leaves_the_break_out()
        {
            // With BreakCountToLateTime off, the 1h lunch comes out of the lateness, and the
            // expected 4h30 depends on that setting.
            var core = new Core(FakeLogicContext.Create(p => p.BreakCountToLateTime = false));
            var lunch = new BreakDto { EntryHourDate = Day.AddHours(12), ExitHourDate = Day.AddHours(13) };

            // From 08:00 to a first entry at 13:30 is 5h30, less the 1h break.
            Assert.Equal(new TimeSpan(4, 30, 0), core.GetLateTime(Day.AddHours(13).AddMinutes(30), Day.AddHours(8), new List<AbsenceWithReasonDto>(), lunch));
        }

        [Fact]
        public void Break_hours_add_each_exit_to_the_next_entry()
        {
            var core = new Core(FakeLogicContext.Create());
            // CalculateBreakHours returns nothing and writes into this resume, which is why the
            // assertion reads BreakHoursTimeSpan from it. The 08:00 entry and 17:00 exit frame the
            // day and add no break time.
            var resume = new WorkResumeDto();
            core.CalculateBreakHours(resume, new List<MovementDto>
            {
                Movement(AppIdentifiers.idMovimentsTypeEntryWork, 8, 0),
                Movement(AppIdentifiers.idMovimentsTypeExitForBreak, 12, 30),
                Movement(AppIdentifiers.idMovimentsTypeEntryAfterBreak, 13, 15),
                Movement(AppIdentifiers.idMovimentsTypeExitForBreak, 15, 0),
                Movement(AppIdentifiers.idMovimentsTypeEntryAfterBreak, 15, 10),
                Movement(AppIdentifiers.idMovimentsTypeExitWork, 17, 0)
            });

            // 12:30-13:15 and 15:00-15:10.
            Assert.Equal(new TimeSpan(0, 55, 0), resume.BreakHoursTimeSpan);
        }

        [Fact]
        public void Consecutive_work_days_are_counted_back_to_the_first_day_off()
        {
            var core = new Core(FakeLogicContext.Create());
            // The day three before has no schedule, so counting back from Day stops there: Day,
            // Day minus one and Day minus two give 3, and the earliest date passed never comes
            // into play.
            var baseline = new Dictionary<DateTime, ScheduleDto>
            {
                [Day.AddDays(-4)] = new ScheduleDto { EmployeeHasSchedule = true },
                [Day.AddDays(-3)] = new ScheduleDto { EmployeeHasSchedule = false },
                [Day.AddDays(-2)] = new ScheduleDto { EmployeeHasSchedule = true },
                [Day.AddDays(-1)] = new ScheduleDto { EmployeeHasSchedule = true },
                [Day] = new ScheduleDto { EmployeeHasSchedule = true }
            };

            Assert.Equal(3, core.CountConsecutiveWorkDays(baseline, Day, true, Day.AddDays(-4)));
        }

        [Fact]
        public void An_absence_after_the_schedule_end_takes_no_time_of_it()
        {
            var core = new Core(FakeLogicContext.Create());

            // 18:30-19:30 lies wholly after a 09:00-18:00 schedule.
            Assert.Equal(TimeSpan.Zero, core.GetAbsenceDurationWithSchedule(Day.AddHours(9), Day.AddHours(18),
                Day.AddHours(18).AddMinutes(30), Day.AddHours(19).AddMinutes(30), false));
        }
    }
}
