/*
 * Computes vacation day counts and balances and formats monthly vacation day lists. Records are
 * bucketed by a calendar date taken from the process date, or from the start date when the process
 * date is unset. Each bucket weighs the largest full-day record or, for partial days, the sum of
 * per-type maxima capped at one. The marked, approved and not-approved sums, the same-day conflict
 * check and the balance all share that weighting, while absences count 1 or 0.5 by duration. Day
 * counting and string building consult the employee schedule through the supplied logic context.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Constants;
using System.Linq;

namespace track.application.Helpers
{
    public static class VacationHelper
    {

        /// <summary>
        /// Older days count only when OlderApproved is set; otherwise the result is 0 whatever
        /// Older holds.
        /// </summary>
        public static double GetApprovedOlderVacationDays(VacationResumeDto resume)
        {
            return resume.OlderApproved ? resume.Older : 0;
        }

        /// <summary>
        /// Absences longer than 300 minutes weigh a full day and others half: 5h00 gives 0.5, 5h01
        /// gives 1.0. The TimeSpan constructor normalises minutes above 59.
        /// </summary>
        public static double GetAbsenceVacationDayWeight(AbsenceWithReasonDto absence)
        {
            var duration = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
            return duration.TotalMinutes > 300 ? 1.0 : 0.5;
        }

        /// <summary>
        /// Soma dias de férias registados (independentemente de estarem aprovados).
        /// Férias de dia inteiro contam como no máximo um dia por data de calendário,
        /// mesmo com mais do que um registo no mesmo dia.
        /// </summary>
        public static double SumMarkedVacationDays(IReadOnlyList<VacationDto> vacations)
        {
            // Null input yields 0 through the shared grouping method, and approval flags are
            // ignored.
            return SumVacationDaysByCalendarDate(vacations);
        }

        /// <summary>
        /// Soma dias de férias totalmente aprovados (aprovados e aprovados por superior).
        /// Dias parciais de férias não contam para o total aprovado habitual.
        /// </summary>
        public static double SumApprovedVacationDays(IReadOnlyList<VacationDto> vacations)
        {
            // Filters before grouping, so on a date where only some records are fully approved,
            // only those records are weighed.
            return SumVacationDaysByCalendarDate(
                vacations.Where(IsFullyApprovedVacation));
        }

        /// <summary>
        /// Data do calendário usada em férias e ausências (DATE em select_vacations).
        /// </summary>
        public static DateTime GetVacationCalendarDate(VacationDto vacation)
        {
            // Uses StartDate when the process date is unset, meaning either default or the
            // application minimum date; the time part is dropped in both branches.
            var calendarDate = vacation.DateOfProccess != default(DateTime) && vacation.DateOfProccess.Date != AppConstants.GetMinimunDate().Date
                ? vacation.DateOfProccess.Date
                : vacation.StartDate.Date;

            return calendarDate;
        }

        public static bool IsSameVacationCalendarDate(VacationDto vacation, DateTime date)
        {
            return GetVacationCalendarDate(vacation) == date.Date;
        }

        public static bool IsFullyApprovedVacation(VacationDto vacation)
        {
            return vacation.Approved && vacation.ApprovedBySuperior;
        }

        /// <summary>
        /// Saldo inicial para cálculos futuros: férias marcadas (incluindo pendentes)
        /// menos férias totalmente aprovadas.
        /// </summary>
        public static double SumNotApprovedVacationDays(IReadOnlyList<VacationDto> vacations)
        {
            // Works per calendar date, not per record: a date with one approved and one pending
            // full-day record gives 1 − 1 = 0, not 1.
            return SumMarkedVacationDays(vacations) - SumApprovedVacationDays(vacations);
        }

        public static double SumVacationDaysByCalendarDate(IEnumerable<VacationDto> vacations)
        {
            if (vacations == null)
            {
                return 0;
            }

            // Each distinct calendar date contributes one weight, so duplicate records for the
            // same date do not add up.
            return vacations
                .GroupBy(GetVacationCalendarDate)
                .Sum(GetCalendarDayVacationWeight);
        }

        public static bool ConflictsWithExistingVacationOnSameDay(
            VacationDto existing,
            DateTime day,
            Guid newVacationType,
            float newNumberDays)
        {
            if (!IsSameVacationCalendarDate(existing, day))
            {
                return false;
            }

            // A full-day entry on either side blocks the date outright, e.g. an existing 1-day
            // record against a new 0.5.
            if (existing.NumberDays >= 1 || newNumberDays >= 1)
            {
                return true;
            }

            // Two partial entries clash only when their type keys match: an existing 0.5 of type A
            // beside a new 0.5 of type B is allowed, while two of type A are not.
            return GetVacationTypeKey(existing) == NormalizeVacationTypeKey(newVacationType, newNumberDays);
        }

        private static double GetCalendarDayVacationWeight(IEnumerable<VacationDto> dayVacations)
        {
            var items = dayVacations.ToList();

            // Any full-day record makes the date weigh the largest NumberDays present, so two
            // 1-day records count 1 and partial records on that day are ignored.
            if (items.Exists(vacation => vacation.NumberDays >= 1))
            {
                return items.Max(vacation => vacation.NumberDays);
            }

            // Partial records keep only the largest value per type, then the types add: A 0.5, A
            // 0.5, B 0.5 gives 0.5 + 0.5 = 1.0.
            var partialDayTotal = items
                .GroupBy(GetVacationTypeKey)
                .Select(group => group.Max(vacation => vacation.NumberDays))
                .Sum();

            // Caps partial days at one day: types A, B and C at 0.5 each sum to 1.5 but return 1.
            return Math.Min(1, partialDayTotal);
        }

        private static Guid GetVacationTypeKey(VacationDto vacation)
        {
            var vacationType = vacation.IdVacationsType.HasValue && vacation.IdVacationsType.Value != Guid.Empty
                ? vacation.IdVacationsType.Value
                : vacation.TypeVacation;

            return NormalizeVacationTypeKey(vacationType, vacation.NumberDays);
        }

        private static Guid NormalizeVacationTypeKey(Guid vacationType, float numberDays)
        {
            // All full-day entries share one key whatever their type, so they compare equal in the
            // conflict check.
            return numberDays >= 1 ? AppIdentifiers.idVacationsDay : vacationType;
        }

        /// <summary>
        /// Férias do ano corrente que descontam dias (reason.discount_from_vacations = 1).
        /// </summary>
        public static double SumApprovedAbsencesDiscountingCurrentYear(IReadOnlyList<AbsenceWithReasonDto> absences)
        {
            // Counts only reasons flagged 1 that carry both approvals, each weighing 1 or 0.5 by
            // absence duration.
            return absences
                .Where(absence => absence.Reason.DiscountFromVacations == 1
                    && absence.Absence.Approved
                    && absence.Absence.ApprovedBySuperior)
                .Sum(absence => GetAbsenceVacationDayWeight(absence));
        }

        /// <summary>
        /// Saldo de férias = novo direito − férias do ano corrente já aprovadas − férias complementares aprovadas.
        /// </summary>
        public static double CalculateVacationBalance(
            double totalVacationDays,
            IReadOnlyList<VacationDto> yearVacations,
            IReadOnlyList<AbsenceWithReasonDto> absences)
        {
            // Yearly vacations and absences are only subtracted once fully approved.
            return totalVacationDays
                - SumApprovedAbsencesDiscountingCurrentYear(absences)
                - SumApprovedVacationDays(yearVacations);
        }

        public static double CalculateNumbDaysVacations(ILogicContext logic, string idEmployees, DateTime start, DateTime stop, string idVacType)
        {
            double numdays = 0;
            // Walks each day from start to stop inclusive in whole-day steps that keep start's
            // time of day. When VacationsWithoutSchedule is set, every day counts 1 and no
            // schedule or holiday lookup happens.
            while (start <= stop)
            {
                if (!logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                {
                    // Guid.Parse throws FormatException if idEmployees is not a Guid, and the
                    // string is parsed again on each iteration.
                    var schedule = logic.Core.ResolveScheduleForLeaveMarking(
                        Guid.Parse(idEmployees),
                        start);

                    if (!schedule.EmployeeHasSchedule)
                    {
                        start = start.AddDays(1);
                        continue;
                    }

                    // Half-day holidays
                    (bool hasHoliday, bool halfDay) = logic.Core.VerifyHolidaysWithHalfDay(start, Guid.Parse(idEmployees));
                    // A holiday adds 0.5 when it is a half-day holiday and nothing otherwise, so
                    // five scheduled days with one full holiday count 4.
                    if (hasHoliday)
                    {
                        if (halfDay) numdays += 0.5;
                        start = start.AddDays(1);
                        continue;
                    }
                }

                // If everything passes, add a day
                numdays += 1;
                start = start.AddDays(1);

            }

            // A total of exactly 1 becomes 0.5 unless idVacType equals idVacationsDay in its
            // default lowercase hyphenated Guid text; a 3-day span keeps 3 whatever the type.
            if (numdays == 1 && idVacType != AppIdentifiers.idVacationsDay.ToString())
            {
                numdays = 0.5;
            }


            if (numdays < 0) return 0;

            return numdays;

        }

        public static string BuildVacationsString(ILogicContext logic, Guid idEmployees, int month, int year, List<int> vacationsDays, bool showPeriodTotal, bool groupConsecutivePeriods)
        {
            // vacationsDays must hold ascending day numbers of the given month, because run
            // detection relies on that order. Empty input yields an empty string.
            if (vacationsDays.Count <= 0)
                return "";

            string vacs = string.Empty;
            int firstDay = 0;
            int lastDay = vacationsDays[0];
            bool isPeriod = false;
            // total counts the vacation days after the first in the current run; the first day is
            // added when the run closes.
            int total = 0;
            for (int i = 1; i < vacationsDays.Count; i++)
            {
                if (lastDay + 1 == vacationsDays[i]) //vai consecutivo
                {
                    total++;
                    if (!isPeriod)
                    {
                        isPeriod = true;
                        firstDay = lastDay;
                    }
                    lastDay = vacationsDays[i];
                }
                else //vai nao consecutivo
                {
                    if (isPeriod)
                    {
                        // With grouping on, a gap shorter than 5 days is bridged when no day in
                        // the gap has an employee schedule, so rest days and
                        // holidays join the two runs.
                        if (groupConsecutivePeriods && vacationsDays[i] - lastDay < 5)
                        {
                            // Bridging is tried only while a run is open, so a single day followed
                            // by a gap is never joined. The gap days are checked but not counted.
                            bool isRestDay = true;
                            for (int j = lastDay + 1; j < vacationsDays[i]; j++)
                            {
                                var schedule = logic.Core.GetScheduleFromDate(idEmployees, new DateTime(year, month, j));
                                // A null schedule does not break the bridge; only a schedule that
                                // explicitly reports an employee schedule does.
                                if (schedule != null && schedule.EmployeeHasSchedule)
                                {
                                    isRestDay = false;
                                    break;
                                }
                            }

                            if (isRestDay)
                            {
                                // Only the day after the gap is added to total, so [3,4,5,9] with
                                // days 6–8 unscheduled ends as "3-9 [4]".
                                total++;
                                lastDay = vacationsDays[i]; //previne que varios feriados/fds seguidos sejam contabilizados mais de 1x
                                continue;
                            }
                        }

                        // Closing a run adds its first day to total: [3,4,5,9] without a bridge
                        // writes "3-5 [3]; " and later "9 [1]".
                        total++;
                        vacs += (showPeriodTotal) ?
                            $"{firstDay}-{lastDay} [{total}]; " :
                            $"{firstDay}-{lastDay}; ";

                        isPeriod = false;
                    }
                    else
                    {
                        vacs += (showPeriodTotal) ?
                            lastDay.ToString() + " [1];" :
                            lastDay.ToString() + ";";
                    }

                    total = 0;
                    lastDay = vacationsDays[i];
                }

            }

            // The final run or lone day is flushed here without a trailing separator; a one-item
            // list gives just that day, or "day [1]" when totals are shown.
            if (isPeriod)
            {
                total++;
                vacs += (showPeriodTotal) ?
                    $"{firstDay}-{lastDay} [{total}]" :
                    $"{firstDay}-{lastDay}";
            }
            else
            {
                vacs += (showPeriodTotal) ?
                    lastDay.ToString() + " [1]" :
                    lastDay.ToString();
            }

            return vacs;

        }



    }
}
