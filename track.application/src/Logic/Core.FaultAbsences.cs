/*
 * Works out the automatic fault absences that cover an employee's missing work time on a day, and
 * also holds helpers for expected break time and for rounding extra hours. addFaultToAbsences
 * picks the windows to fill: the whole day, late arrival, over-long breaks, early departure or
 * leaving for a break. For each window it calls CheckIfCanAddAbsence, which clamps the window to
 * the schedule day, refuses any overlap with an existing absence, subtracts breaks when asked,
 * then stores the absence. Each stored absence is appended to the caller's listAbsencesOfDay, and
 * tsTotalAbsences is raised through a ref, so later calls for the same day see the new absences as
 * overlaps. Missing time that is still left over is spread over free gaps by
 * AddAbsenceInFreeSlots, TryAddAbsenceInGap and GetWorkedIntervals. RemoveFaultToAbsences deletes
 * system faults, and SetWorkResumeSystemAbsencesDeleted sets a flag on the work resume that makes
 * CheckIfCanAddAbsence stop creating them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Constants;
using track.application.Interfaces;
using track.domain.Entities;
using track.application.Models;
using System.Linq.Expressions;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Fills the two break totals on the work resume from the schedule. Exempt schedules use
        /// their single exempt break time for both totals. Otherwise every break with
        /// ProccessTimeAndMovs off adds its TsDuration to the expected total, and only the breaks
        /// marked CountToRemoveLunchHour also add it to the removable total. Example: a 60-minute
        /// lunch that counts for removal and a 15-minute pause that doesn't give 75 minutes
        /// expected and 60 to remove.
        /// </summary>
        public void GetExpectedBreakTimeFromSchedule(ScheduleDto schedule, WorkResumeDto workResume)
        {
            // Both totals are reset first because the loop below adds onto them, so stale values
            // from an earlier call would otherwise carry over.
            workResume.ExpectedBreakHoursTimeSpan = TimeSpan.Zero;
            workResume.BreakHoursToRemoveTimeSpan = TimeSpan.Zero;

            if (schedule.Isento)
            {
                workResume.ExpectedBreakHoursTimeSpan = schedule.TsIsentoBreakTime;
                workResume.BreakHoursToRemoveTimeSpan = schedule.TsIsentoBreakTime;
            }
            else
            {
                // A null or empty break list leaves both totals at zero.
                if (schedule.BreaksList != null && schedule.BreaksList.Count > 0)
                {
                    foreach (BreakDto currentBreak in schedule.BreaksList)
                    {
                        if (!currentBreak.ProccessTimeAndMovs)
                        {
                            workResume.ExpectedBreakHoursTimeSpan += currentBreak.TsDuration;
                            if (currentBreak.CountToRemoveLunchHour)
                            {
                                workResume.BreakHoursToRemoveTimeSpan += currentBreak.TsDuration;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the employee's system-generated fault absences that have no comment and touch
        /// the period. An absence matches when it lies inside [startDate, endDate], when it
        /// contains startDate, or when it contains endDate. For exempt schedules it also matches
        /// when it lies within the calendar day of date. All bounds are inclusive, so an absence
        /// that ends exactly at startDate is also deleted.
        /// </summary>
        public void RemoveFaultToAbsences(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // The empty Comments check keeps fault absences that someone has annotated.
            // IsSystemFault is called with true on the reason id to keep only the fault reasons.
            List<Dtos.Aggregates.AbsenceWithReasonDto> absencesWithFaults = _logic.AbsenceRepository
                .GetAbsencesWithReasonListDto(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, startDate, endDate, null, 0, 0, false)
                .Where(x => Helpers.DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, true) && String.IsNullOrEmpty(x.Absence.Comments)
                                                       && ((x.Absence.StartDate >= startDate && x.Absence.EndDate <= endDate)
                                                       || (startDate >= x.Absence.StartDate && startDate <= x.Absence.EndDate)
                                                       || (endDate >= x.Absence.StartDate && endDate <= x.Absence.EndDate)
                                                       || (isento && x.Absence.StartDate >= date.Date && x.Absence.EndDate <= AppConstants.GetEndDay(date)))).ToList();
            if (absencesWithFaults.Count > 0)
            {
                foreach (Dtos.Aggregates.AbsenceWithReasonDto currentAbsenceWithFault in absencesWithFaults)
                {
                    // Each absence is deleted one at a time by its id through the CRUD service.
                    // Nothing is removed from any in-memory absence list held by callers.
                    _logic.CrudService.Delete<AbsenceDto>(currentAbsenceWithFault.Absence.IdAbsences);
                }
            }
        }

        /// <summary>
        /// Marks a work resume as having its system generated absences deleted.
        /// </summary>
        /// <param name="idEmployee">The employee id.</param>
        /// <param name="date">The date of the work resume to update.</param>
        /// <returns>Nothing.</returns>
        public void SetWorkResumeSystemAbsencesDeleted(Guid idEmployee, DateTime date)
        {
            // The flag is only written when the no-regeneration parameter is on, which matches the
            // same parameter check at the top of CheckIfCanAddAbsence.
            if (!_logic.Parameters.ParametersDto.DoNotRegenerateSystemAbsencesAfterManualDeletion)
            {
                return;
            }

            // Takes the earliest work resume of this employee whose Date falls between the start
            // and the end of the given day.
            var workResume = _logic.CrudService
                .GetByFilters<WorkResumeDto>(new CrudFilter[]
                {
                    CrudFilter.In("IdEmployee", new List<Guid> { idEmployee }),
                    CrudFilter.Between("Date", date.Date, AppConstants.GetEndDay(date.Date))
                }, new CrudOrderBy[] { CrudOrderBy.Ascending("Date") })
                .FirstOrDefault();

            // When the day has no work resume, nothing is recorded.
            if (workResume != null)
            {
                // Once this flag is saved, CheckIfCanAddAbsence returns zero for this resume, so
                // no new system absences are created for that day.
                workResume.SystemAbsencesDeleted = true;
                _logic.CrudService.Update(workResume);
            }
        }

        /// <summary>
        /// Adds absences to cover missing time inside a window. When movements are provided it also skips
        /// worked intervals; otherwise it only cuts against existing absences.
        /// </summary>
        /// <param name="idEmployees">The employee id.</param>
        /// <param name="windowStart">The beginning of the window to search for free slots.</param>
        /// <param name="windowEnd">The end of the window to search for free slots.</param>
        /// <param name="maxDuration">The total amount of missing time to distribute across the free slots.</param>
        /// <param name="idReason">The reason to use for the successive absences.</param>
        /// <param name="schedule">The employee's schedule.</param>
        /// <param name="listAbsencesOfDay">The absences of the day — updated in place as absences are added.</param>
        /// <param name="tsTotalAbsences">The employee's total absences TimeSpan — updated in place.</param>
        /// <param name="movements">Movements of the day. Null (or empty) → cut against absences only.</param>
        /// <param name="workResume">The employee's work resume.</param>
        public TimeSpan AddAbsenceInFreeSlots(
            Guid idEmployees, DateTime windowStart, DateTime windowEnd, TimeSpan maxDuration,
            Guid idReason, ScheduleDto schedule, List<Dtos.Aggregates.AbsenceWithReasonDto> listAbsencesOfDay,
            ref TimeSpan tsTotalAbsences, WorkResumeDto workResume, List<MovementDto> movements = null)
        {
            // remaining is the budget still to place, and TryAddAbsenceInGap lowers it through a
            // ref. totalAdded is what this call reports back.
            TimeSpan remaining = maxDuration;
            TimeSpan totalAdded = TimeSpan.Zero;

            // Clamp window to the schedule day.
            if (windowStart < schedule.StartOfDay)
                windowStart = schedule.StartOfDay;
            // After clamping, a window that lies wholly outside the schedule day ends up empty and
            // is rejected just below.
            if (windowEnd > schedule.EndOfDay)
                windowEnd = schedule.EndOfDay;

            // Budgets under one minute are treated as nothing to place.
            if (remaining.TotalMinutes < 1 || windowEnd <= windowStart)
                return totalAdded;

            // Build blocker list: existing absences + (optionally) worked intervals from movements.
            List<(DateTime start, DateTime end)> blockers = listAbsencesOfDay
                .Where(absence =>
                    absence.Absence.StartDate < windowEnd && absence.Absence.EndDate > windowStart)
                .Select(absence => (absence.Absence.StartDate, absence.Absence.EndDate))
                .ToList();

            // Worked intervals join the existing absences as blockers when they overlap the
            // window. With null or empty movements GetWorkedIntervals returns an empty list, so
            // only absences cut the window.
            foreach (var workedInterval in GetWorkedIntervals(movements, _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
            {
                if (workedInterval.start < windowEnd && workedInterval.end > windowStart)
                    blockers.Add(workedInterval);
            }

            // The gap walk below needs blockers in start order. They may still overlap or nest.
            blockers = blockers.OrderBy(blocker => blocker.start).ToList();

            // Iterate gaps between blockers.
            DateTime gapStart = windowStart;
            // The blockers were copied before the walk starts, so absences added inside earlier
            // gaps are not blockers here. The gaps are disjoint, so they cannot collide. Example:
            // window 9:00–13:00, budget 90 min, absence 9:30–10:00, work 10:00–12:00. The gap
            // 9:00–9:30 adds 30 min, 10:00–10:00 is empty, and the trailing gap 12:00–13:00 adds
            // the other 60.
            foreach (var blocker in blockers)
            {
                // A blocker that starts before the window gives gapEnd = windowStart, so
                // TryAddAbsenceInGap gets an empty gap and adds nothing.
                DateTime gapEnd = blocker.start < windowStart ? windowStart : blocker.start;

                // The absence is placed from the start of the gap onward, so the missing time
                // fills the earliest free time first.
                TimeSpan addedInGap = TryAddAbsenceInGap(idEmployees, gapStart, gapEnd, ref remaining,
                    idReason, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                totalAdded = totalAdded.Add(addedInGap);

                // Stops as soon as less than a minute of the budget is left, so the trailing gap
                // is skipped.
                if (remaining.TotalMinutes < 1)
                    return totalAdded;

                // gapStart only moves forward, so a nested blocker can't pull it back. Example:
                // after blocker 9:00–12:00, blocker 10:00–11:00 gives gapEnd 10:00, which is
                // before gapStart 12:00, so its gap is empty and gapStart stays at 12:00.
                if (blocker.end > gapStart)
                    gapStart = blocker.end;
            }

            // Trailing gap (after last blocker, up to windowEnd).
            totalAdded = totalAdded.Add(TryAddAbsenceInGap(idEmployees, gapStart, windowEnd, ref remaining,
                idReason, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));

            // The result can be below maxDuration when the free gaps are too small or when
            // CheckIfCanAddAbsence refuses a slice because it overlaps an absence.
            return totalAdded;
        }

        /// <summary>
        /// Builds the list of worked intervals from a day's movements (entry-to-exit pairs). Returns an empty list
        /// when movements are null/empty.
        /// </summary>
        /// <param name="movements">The movements of the day.</param>
        /// <param name="ignoreSeconds">Whether to ignore seconds when correcting movement dates.</param>
        private static List<(DateTime start, DateTime end)> GetWorkedIntervals(List<MovementDto> movements, bool ignoreSeconds)
        {
            // Pairs each entry movement with the next exit movement into a (start, end) interval,
            // in list order.
            var intervals = new List<(DateTime start, DateTime end)>();

            if (movements == null || movements.Count == 0)
                return intervals;

            // Holds the latest entry that has no exit yet. It is null while the employee is
            // outside.
            DateTime? entryFlow = null;

            foreach (MovementDto movement in movements)
            {
                // Movements flagged IgnoreMove neither open nor close an interval.
                if (movement.IgnoreMove)
                    continue;

                // Times are corrected with the same seconds rule used elsewhere in this class, so
                // the intervals line up with the other calculations.
                DateTime correctDate = Helpers.DomainLogicHelper.GetCorrectMovementDate(ignoreSeconds, movement);

                // A second entry before any exit replaces the first one. Example: entries at 8:00
                // and 8:05, then an exit at 12:00, give the single interval 8:05–12:00.
                if (Helpers.DomainLogicHelper.IsEntryMovement(movement.MovimentType, false))
                {
                    entryFlow = correctDate;
                }
                else if (Helpers.DomainLogicHelper.IsExitMovement(movement.MovimentType, false) && entryFlow.HasValue)
                {
                    // Exits at or before their entry are dropped. An entry with no later exit
                    // never produces an interval.
                    if (correctDate > entryFlow.Value)
                        intervals.Add((entryFlow.Value, correctDate));

                    // The pairing is cleared after each exit, so a second exit in a row is
                    // ignored.
                    entryFlow = null;
                }
            }

            // Example: entry 8:00, exit 12:00, entry 13:00, exit 17:00 gives 8:00–12:00 and
            // 13:00–17:00.
            return intervals;
        }

        /// <summary>
        /// Adds an absence inside a single gap, capped by the remaining time and delegating the decisions to
        /// CheckIfCanAddAbsence. Returns the time that was added and lowers remaining by it.
        /// </summary>
        private TimeSpan TryAddAbsenceInGap(
            Guid idEmployees, DateTime gapStart, DateTime gapEnd, ref TimeSpan remaining,
            Guid idReason, ScheduleDto schedule, List<Dtos.Aggregates.AbsenceWithReasonDto> listAbsencesOfDay,
            ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            // Budgets under a minute and gaps that are empty or reversed add nothing and leave
            // remaining unchanged.
            if (remaining.TotalMinutes < 1 || gapEnd <= gapStart)
                return TimeSpan.Zero;

            // The slice starts at gapStart and is cut to the remaining budget. Example: a 2-hour
            // gap with 45 minutes remaining gives gapStart to gapStart+45m. A 20-minute gap is
            // used whole.
            DateTime gapSliceEnd = (gapEnd - gapStart > remaining) ? gapStart.Add(remaining) : gapEnd;

            // Both break flags are false and ts is null, so CheckIfCanAddAbsence counts the full
            // slice and subtracts no breaks.
            TimeSpan added = CheckIfCanAddAbsence(
                idEmployees, gapStart, gapSliceEnd, idReason,
                false, false, schedule, listAbsencesOfDay,
                ref tsTotalAbsences, workResume);

            // remaining is lowered by what CheckIfCanAddAbsence returned, not by the slice length.
            // A slice that was refused because of an overlap therefore leaves the budget for later
            // gaps.
            remaining = remaining.Add(-added);
            return added;
        }

        /// <summary>
        /// Tries to store one fault absence for [startAbsenceDate, endAbsenceDate] and returns the
        /// time it counted. The range is clamped to the schedule day, and the call is refused when
        /// the range overlaps any absence already in listAbsencesOfDay. ts, when given, caps the
        /// duration. The break flags subtract the scheduled breaks for late arrivals or early
        /// exits. A stored absence is appended to listAbsencesOfDay, and the returned time is added
        /// to tsTotalAbsences.
        /// </summary>
        public TimeSpan CheckIfCanAddAbsence(Guid idEmployees, DateTime startAbsenceDate, DateTime endAbsenceDate, Guid idReason, bool checkBreakForLate, bool checkBreakForEarlyExit, ScheduleDto schedule, List<Dtos.Aggregates.AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume, Nullable<TimeSpan> ts = null)
        {
            TimeSpan timeSlot = new();
            // This check goes with SetWorkResumeSystemAbsencesDeleted: once a day's system
            // absences were deleted by hand and the parameter is on, that day gets no new ones.
            if (_logic.Parameters.ParametersDto.DoNotRegenerateSystemAbsencesAfterManualDeletion && workResume.SystemAbsencesDeleted)
            {
                return TimeSpan.Zero;
            }

            // The range is clamped to StartOfDay..EndOfDay, so callers may pass bounds that reach
            // past the schedule day.
            if (endAbsenceDate > schedule.EndOfDay)
                endAbsenceDate = schedule.EndOfDay;
            if (startAbsenceDate < schedule.StartOfDay)
                startAbsenceDate = schedule.StartOfDay;

            // A range that is empty after clamping counts nothing.
            if (endAbsenceDate <= startAbsenceDate)
            {
                return TimeSpan.Zero;
            }

            // An existing absence matches when it starts inside the range, ends inside it, or
            // encloses it. Any match refuses the whole range, with no partial fill. An absence
            // that ends exactly at startAbsenceDate does not match, so absences that only touch
            // end to end can be stored.
            List<Dtos.Aggregates.AbsenceWithReasonDto> listAbsencesForFaults = listAbsencesOfDay.Where(
                                                    x => (x.Absence.StartDate >= startAbsenceDate && x.Absence.StartDate < endAbsenceDate)
                                                         || (x.Absence.EndDate > startAbsenceDate && x.Absence.EndDate <= endAbsenceDate)
                                                         || (x.Absence.StartDate < startAbsenceDate && x.Absence.EndDate > endAbsenceDate))
                                                         .ToList();
            if (listAbsencesForFaults.Count == 0)
            {
                // Without ts the whole span counts. With ts the smaller of ts and the span counts.
                // Example: span 8:00–17:00 with ts 8h counts 8h, and ts 10h counts 9h.
                if (ts == null)
                    timeSlot = endAbsenceDate - startAbsenceDate;
                else
                {
                    timeSlot = ts.Value;
                    TimeSpan timeDiff = endAbsenceDate - startAbsenceDate;
                    if (timeSlot > timeDiff)
                        timeSlot = timeDiff;
                }

                // This deduction for late arrivals runs only when BreakCountToLateTime is off.
                // Only endAbsenceDate is compared with each break. If the end is past the break
                // exit, the whole break (at most TsDuration) is subtracted. If the end falls
                // inside the break, the part from the break entry to the end is subtracted.
                // Example: late span 8:00–14:00 with break 12:00–13:00 counts 5h.
                if (checkBreakForLate && _logic.Parameters.ParametersDto.BreakCountToLateTime == false)
                {
                    foreach (BreakDto currentBreak in schedule.BreaksList)
                    {
                        if (!currentBreak.ProccessTimeAndMovs)
                        {
                            if (endAbsenceDate > currentBreak.EntryHourDate && endAbsenceDate > currentBreak.ExitHourDate)
                            {
                                TimeSpan currentTime = currentBreak.ExitHourDate - currentBreak.EntryHourDate;
                                if (currentTime > currentBreak.TsDuration)
                                    currentTime = currentBreak.TsDuration;

                                timeSlot = timeSlot - currentTime;
                            }
                            else if (endAbsenceDate > currentBreak.EntryHourDate && endAbsenceDate < currentBreak.ExitHourDate)
                            {
                                TimeSpan currentTime = endAbsenceDate - currentBreak.EntryHourDate;
                                if (currentTime > currentBreak.TsDuration)
                                    currentTime = currentBreak.TsDuration;
                                timeSlot = timeSlot - currentTime;
                            }
                        }
                    }
                }
                // For early exits, every break that ends after the absence start subtracts its
                // full TsDuration and pushes the stored start later by the same amount. Example:
                // span 11:00–17:00 with a 60-minute break ending at 13:00 counts 5h, stored from
                // 12:00. The else branch subtracts only the time up to the break entry when that
                // time is shorter than the break.
                if (checkBreakForEarlyExit)
                {
                    foreach (BreakDto currentBreak in schedule.BreaksList)
                    {
                        if (!currentBreak.ProccessTimeAndMovs)
                        {
                            if (startAbsenceDate < currentBreak.ExitHourDate)
                            {
                                timeSlot = timeSlot.Subtract(currentBreak.TsDuration);
                                startAbsenceDate = startAbsenceDate.Add(currentBreak.TsDuration);
                            }
                            else if (startAbsenceDate < currentBreak.EntryHourDate)
                            {
                                TimeSpan currentTime = currentBreak.EntryHourDate - startAbsenceDate;
                                if (currentTime > currentBreak.TsDuration)
                                {
                                    timeSlot = timeSlot.Subtract(currentBreak.TsDuration);
                                    startAbsenceDate = startAbsenceDate.Add(currentBreak.TsDuration);
                                }
                                else
                                {
                                    timeSlot = timeSlot.Subtract(currentTime);
                                    startAbsenceDate = currentBreak.EntryHourDate;
                                }
                            }
                        }
                    }
                }
                // Slots under one minute are not stored, yet they are still returned below.
                if (timeSlot.TotalMinutes >= 1)
                {
                    // Approval: with AutomaticApproveSystemFaults on, the absence is always
                    // abonada. With it off, abonada is the opposite of NeedApprovedBySuperior.
                    bool abonada = true;
                    if (!_logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
                    {
                        abonada = !_logic.Parameters.ParametersDto.NeedApprovedBySuperior;
                    }
                    // The absence is stored on the schedule's calendar day, with the possibly
                    // shifted start, the clamped end and the counted timeSlot as its duration.
                    AbsenceDto absenceLate = AddAbsence(idEmployees, idReason, schedule.Date.Date, startAbsenceDate, endAbsenceDate, timeSlot, "", _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults, true, "", abonada, "");
                    // Appending the new absence with its reason from the cached reasons table
                    // makes later calls for the same day see it as an overlap.
                    if (absenceLate != null)
                    {
                        listAbsencesOfDay.Add(new Dtos.Aggregates.AbsenceWithReasonDto()
                        {
                            Absence = absenceLate,
                            Reason = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == idReason).FirstOrDefault()
                        });
                    }
                    // The total grows by the slot whether or not AddAbsence returned an absence.
                    tsTotalAbsences = tsTotalAbsences.Add(timeSlot);
                }
            }
            // Returns zero when the range was blocked, empty or overlapping. Otherwise it returns
            // the counted slot, even one under a minute that was not stored.
            return timeSlot;
        }

        /// <summary>
        /// Adds fault absences for absences.
        /// </summary>
        /// <param name="idEmployee">The id of the employee.</param>
        /// <param name="date">The date.</param>
        /// <param name="full">Marker wether it's a full day or with movements.</param>
        /// <param name="ts">time span of hours to add.</param>
        /// <param name="todayTimeMovementsList">Time Movements of the day.</param>
        /// <param name="schedule">The schedule.</param>
        /// <param name="listAbsencesOfDay"> List of the absences of the day.</param>
        /// <param name="tsTotalAbsences">Total time of absences.</param>
        /// <param name="workResume">The work resume.</param>
        /// <returns>Nothing.</returns>
        public void addFaultToAbsences(Guid idEmployee, DateTime date, bool full, TimeSpan ts, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, List<Dtos.Aggregates.AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            // tsWorkDay is the missing time still to place. Each CheckIfCanAddAbsence call
            // subtracts what it actually counted.
            TimeSpan tsWorkDay = TimeSpan.Zero;
            // Both bounds start at date. With no schedule, tsWorkDay stays zero and the zero check
            // near the end returns before anything is added.
            DateTime startFullDay = date;
            DateTime endFullDay = date;

            if (schedule.EmployeeHasSchedule)
            {
                // A full-day fault covers the exempt day span (StartOfDay to EndOfDay) or the
                // scheduled entry-to-exit span.
                if (full)
                {
                    if (schedule.Isento)
                    {
                        startFullDay = schedule.StartOfDay;
                        endFullDay = schedule.EndOfDay;
                    }
                    else
                    {
                        startFullDay = schedule.EntryHourDate;
                        endFullDay = schedule.ExitHourDate;
                    }
                    // The duration from CalculateAbsenceTime for that span is passed as ts, so
                    // CheckIfCanAddAbsence stores at most that much and never more than the span
                    // itself.
                    tsWorkDay = CalculateAbsenceTime(schedule, date.Date, startFullDay, endFullDay, TimeSpan.FromMinutes(0));

                    CheckIfCanAddAbsence(idEmployee, startFullDay, endFullDay, AppIdentifiers.idReasonsFault,
                        false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume,
                        new TimeSpan?(tsWorkDay));
                    // The full-day case returns here and never reaches the date rebuild at the
                    // end.
                    return;
                }
                else
                {
                    // In the partial case the caller's ts is the missing time to spread over late
                    // arrival, breaks and early departure.
                    tsWorkDay = ts;
                    // With no movements there is nothing to place the faults against, so they go
                    // before existing absences or at the end of the day.
                    if (todayTimeMovementsList.Count == 0)
                    {
                        if (!schedule.Isento)
                        {
                            if (listAbsencesOfDay.Count > 0)
                            {
                                // The loop runs over a copy because CheckIfCanAddAbsence appends
                                // to listAbsencesOfDay, and changing a List while a foreach runs
                                // over it throws InvalidOperationException.
                                foreach (Dtos.Aggregates.AbsenceWithReasonDto currentAbsence in listAbsencesOfDay.ToList())
                                {
                                    DateTime todayStartAbsenceDate = currentAbsence.Absence.StartDate;
                                    // Each absence that starts after the scheduled entry gets a
                                    // fault from the entry up to just before it. The end is pulled
                                    // back one minute here and one more in the call. Example:
                                    // entry 9:00, absence at 11:00, 60 minutes left gives 10:59,
                                    // which is capped to 10:00, so the call covers 9:00–9:59 and
                                    // counts 59 minutes.
                                    if (todayStartAbsenceDate > schedule.EntryHourDate)
                                    {
                                        todayStartAbsenceDate = todayStartAbsenceDate.AddMinutes(-1);
                                        if (todayStartAbsenceDate - schedule.EntryHourDate > tsWorkDay)
                                            todayStartAbsenceDate = schedule.EntryHourDate.Add(tsWorkDay);

                                        tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, schedule.EntryHourDate,
                                            todayStartAbsenceDate.AddMinutes(-1), AppIdentifiers.idReasonsFault, false,
                                            false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                        // Stops at the first absence that uses up the missing
                                        // time.
                                        if (tsWorkDay.TotalMinutes <= 0)
                                            break;
                                    }
                                }
                                // Leftover time goes to a window that ends at the scheduled exit
                                // and lasts the original ts, not the leftover. The leftover
                                // tsWorkDay is what gets passed as ts at the end, so only that
                                // much is stored, and only if the window overlaps no absence.
                                if (tsWorkDay.TotalMinutes > 0)
                                {
                                    endFullDay = schedule.ExitHourDate;
                                    startFullDay = endFullDay.AddMinutes(-ts.TotalMinutes);
                                }
                                else
                                {
                                    // Everything was placed before the existing absences, so
                                    // nothing is left for the end of the day.
                                    return;
                                }
                            }
                            else
                            {
                                // With no absences the fault covers the last ts before the exit.
                                // Example: exit 18:00 and ts 2h give 16:00–18:00.
                                endFullDay = schedule.ExitHourDate;
                                startFullDay = endFullDay.AddMinutes(-ts.TotalMinutes);
                            }
                        }
                        else
                        {
                            // For exempt schedules endFullDay stays at date. The end is later
                            // computed as startFault plus tsWorkDay.
                            startFullDay = schedule.StartOfDay;
                        }
                    }
                    else if (schedule.Isento)
                    {
                        // Exempt schedules ignore the movements and put the whole missing time
                        // from StartOfDay onward.
                        startFullDay = schedule.StartOfDay;
                        tsWorkDay = ts;
                    }
                    else
                    {
                        // Walks the movements in order. The first entry is checked for lateness,
                        // later entries for over-long breaks, and exits for early departure.
                        for (int i = 0; i < todayTimeMovementsList.Count; i++)
                        {
                            MovementDto currentMove = todayTimeMovementsList[i];
                            if (!currentMove.IgnoreMove)
                            {
                                // Movement times use the same seconds rule as GetWorkedIntervals,
                                // so the windows here match the blockers built there.
                                DateTime moveDate = Helpers.DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, currentMove);
                                if (Helpers.DomainLogicHelper.IsEntryMovement(currentMove.MovimentType, false))
                                {
                                    // Only the movement at index 0 counts as the day's first
                                    // entry, even when that movement is ignored.
                                    if (i == 0)
                                    {
                                        if (moveDate > schedule.EntryHourDate)
                                        {
                                            // A late arrival becomes a fault from the scheduled
                                            // entry to the arrival, cut to the missing time.
                                            // Example: entry 9:00, arrival 9:40, 30 minutes left
                                            // gives 9:00–9:30.
                                            if (moveDate - schedule.EntryHourDate > tsWorkDay)
                                                moveDate = schedule.EntryHourDate.Add(tsWorkDay);

                                            tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, schedule.EntryHourDate,
                                                moveDate, AppIdentifiers.idReasonsFault, false, false, schedule,
                                                listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                            // Ends the whole movement loop, not just this branch.
                                            if (tsWorkDay.TotalMinutes <= 0)
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // A later entry is a return to work, so each processed
                                        // break is checked for an overrun.
                                        foreach (BreakDto currentBreak in schedule.BreaksList)
                                        {
                                            if (!currentBreak.ProccessTimeAndMovs)
                                            {
                                                DateTime todayStartAbsenceDate = moveDate;
                                                // A return after the break's end is a fault from the
                                                // break end to the return, capped to the missing
                                                // time. Example: break ends 13:00, return 13:20
                                                // gives 13:00–13:20.
                                                if (todayStartAbsenceDate > currentBreak.ExitHourDate)
                                                {
                                                    TimeSpan todayAbsenceDuration = todayStartAbsenceDate - currentBreak.ExitHourDate;
                                                    if (todayAbsenceDuration > tsWorkDay)
                                                        todayStartAbsenceDate = currentBreak.ExitHourDate.Add(tsWorkDay);

                                                    tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, currentBreak.ExitHourDate,
                                                        todayStartAbsenceDate, AppIdentifiers.idReasonsFault, false,
                                                        false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                                    // Moves the reference back by the uncapped overrun,
                                                    // so without a cap it lands on the break end. The
                                                    // stay-length check below is then measured up to
                                                    // that point.
                                                    todayStartAbsenceDate = todayStartAbsenceDate.Add(-todayAbsenceDuration);
                                                    if (tsWorkDay.TotalMinutes <= 0)
                                                        break;
                                                }
                                                if (i > 0)
                                                {
                                                    // When the employee went out with an exit-for-break
                                                    // movement, time away beyond the break's allowed
                                                    // length becomes a fault that ends at the reference
                                                    // time. Example: out 11:50, back 12:55, 1h break
                                                    // gives a 65-minute stay and a 5-minute fault from
                                                    // 12:50 to 12:55.
                                                    if (todayTimeMovementsList[i - 1].MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                                                    {
                                                        DateTime lastMoveDate = Helpers.DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, todayTimeMovementsList[i - 1]);
                                                        TimeSpan staybreak = todayStartAbsenceDate - lastMoveDate;
                                                        // The allowed length is built from the time-of-day
                                                        // parts of Duration.
                                                        TimeSpan breakDuration = new(currentBreak.Duration.Hour, currentBreak.Duration.Minute, currentBreak.Duration.Second);
                                                        if (staybreak > breakDuration)
                                                        {
                                                            TimeSpan timeAbsence = staybreak - breakDuration;
                                                            if (timeAbsence > tsWorkDay)
                                                                timeAbsence = tsWorkDay;
                                                            DateTime todayEndAbsenceDate = todayStartAbsenceDate.AddMinutes(-timeAbsence.TotalMinutes);
                                                            if (todayStartAbsenceDate - todayEndAbsenceDate > tsWorkDay)
                                                                todayEndAbsenceDate = todayStartAbsenceDate.Add(-tsWorkDay);
                                                            tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, todayEndAbsenceDate,
                                                                todayStartAbsenceDate, AppIdentifiers.idReasonsFault, false,
                                                                false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                                            if (tsWorkDay.TotalMinutes <= 0)
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (Helpers.DomainLogicHelper.IsExitMovement(currentMove.MovimentType, false))
                                {
                                    // The last movement being an exit means the employee left
                                    // early.
                                    if (i == todayTimeMovementsList.Count - 1)
                                    {
                                        // The actual exit time is kept here, because moveDate is
                                        // moved past each break in the loop below.
                                        DateTime todayStartAbsenceDate = moveDate;
                                        foreach (BreakDto currentBreak in schedule.BreaksList)
                                        {
                                            if (!currentBreak.ProccessTimeAndMovs)
                                            {
                                                // Each break that starts after the exit gets a fault
                                                // from moveDate to the break start, capped to the
                                                // missing time. moveDate then jumps to the break
                                                // entry plus TsDuration. Example: exit 11:00, break
                                                // 12:00 for 60 minutes gives 11:00–12:00, then
                                                // moveDate becomes 13:00.
                                                if (moveDate < currentBreak.EntryHourDate)
                                                {
                                                    DateTime breakAbsenceEnd = currentBreak.EntryHourDate;
                                                    if (currentBreak.EntryHourDate - moveDate > tsWorkDay)
                                                        breakAbsenceEnd = moveDate.Add(tsWorkDay);

                                                    tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, moveDate,
                                                        breakAbsenceEnd, AppIdentifiers.idReasonsFault, false,
                                                        false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                                    moveDate = currentBreak.EntryHourDate.Add(currentBreak.TsDuration);
                                                    if (tsWorkDay.TotalMinutes <= 0)
                                                        break;
                                                }
                                            }
                                        }
                                        // Whatever is still missing is placed before the scheduled
                                        // exit.
                                        if (tsWorkDay.TotalMinutes > 0)
                                        {
                                            // This only applies when the employee actually left
                                            // before the scheduled exit.
                                            if (todayStartAbsenceDate < schedule.ExitHourDate)
                                            {
                                                // The fault runs from after the last skipped break
                                                // to the scheduled exit, or covers only the last
                                                // tsWorkDay before the exit when that is shorter.
                                                // Example: moveDate 13:00, exit 18:00, 3h left gives
                                                // 15:00–18:00.
                                                DateTime startDateAbsence = moveDate;

                                                if (schedule.ExitHourDate - moveDate > tsWorkDay)
                                                    startDateAbsence = schedule.ExitHourDate.Add(-tsWorkDay);

                                                TimeSpan added = CheckIfCanAddAbsence(idEmployee, startDateAbsence, schedule.ExitHourDate,
                                                    AppIdentifiers.idReasonsFault, false,
                                                    false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                // Fallback: if nothing could be added inside the late window, carve
                                                // the remaining missing time into the free gaps between the last
                                                // exit and the scheduled exit.
                                                if (added.TotalMinutes == 0)
                                                    added = AddAbsenceInFreeSlots(idEmployee, todayStartAbsenceDate,
                                                        schedule.ExitHourDate, tsWorkDay, AppIdentifiers.idReasonsFault,
                                                        schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                // Subtracts whatever the direct call or the fallback
                                                // counted.
                                                tsWorkDay = tsWorkDay.Add(-added);

                                                // Ends the movement loop when nothing is left. This
                                                // exit is the last movement anyway.
                                                if (tsWorkDay.TotalMinutes <= 0)
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An exit that isn't the last one gets a fault from the
                                        // exit to the start of each later break. Example: exit
                                        // 11:30, break at 12:00 gives 11:30–12:00. Unlike the
                                        // last-exit branch, moveDate is not moved past the break.
                                        foreach (BreakDto currentBreak in schedule.BreaksList)
                                        {
                                            if (!currentBreak.ProccessTimeAndMovs)
                                            {
                                                if (moveDate < currentBreak.EntryHourDate)
                                                {
                                                    DateTime breakAbsenceEnd = currentBreak.EntryHourDate;
                                                    if (currentBreak.EntryHourDate - moveDate > tsWorkDay)
                                                        breakAbsenceEnd = moveDate.Add(tsWorkDay);

                                                    tsWorkDay = tsWorkDay.Add(-CheckIfCanAddAbsence(idEmployee, moveDate,
                                                        breakAbsenceEnd, AppIdentifiers.idReasonsFault, false,
                                                        false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume));
                                                    if (tsWorkDay.TotalMinutes <= 0)
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Leaves the movement loop once the missing time is used up,
                                // whichever branch used it up.
                                if (tsWorkDay.TotalMinutes <= 0)
                                    break;
                            }
                        }
                        // Any remainder is cut into the free gaps of the scheduled day. Worked
                        // intervals from the movements and existing absences act as blockers. Here
                        // the schedule exists and is not exempt, so the window is EntryHourDate to
                        // ExitHourDate.
                        if (tsWorkDay.TotalMinutes > 0)
                        {
                            // Last resort: carve the remaining missing time into the free gaps of the working day.
                            DateTime startGlobal = schedule.EmployeeHasSchedule && !schedule.Isento ? schedule.EntryHourDate : schedule.StartOfDay;
                            DateTime endGlobal = schedule.EmployeeHasSchedule && !schedule.Isento ? schedule.ExitHourDate : schedule.EndOfDay;
                            AddAbsenceInFreeSlots(idEmployee, startGlobal, endGlobal, tsWorkDay,
                                AppIdentifiers.idReasonsFault, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume,
                                todayTimeMovementsList);
                        }
                        // The movement path returns here, so only the no-movement and exempt paths
                        // reach the date rebuild below.
                        return;
                    }
                }
            }

            // The bounds are rebuilt on date's calendar day, keeping only the time of day from the
            // chosen bounds.
            DateTime startFault = new(date.Year, date.Month, date.Day, startFullDay.Hour, startFullDay.Minute, startFullDay.Second);
            DateTime endFault = new(date.Year, date.Month, date.Day, endFullDay.Hour, endFullDay.Minute, endFullDay.Second);

            // For exempt schedules the fault starts at the chosen start and lasts exactly the
            // missing time.
            if (schedule.Isento)
            {
                startFault = startFullDay;
                endFault = startFault.Add(tsWorkDay);
            }
            // A start that falls before the schedule's StartOfDay is moved to the next day, which
            // covers schedules that cross midnight. Example: StartOfDay 22:00 and a computed start
            // of 02:00 on the same date give 02:00 on the following day.
            if (startFault < schedule.StartOfDay)
            {
                startFault = startFault.AddDays(1);
            }
            // An end before the start likewise moves to the next day, so the window never runs
            // backwards.
            if (endFault < startFault)
            {
                endFault = endFault.AddDays(1);
            }
            // Only the Hours and Minutes parts are checked. Anything under a minute counts as
            // nothing, and so does a whole number of days.
            if (tsWorkDay.Hours == 0 && tsWorkDay.Minutes == 0)
            {
                return;
            }
            // The missing time is passed as ts, so CheckIfCanAddAbsence stores at most that much
            // inside the window.
            CheckIfCanAddAbsence(idEmployee, startFault, endFault, AppIdentifiers.idReasonsFault,
                false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume,
                new TimeSpan?(tsWorkDay));
        }

        /// <summary>
        /// Gets the extra hours.
        /// </summary>
        /// <param name="extraHours">The extra hours to convert.</param>
        /// <returns>Extra hours processed based on parameters.</returns>
        public decimal GetExtraHours(TimeSpan extraHours)
        {
            // Seconds are dropped first, so 1h10m40s is rounded as 1h10m.
            extraHours = extraHours.Subtract(TimeSpan.FromSeconds(extraHours.Seconds));
            decimal result;

            // With rounding on, the minutes part is moved to a multiple of MinTimeForExtraHours.
            // Without it, the exact decimal hours are used.
            if (_logic.Parameters.ParametersDto.RoundParamExtraHours)
            {
                int minute = Convert.ToInt32(_logic.Parameters.ParametersDto.MinTimeForExtraHours);

                // count is the number of steps in an hour, for example 4 for 15 minutes. A zero
                // step throws DivideByZeroException here. With a step that doesn't divide 60, for
                // example 25, minutes past count*step (50–59) are left as they are. A step over 60
                // gives count 0, and nothing is rounded.
                int count = 60 / minute;

                for (int i = 0; i < count; i++)
                {
                    if (i == 0)
                    {
                        // Step 0 covers minutes 1 to step-1. Minute 0 and exact multiples never
                        // match the strict comparisons, so they stay as they are.
                        if (extraHours.Minutes < minute && extraHours.Minutes > 0)
                        {
                            // Rounding up goes to the next step when the minutes reach half a
                            // step, and down to zero otherwise. Example with 15: 1h10 becomes 1h15
                            // and 1h04 becomes 1h00. Without rounding up it always floors.
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursUp)
                            {
                                double middleTime = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;

                                if ((double)extraHours.Minutes >= middleTime)
                                {
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(minute - extraHours.Minutes));
                                }
                                else
                                {
                                    extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                                }
                            }
                            else
                            {
                                extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                            }
                        }
                    }
                    else
                    {
                        // Later steps use the minutes past minute*i. Example with 15: 1h40 has 10
                        // past 30, so it becomes 1h45 when rounding up. 1h33 has 3 past 30, so it
                        // becomes 1h30. A value rounded up to a boundary doesn't match the next
                        // step, because the comparisons are strict.
                        if (extraHours.Minutes > (minute * i) && extraHours.Minutes < (minute * (i + 1)))
                        {
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursUp)
                            {
                                double middleTime = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                int calculate = (int)extraHours.Minutes - (minute * i);

                                if (calculate >= middleTime)
                                {
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(minute - calculate));
                                }
                                else
                                {
                                    int timeMinutes = (int)extraHours.Minutes;

                                    extraHours = extraHours.Add(TimeSpan.FromMinutes((minute * i) - timeMinutes));
                                }
                            }
                            else
                            {
                                int timeMinutes = (int)extraHours.Minutes;

                                extraHours = extraHours.Add(TimeSpan.FromMinutes((minute * i) - timeMinutes));
                            }
                        }
                    }
                }
                // Hours become a decimal rounded to two places. Example: 1h45 gives 1.75 and 1h20
                // gives 1.33.
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }
            else
            {
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }

            result = Math.Round(result, 2);

            return result;
        }

        /// <summary>
        /// Rounds a period's extra hours the same way as GetExtraHours. The on/off and round-up
        /// switches are RoundExtraHoursPeriod and RoundExtraHoursPeriodUp, while the step is still
        /// MinTimeForExtraHours.
        /// </summary>
        private decimal GetExtraHoursForPeriod(TimeSpan extraHours)
        {
            extraHours = extraHours.Subtract(TimeSpan.FromSeconds(extraHours.Seconds));
            decimal result;

            if (_logic.Parameters.ParametersDto.RoundExtraHoursPeriod)
            {
                int minute = Convert.ToInt32(_logic.Parameters.ParametersDto.MinTimeForExtraHours);

                // As in GetExtraHours, a zero step throws DivideByZeroException, and minutes
                // beyond count*step are left unrounded.
                int count = 60 / minute;

                for (int i = 0; i < count; i++)
                {
                    if (i == 0)
                    {
                        // Minutes 1 to step-1 go up to one step when they reach half a step and
                        // rounding up is on. Otherwise they drop to zero.
                        if (extraHours.Minutes < minute && extraHours.Minutes > 0)
                        {
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursPeriodUp)
                            {
                                double middleTime = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                if ((double)extraHours.Minutes >= middleTime)
                                {
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(minute - extraHours.Minutes));
                                }
                                else
                                {
                                    extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                                }
                            }
                            else
                            {
                                extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                            }
                        }
                    }
                    else
                    {
                        // For later steps the minutes past minute*i decide between the next
                        // boundary and the one below. Example with 10: 1h27 has 7 past 20, so it
                        // becomes 1h30 when rounding up and 1h20 otherwise.
                        if (extraHours.Minutes > minute * i && extraHours.Minutes < minute * (i + 1))
                        {
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursPeriodUp)
                            {
                                double middleTime = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                int calculate = (int)extraHours.Minutes - (minute * i);
                                if (calculate >= middleTime)
                                {
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(minute - calculate));
                                }
                                else
                                {
                                    int timeMinutes = (int)extraHours.Minutes;
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes((minute * i) - timeMinutes));
                                }
                            }
                            else
                            {
                                int timeMinutes = (int)extraHours.Minutes;
                                extraHours = extraHours.Add(TimeSpan.FromMinutes((minute * i) - timeMinutes));
                            }
                        }
                    }
                }
                // Converted to decimal hours rounded to two places. Example: 1h30 gives 1.5.
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }
            else
            {
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }

            result = Math.Round(result, 2);

            return result;
        }
    }
}
