/*
 * Turns daily work-resume records into on-site presence counts and compares them with the minimum
 * days of each active work regime. The result is one localized line per month or week, joined with
 * " | ". CountDistinctOnSitePresenceDays is the shared counting rule: it counts records whose date
 * falls in an inclusive range and that are not telework days, once per calendar date. The two
 * summary builders differ in the periods they walk: BuildMonthlyOnSitePresenceSummary clips to the
 * given month, while BuildWorkRegimePresenceSummary walks whole calendar months or
 * Monday-to-Sunday weeks. FormatMonthlyLine and FormatWeeklyLine decide compliance and fill the
 * resource templates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Helpers
{
    /// <summary>Cálculos de presença dos regimes de trabalho (dias em que o colaborador está fisicamente na organização).</summary>
    public static class EmployeeWorkRegimePresenceHelper
    {
        /// <summary>
        /// Dia de presença: registo sem jornada de teletrabalho (IsTeleworkDay = false).
        /// </summary>
        public static bool IsOnSitePresenceDay(WorkResumeDto workResume)
        {
            // A null record is never a presence day.
            return workResume != null && !workResume.IsTeleworkDay;
        }

        /// <summary>
        /// Only the date part of the bounds and of each record is compared, so the range includes
        /// both end days. Several records on the same date count once: two on-site records on day 3
        /// and a telework record on day 4 give 1. A null sequence gives 0.
        /// </summary>
        public static int CountDistinctOnSitePresenceDays(
            IEnumerable<WorkResumeAggregateDto> employeeResumeDays,
            DateTime rangeStart,
            DateTime rangeEnd)
        {
            if (employeeResumeDays == null)
            {
                return 0;
            }

            var start = rangeStart.Date;
            var end = rangeEnd.Date;
            return employeeResumeDays
                .Where(x => x.WorkResume.Date.Date >= start && x.WorkResume.Date.Date <= end)
                .Where(x => IsOnSitePresenceDay(x.WorkResume))
                .Select(x => x.WorkResume.Date.Date)
                .Distinct()
                .Count();
        }

        public static string BuildMonthlyOnSitePresenceSummary(
            IEnumerable<WorkResumeAggregateDto> employeeResumeDays,
            IReadOnlyList<EmployeeWorkRegimeDto> employeeRegimes,
            DateTime monthStart,
            DateTime monthEnd)
        {
            // No regimes gives an empty string rather than an empty line.
            if (employeeRegimes == null || employeeRegimes.Count == 0)
            {
                return string.Empty;
            }

            var rangeStart = monthStart.Date;
            var rangeEnd = monthEnd.Date;
            var lines = new List<string>();

            // Inactive regimes produce no line. An open-ended regime runs to the end of the month,
            // and the regime window is clipped to the month; a regime that does not overlap the
            // month is skipped.
            foreach (var regime in employeeRegimes.Where(r => r.IsActive))
            {
                var regimeStart = regime.StartDate.Date;
                var regimeEnd = regime.EndDate.HasValue ? regime.EndDate.Value.Date : rangeEnd;
                var effectiveStart = regimeStart < rangeStart ? rangeStart : regimeStart;
                var effectiveEnd = regimeEnd > rangeEnd ? rangeEnd : regimeEnd;
                if (effectiveEnd < effectiveStart)
                {
                    continue;
                }

                // PeriodType 1 is monthly, and any other value takes the weekly branch. The
                // monthly count covers the whole month range, not only the clipped regime window.
                if (regime.PeriodType == 1)
                {
                    var presenceDays = CountDistinctOnSitePresenceDays(employeeResumeDays, rangeStart, rangeEnd);
                    lines.Add(FormatMonthlyLine(rangeStart, presenceDays, regime.NumberDays));
                }
                else
                {
                    var weekCursor = effectiveStart;
                    while (weekCursor <= effectiveEnd)
                    {
                        var weekStart = weekCursor;
                        // Steps back to the Monday of the cursor's week, so weeks run from Monday
                        // to Sunday.
                        while (weekStart.DayOfWeek != DayOfWeek.Monday)
                        {
                            weekStart = weekStart.AddDays(-1);
                        }

                        var weekEnd = weekStart.AddDays(6);
                        if (weekEnd < rangeStart || weekStart > rangeEnd)
                        {
                            weekCursor = weekEnd.AddDays(1);
                            continue;
                        }

                        // Weeks that start before or end after the month are counted only on their
                        // days inside the month. If the month starts on a Wednesday, the first
                        // line counts Wednesday to Sunday.
                        var intersectionStart = weekStart < rangeStart ? rangeStart : weekStart;
                        var intersectionEnd = weekEnd > rangeEnd ? rangeEnd : weekEnd;
                        var presenceDays = CountDistinctOnSitePresenceDays(employeeResumeDays, intersectionStart, intersectionEnd);
                        // The week number uses the first-four-day-week rule with Monday as the
                        // first day, while the year shown is the calendar year of weekStart.
                        var weekNumber = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(weekStart, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                        lines.Add(FormatWeeklyLine(weekNumber, weekStart.Year, presenceDays, regime.NumberDays));

                        // The day after weekEnd is always the next Monday, so each week is emitted
                        // once and the loop ends once it passes effectiveEnd.
                        weekCursor = weekEnd.AddDays(1);
                    }
                }
            }

            return string.Join(" | ", lines);
        }

        /// <summary>
        /// Resumo por período fiscal em todas as semanas ou meses que intersetam o intervalo da pesquisa.
        /// O nº de dias de presença é contado em todo o período fiscal (semana/mês), não só nas datas da pesquisa.
        /// O cumprimento usa sempre o total do período vs nº de dias mínimos.
        /// </summary>
        public static string BuildWorkRegimePresenceSummary(
            IEnumerable<WorkResumeAggregateDto> employeeResumeDays,
            IReadOnlyList<EmployeeWorkRegimeDto> employeeRegimes,
            DateTime searchStartDate,
            DateTime searchEndDate,
            DateTime calcStartDate,
            DateTime calcEndDate)
        {
            // calcStartDate and calcEndDate bound which periods each regime walks; the search
            // dates only decide which of those periods produce a line. Counts use only the records
            // passed in, so callers must supply records for the whole weeks or months for each
            // total to cover its full period.
            if (employeeRegimes == null || employeeRegimes.Count == 0)
            {
                return string.Empty;
            }

            var lines = new List<string>();

            foreach (var regime in employeeRegimes.Where(r => r.IsActive))
            {
                var regimeStart = regime.StartDate.Date;
                // calcStartDate and calcEndDate are compared as given, including any time of day,
                // while regime dates are reduced to their date part.
                var regimeEnd = regime.EndDate.HasValue ? regime.EndDate.Value.Date : calcEndDate;
                var effectiveStart = regimeStart < calcStartDate ? calcStartDate : regimeStart;
                var effectiveEnd = regimeEnd > calcEndDate ? calcEndDate : regimeEnd;
                if (effectiveEnd < effectiveStart)
                {
                    continue;
                }

                if (regime.PeriodType == 1)
                {
                    // Starts at the first day of the month of effectiveStart, so a regime starting
                    // mid-month still has its whole month counted.
                    var calendarMonth = new DateTime(effectiveStart.Year, effectiveStart.Month, 1);
                    while (calendarMonth <= effectiveEnd)
                    {
                        var monthStart = calendarMonth;
                        // Takes the first of the next month minus one day, giving the last day of
                        // the month, for example 28 or 29 for February.
                        var monthEnd = calendarMonth.AddMonths(1).AddDays(-1);
                        // Any month that touches the search range produces a line; a search from
                        // the 30th to the 2nd of the next month gives lines for both months.
                        if (monthEnd < searchStartDate.Date || monthStart.Date > searchEndDate.Date)
                        {
                            calendarMonth = calendarMonth.AddMonths(1);
                            continue;
                        }

                        var presenceDays = CountDistinctOnSitePresenceDays(employeeResumeDays, monthStart, monthEnd);
                        lines.Add(FormatMonthlyLine(monthStart, presenceDays, regime.NumberDays));
                        calendarMonth = calendarMonth.AddMonths(1);
                    }
                }
                else
                {
                    var weekCursor = effectiveStart;
                    while (weekCursor <= effectiveEnd)
                    {
                        var weekStart = weekCursor;
                        while (weekStart.DayOfWeek != DayOfWeek.Monday)
                        {
                            weekStart = weekStart.AddDays(-1);
                        }

                        var weekEnd = weekStart.AddDays(6);
                        if (weekEnd < searchStartDate.Date || weekStart > searchEndDate.Date)
                        {
                            weekCursor = weekEnd.AddDays(1);
                            continue;
                        }

                        // Counts over the full Monday-to-Sunday week, even where it extends past
                        // the search or calculation range.
                        var presenceDays = CountDistinctOnSitePresenceDays(employeeResumeDays, weekStart, weekEnd);
                        var weekNumber = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(weekStart, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                        lines.Add(FormatWeeklyLine(weekNumber, weekStart.Year, presenceDays, regime.NumberDays));

                        weekCursor = weekEnd.AddDays(1);
                    }
                }
            }

            return string.Join(" | ", lines);
        }

        /// <summary>
        /// A period complies when presenceDays is at least requiredDays, so a requirement of 0
        /// always complies. The template arguments are the month name with year, the status, the
        /// presence days and the required days, in that order.
        /// </summary>
        private static string FormatMonthlyLine(DateTime monthStart, int presenceDays, int requiredDays)
        {
            var statusLabel = presenceDays >= requiredDays
                ? Resx.OnSitePresenceComplied
                : Resx.OnSitePresenceNotComplied;
            return string.Format(
                CultureInfo.CurrentCulture,
                Resx.OnSitePresenceMonthlyLine,
                monthStart.ToString("MMMM yyyy", CultureInfo.CurrentCulture),
                statusLabel,
                presenceDays,
                requiredDays);
        }

        /// <summary>
        /// Uses the same compliance rule. The template arguments are the week number, year, status,
        /// presence days and required days, in that order.
        /// </summary>
        private static string FormatWeeklyLine(int weekNumber, int year, int presenceDays, int requiredDays)
        {
            var statusLabel = presenceDays >= requiredDays
                ? Resx.OnSitePresenceComplied
                : Resx.OnSitePresenceNotComplied;
            return string.Format(
                CultureInfo.CurrentCulture,
                Resx.OnSitePresenceWeeklyLine,
                weekNumber,
                year,
                statusLabel,
                presenceDays,
                requiredDays);
        }
    }
}
