/*
 * Turns a survey's recurrence settings into a list of date-only windows between its start and end
 * dates, and decides which windows are still worth materializing and what status a new assignment
 * starts in. CalculateAllPeriods validates the dates and dispatches on RecurrenceType to one
 * builder per recurrence. Each builder walks forward from the survey start, clamps due days to
 * month lengths, trims window ends to the survey end and keeps windows that overlap the survey.
 * GetMaterializablePeriods filters that list by a reference day, and
 * ResolveInitialAssignmentStatus classifies a single window against that day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Services
{
    public static class PerformanceSurveyPeriodCalculator
    {
        /// <summary>
        /// Codes matched against RecurrenceType; any value not listed in the switch, including the
        /// once code, falls through to the single-window builder.
        /// </summary>
        private const int RecurrenceOnce = 0;
        private const int RecurrenceWeekly = 1;
        private const int RecurrenceMonthly = 2;
        private const int RecurrenceAnnual = 3;
        private const int RecurrenceQuarterly = 4;
        private const int RecurrenceSemiannual = 5;

        /// <summary>
        /// All calendar windows for the survey; each is intersected with [StartDate, EndDate].
        /// Does not include assignment rows that already exist.
        /// </summary>
        public static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateAllPeriods(PerformanceSurveyDto survey)
        {
            // Missing start or end dates, or an end before the start, yield no windows rather than
            // an error.
            if (survey == null || !survey.StartDate.HasValue || !survey.EndDate.HasValue)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            // Times of day are dropped here so every builder compares pure dates.
            DateTime surveyStart = survey.StartDate.Value.Date;
            DateTime surveyEnd = survey.EndDate.Value.Date;
            if (surveyEnd < surveyStart)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            return survey.RecurrenceType switch
            {
                RecurrenceWeekly => CalculateWeeklyPeriods(survey, surveyStart, surveyEnd),
                RecurrenceMonthly => CalculateMonthlyPeriods(survey, surveyStart, surveyEnd),
                RecurrenceQuarterly => CalculateQuarterlyPeriods(survey, surveyStart, surveyEnd),
                RecurrenceSemiannual => CalculateSemiannualPeriods(survey, surveyStart, surveyEnd),
                RecurrenceAnnual => CalculateAnnualPeriods(survey, surveyStart, surveyEnd),
                _ => CalculateOncePeriod(survey, surveyStart, surveyEnd),
            };
        }

        /// <summary>
        /// Periods eligible for background materialization on a given calendar day: period end
        /// must not be before the reference day.
        /// </summary>
        public static IReadOnlyList<PerformanceSurveyPeriodWindow> GetMaterializablePeriods(PerformanceSurveyDto survey, DateTime asOfDate)
        {
            DateTime reference = asOfDate.Date;
            List<PerformanceSurveyPeriodWindow> materializable = new List<PerformanceSurveyPeriodWindow>();

            foreach (PerformanceSurveyPeriodWindow candidate in CalculateAllPeriods(survey))
            {
                // A window ending on the reference day itself still counts; only windows that
                // ended strictly earlier are dropped.
                if (candidate.PeriodEnd.Date >= reference)
                {
                    materializable.Add(candidate);
                }
            }

            return materializable;
        }

        public static int ResolveInitialAssignmentStatus(DateTime periodStart, DateTime periodEnd, DateTime asOfDate)
        {
            DateTime reference = asOfDate.Date;
            // Both bounds are inclusive: a reference day equal to the start or end day yields the
            // current code, a day before the start gives the future code and a day after the end
            // the past code.
            return reference.CompareTo(periodStart.Date) switch
            {
                < 0 => 4, //future
                _ => reference.CompareTo(periodEnd.Date) switch
                {
                    > 0 => 5, //past
                    _ => 0 //current
                },
            };
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateOncePeriod(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            DateTime periodStart = surveyStart;
            // The single window runs from the survey start to the due date, falling back to the
            // survey end, and that end is clamped into the survey range, so a due date before the
            // start gives a one-day window.
            DateTime candidateEnd = survey.DueDate.HasValue
                ? survey.DueDate.Value.Date
                : surveyEnd;

            if (candidateEnd < periodStart)
            {
                candidateEnd = periodStart;
            }

            if (candidateEnd > surveyEnd)
            {
                candidateEnd = surveyEnd;
            }

            return new List<PerformanceSurveyPeriodWindow>
            {
                new PerformanceSurveyPeriodWindow
                {
                    PeriodStart = periodStart,
                    PeriodEnd = candidateEnd
                }
            };
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateMonthlyPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            // Without a positive due day there is no schedule, so no windows are built.
            if (!survey.DueDayOfMonth.HasValue || survey.DueDayOfMonth.Value < 1)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            int dueDay = survey.DueDayOfMonth.Value;
            List<PerformanceSurveyPeriodWindow> periods = new List<PerformanceSurveyPeriodWindow>();
            // Iteration starts on the first of the survey's start month, so the first window's
            // start can fall before the survey start.
            DateTime cursorMonthStart = new DateTime(surveyStart.Year, surveyStart.Month, 1);

            while (cursorMonthStart <= surveyEnd)
            {
                int daysInMonth = DateTime.DaysInMonth(cursorMonthStart.Year, cursorMonthStart.Month);
                // Due days past the month's end are clamped, e.g. due day 31 in February 2024 ends
                // the window on the 29th.
                int safeDueDay = Math.Min(dueDay, daysInMonth);
                DateTime periodStart = new DateTime(cursorMonthStart.Year, cursorMonthStart.Month, 1);
                DateTime periodEnd = new DateTime(cursorMonthStart.Year, cursorMonthStart.Month, safeDueDay);

                if (periodEnd > surveyEnd)
                {
                    periodEnd = surveyEnd;
                }

                // Windows that end before the survey starts are skipped: a survey from 20 March
                // with due day 10 drops the 1–10 March window and begins with April.
                if (periodStart <= surveyEnd && periodEnd >= surveyStart)
                {
                    periods.Add(new PerformanceSurveyPeriodWindow
                    {
                        PeriodStart = periodStart,
                        PeriodEnd = periodEnd
                    });
                }

                cursorMonthStart = cursorMonthStart.AddMonths(1);
            }

            return periods;
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateQuarterlyPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            return CalculateMultiMonthPeriods(survey, surveyStart, surveyEnd, 3);
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateSemiannualPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            return CalculateMultiMonthPeriods(survey, surveyStart, surveyEnd, 6);
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateMultiMonthPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd, int monthsPerPeriod)
        {
            // Blocks shorter than two months are rejected here; the callers pass 3 or 6.
            if (!survey.DueDayOfMonth.HasValue || survey.DueDayOfMonth.Value < 1 || monthsPerPeriod < 2)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            int dueDay = survey.DueDayOfMonth.Value;
            List<PerformanceSurveyPeriodWindow> periods = new List<PerformanceSurveyPeriodWindow>();
            // Blocks are aligned to the survey's start month, not to calendar quarters or halves:
            // a survey starting in February with three-month blocks yields February–April,
            // May–July and so on.
            DateTime cursorMonthStart = new DateTime(surveyStart.Year, surveyStart.Month, 1);

            while (cursorMonthStart <= surveyEnd)
            {
                DateTime periodStart = new DateTime(cursorMonthStart.Year, cursorMonthStart.Month, 1);
                // The due day applies to the last month of the block, e.g. a three-month block
                // starting 1 November ends on the due day in January.
                DateTime endMonthStart = cursorMonthStart.AddMonths(monthsPerPeriod - 1);
                int daysInEndMonth = DateTime.DaysInMonth(endMonthStart.Year, endMonthStart.Month);
                int safeDueDay = Math.Min(dueDay, daysInEndMonth);
                DateTime periodEnd = new DateTime(endMonthStart.Year, endMonthStart.Month, safeDueDay);

                if (periodEnd > surveyEnd)
                {
                    periodEnd = surveyEnd;
                }

                if (periodStart <= surveyEnd && periodEnd >= surveyStart)
                {
                    periods.Add(new PerformanceSurveyPeriodWindow
                    {
                        PeriodStart = periodStart,
                        PeriodEnd = periodEnd
                    });
                }

                cursorMonthStart = cursorMonthStart.AddMonths(monthsPerPeriod);
            }

            return periods;
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateWeeklyPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            // The stored value is cast straight to DayOfWeek, where 0 is Sunday.
            if (!survey.DueDayOfWeek.HasValue)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            DayOfWeek dueDayOfWeek = (DayOfWeek)survey.DueDayOfWeek.Value;
            List<PerformanceSurveyPeriodWindow> periods = new List<PerformanceSurveyPeriodWindow>();
            // Each week ends on the due weekday and starts six days earlier; the first due date is
            // the first such weekday on or after the survey start, and the first window is clipped
            // so it starts no earlier than the survey start.
            DateTime dueDate = NextDayOfWeekOnOrAfter(surveyStart, dueDayOfWeek);

            while (dueDate <= surveyEnd)
            {
                DateTime periodStart = dueDate.AddDays(-6);
                if (periodStart < surveyStart)
                {
                    periodStart = surveyStart;
                }

                if (periodStart <= surveyEnd && dueDate >= surveyStart)
                {
                    periods.Add(new PerformanceSurveyPeriodWindow
                    {
                        PeriodStart = periodStart,
                        PeriodEnd = dueDate
                    });
                }

                // Stepping by seven days keeps every later window a full seven days; the loop
                // stops once a due date would pass the survey end, so days after the last due date
                // get no window.
                dueDate = dueDate.AddDays(7);
            }

            return periods;
        }

        private static IReadOnlyList<PerformanceSurveyPeriodWindow> CalculateAnnualPeriods(PerformanceSurveyDto survey, DateTime surveyStart, DateTime surveyEnd)
        {
            // Annual schedules need both a due month in 1–12 and a positive due day.
            if (!survey.DueMonth.HasValue || !survey.DueDay.HasValue || survey.DueMonth.Value < 1 || survey.DueMonth.Value > 12 || survey.DueDay.Value < 1)
            {
                return Array.Empty<PerformanceSurveyPeriodWindow>();
            }

            int dueMonth = survey.DueMonth.Value;
            List<PerformanceSurveyPeriodWindow> periods = new List<PerformanceSurveyPeriodWindow>();

            for (int year = surveyStart.Year; year <= surveyEnd.Year; year++)
            {
                int daysInMonth = DateTime.DaysInMonth(year, dueMonth);
                int safeDueDay = Math.Min(survey.DueDay.Value, daysInMonth);
                // Each year's window spans from the first of the due month to the clamped due day,
                // e.g. due 29 February gives 1–28 February in a non-leap year.
                DateTime periodStart = new DateTime(year, dueMonth, 1);
                DateTime periodEnd = new DateTime(year, dueMonth, safeDueDay);

                if (periodEnd > surveyEnd)
                {
                    periodEnd = surveyEnd;
                }

                if (periodStart <= surveyEnd && periodEnd >= surveyStart)
                {
                    periods.Add(new PerformanceSurveyPeriodWindow
                    {
                        PeriodStart = periodStart,
                        PeriodEnd = periodEnd
                    });
                }
            }

            return periods;
        }

        private static DateTime NextDayOfWeekOnOrAfter(DateTime date, DayOfWeek targetDay)
        {
            DateTime baseDate = date.Date;
            // Adding 7 before the modulo keeps the distance in 0–6, e.g. from Friday (5) to Monday
            // (1) gives (1 - 5 + 7) % 7 = 3 days, and the same weekday gives 0.
            int distance = ((int)targetDay - (int)baseDate.DayOfWeek + 7) % 7;
            return baseDate.AddDays(distance);
        }
    }
}
