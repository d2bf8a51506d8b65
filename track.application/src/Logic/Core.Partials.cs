/*
 * Turns an employee's per-day schedule ids into a dictionary of fully timed ScheduleDto objects,
 * and holds the AI helpers that pick a schedule for a day the core result leaves empty.
 * BuildNormalSchedulesDictionary layers the ids in a fixed order (profile or default, scale for
 * empty days, schedule changes, then swap requests). It then walks the days in dictionary order
 * and sizes each day's window against its neighbours and against punch movements.
 * ResolveScheduleForLeaveMarking reads that dictionary first and falls back to the AI base
 * schedule only when the day has no schedule and the AI parameters allow the day.
 * ChooseBestScheduleId, GetCorrectSchedule and ScoreScheduleAgainstMovements together rank
 * candidate schedules by how closely their entry, exit and duration match the day's movements.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Logic
{
    public partial class Core
    {

        #region Schedules

        #region BuildNormalSchedulesDictionary

        // --- Logic for constructing base schedules dictionary ---
        private Dictionary<DateTime, ScheduleDto> BuildNormalSchedulesDictionary(
            Guid idEmployees,
            DateTime startDate,
            DateTime endDate,
            List<EmployeeProfileSchedulesDto> employeesProfilesSchedules,
            List<ScheduleChangeDto> scheduleChanges,
            List<ScheduleChangeRequestDto> scheduleChangeRequests,
            List<ScaleDto> scales,
            List<MovementDto> movements)
        {

            // Find the employee's schedule for each day in the specified date range
            EmployeeProfileSchedulesDto employeeProfileSchedules = employeesProfilesSchedules.Where(x => x.IdEmployees == idEmployees).FirstOrDefault();
            if (employeeProfileSchedules == null)
            {
                // If the employee's schedule is not found, create a new dictionary with all days marked as the default schedule
                employeeProfileSchedules = new EmployeeProfileSchedulesDto();
                employeeProfileSchedules.IdEmployees = idEmployees;
                // (endDate - startDate).Days truncates, so startDate Jan 1 with endDate Jan 3
                // 23:59 still gives 2 + 1 = 3 keys; keys keep startDate's time of day, so the
                // .Date lookups below only match when startDate is at midnight.
                employeeProfileSchedules.Schedule = Enumerable.Range(0, (endDate - startDate).Days + 1)
                                           .ToDictionary(day => startDate.AddDays(day),
                                               day => AppIdentifiers.idSchedules);
            }

            // Each list is narrowed to this employee; a swap request counts when the employee is
            // either of its two targets.
            List<ScheduleChangeDto> auxScheduleChanges = scheduleChanges.Where(x => x.IdEmployee == idEmployees).ToList();
            List<ScheduleChangeRequestDto> auxScheduleChangeRequests = scheduleChangeRequests.Where(x => x.IdEmployeesTarget1 == idEmployees || x.IdEmployeesTarget2 == idEmployees).ToList();
            List<ScaleDto> auxScales = scales.Where(x => x.IdEmployees == idEmployees).ToList();

            #region Assign to Schedule

            // If the day has no schedule, take the one from the scale
            if (auxScales != null)
            {
                if (auxScales.Count > 0)
                {
                    foreach (ScaleDto s in auxScales)
                    {
                        // Scale entries only fill days whose id is still Guid.Empty and only for
                        // dates already in the range; other dates are ignored.
                        if (employeeProfileSchedules.Schedule.ContainsKey(s.Date.Date))
                        {
                            if(employeeProfileSchedules.Schedule[s.Date.Date] == Guid.Empty)
                                employeeProfileSchedules.Schedule[s.Date.Date] = s.IdSchedules;
                        }
                    }
                }
            }

            if (employeeProfileSchedules != null)
            {
                // If employee perform a change in that day , then is changed to the new one
                if (auxScheduleChanges != null)
                {
                    if (auxScheduleChanges.Count > 0)
                    {
                        foreach (ScheduleChangeDto s in auxScheduleChanges)
                        {
                            if (employeeProfileSchedules.Schedule.ContainsKey(s.Date.Date))
                            {
                                // Schedule changes overwrite whatever the profile or scale set,
                                // whatever the current value is.
                                employeeProfileSchedules.Schedule[s.Date.Date] = s.IdScheduleAfter;
                            }
                        }
                    }
                }

                // If employee perform a request , then is changed to the new one
                if (auxScheduleChangeRequests != null)
                {
                    if (auxScheduleChangeRequests.Count > 0)
                    {
                        // Swap requests are applied after changes, so on a date with both the
                        // request's schedule wins; with several requests on one date the last in
                        // list order wins.
                        foreach (ScheduleChangeRequestDto s in auxScheduleChangeRequests)
                        {
                            if (employeeProfileSchedules.Schedule.ContainsKey(s.Date.Date))
                            {
                                if (s.IdEmployeesTarget1 == idEmployees)
                                {
                                    // Takes Schedule From Employee 2
                                    employeeProfileSchedules.Schedule[s.Date.Date] = s.IdSchedulesEmployee2;
                                }
                                else if (s.IdEmployeesTarget2 == idEmployees)
                                {
                                    // Take Schedule From Employee 1
                                    employeeProfileSchedules.Schedule[s.Date.Date] = s.IdSchedulesEmployee1;
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            var schedulesDictionary = new Dictionary<DateTime, ScheduleDto>();
            ScheduleDto lastSchedule = null;

            // --- Build complete dictionary cache ---
            ScheduleDto scheduleCurrent = null;
            // ToList gives an indexable sequence so the loop can read entry i + 1, which the
            // neighbour logic below treats as the following day.
            var scheduleEntriesList = employeeProfileSchedules.Schedule.ToList();
            for (int i = 0; i < scheduleEntriesList.Count; i++)
            {
                var entry = scheduleEntriesList[i];
                var currentDateTime = entry.Key;
                var idSchedule = entry.Value;

                scheduleCurrent = GetSchedule(idSchedule);
                scheduleCurrent.IdEmployees = idEmployees;
                scheduleCurrent.Date = currentDateTime;
                // A day counts as scheduled only when its id differs from the default no-schedule
                // id, and IsEmpty is always the inverse.
                scheduleCurrent.EmployeeHasSchedule = scheduleCurrent.IdSchedules != AppIdentifiers.idSchedules;
                scheduleCurrent.IsEmpty = !scheduleCurrent.EmployeeHasSchedule;
                scheduleCurrent.TsExpectedWorkHours = scheduleCurrent.MinWorkHours.TimeOfDay;
                scheduleCurrent.TsIsentoBreakTime = scheduleCurrent.IsentoBreakTime.TimeOfDay;
                // Example: NotDiscountBreakIfWorkLessThan at 04:30 gives 4 * 60 + 30 = 270
                // minutes.
                scheduleCurrent.NotDiscountBreakIfWorkLessThanMinutes =
                    (scheduleCurrent.NotDiscountBreakIfWorkLessThan.Hour * 60) +
                    scheduleCurrent.NotDiscountBreakIfWorkLessThan.Minute;

                scheduleCurrent.ChangedSchedule = auxScheduleChanges.Any(x => x.Date == currentDateTime) || auxScheduleChangeRequests.Any(x => x.Date == currentDateTime);
                scheduleCurrent.SchoolSchedule = false;
                // Example: Jan 2 with HourToChangeDay 06:00 gives a window from Jan 2 06:00:00 to
                // Jan 3 05:59:59; with StartPreviousDay set and 22:00 the window starts Jan 1
                // 22:00:00.
                scheduleCurrent.StartOfDay = currentDateTime.Add(scheduleCurrent.HourToChangeDay.TimeOfDay).AddDays(scheduleCurrent.StartPreviousDay ? -1 : 0);
                scheduleCurrent.EndOfDay = scheduleCurrent.StartOfDay.Add(new TimeSpan(23, 59, 59));

                // On overlap with the previous window, this day starts one second after the
                // previous end if the previous day was scheduled or this day is not. Example:
                // previous end Jan 2 05:59:59 and current start Jan 1 22:00 move the start to Jan
                // 2 06:00:00; a scheduled day after an unscheduled one keeps its own start.
                if (lastSchedule != null && (scheduleCurrent.StartOfDay < lastSchedule.EndOfDay))
                {
                    if (lastSchedule.EmployeeHasSchedule || !scheduleCurrent.EmployeeHasSchedule)
                    {
                        scheduleCurrent.StartOfDay = lastSchedule.EndOfDay.AddSeconds(1);
                    }
                }

                // After that shift the end can fall before the start, so it is clamped and the
                // window is never negative.
                if (scheduleCurrent.EndOfDay < scheduleCurrent.StartOfDay)
                {
                    scheduleCurrent.EndOfDay = scheduleCurrent.StartOfDay;
                }

                // Isento days collapse entry and exit bounds onto the window edges, and the fixed
                // break dates are not set on this path.
                if (scheduleCurrent.Isento)
                {
                    scheduleCurrent.EntryHourDate = scheduleCurrent.StartOfDay;
                    scheduleCurrent.StartEntryHourDate = scheduleCurrent.StartOfDay;
                    scheduleCurrent.StopEntryHourDate = scheduleCurrent.StartOfDay;

                    scheduleCurrent.ExitHourDate = scheduleCurrent.EndOfDay;
                    scheduleCurrent.StartExitHourDate = scheduleCurrent.EndOfDay;
                    scheduleCurrent.StopExitHourDate = scheduleCurrent.EndOfDay;
                }
                else
                {
                    scheduleCurrent.EntryHourDate = DomainLogicHelper.CorrectDate(scheduleCurrent.EntryHour, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                    // The tolerance fields are used as durations around the entry and exit dates:
                    // entry 08:00 with StartEntryHour 00:30 and StopEntryHour 01:00 gives an entry
                    // range from 07:30 to 09:00.
                    scheduleCurrent.StartEntryHourDate = scheduleCurrent.EntryHourDate.Add(-scheduleCurrent.StartEntryHour.TimeOfDay);
                    scheduleCurrent.StopEntryHourDate = scheduleCurrent.EntryHourDate.Add(scheduleCurrent.StopEntryHour.TimeOfDay);

                    scheduleCurrent.ExitHourDate = DomainLogicHelper.CorrectDate(scheduleCurrent.ExitHour, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                    scheduleCurrent.StartExitHourDate = scheduleCurrent.ExitHourDate.Add(-scheduleCurrent.StartExitHour.TimeOfDay);
                    scheduleCurrent.StopExitHourDate = scheduleCurrent.ExitHourDate.Add(scheduleCurrent.StopExitHour.TimeOfDay);

                    scheduleCurrent.FixedStart1Date = DomainLogicHelper.CorrectDate(scheduleCurrent.FixedStart1, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                    scheduleCurrent.FixedStop1Date = DomainLogicHelper.CorrectDate(scheduleCurrent.FixedStop1, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                    scheduleCurrent.FixedStart2Date = DomainLogicHelper.CorrectDate(scheduleCurrent.FixedStart2, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                    scheduleCurrent.FixedStop2Date = DomainLogicHelper.CorrectDate(scheduleCurrent.FixedStop2, scheduleCurrent.StartOfDay, scheduleCurrent.EndOfDay);
                }

                // When the current employee day has no schedule , it go to the next day that has one , and change 
                // this day so that it ends the day before the next schedule begins
                if (!scheduleCurrent.EmployeeHasSchedule && i < scheduleEntriesList.Count - 1)
                {
                    var nextDateTime = scheduleEntriesList[i + 1].Key;
                    var nextIdSchedule = scheduleEntriesList[i + 1].Value;
                    var nextScheduleCurrent = GetSchedule(nextIdSchedule);
                    if (nextScheduleCurrent != null && nextIdSchedule != AppIdentifiers.idSchedules)
                    {
                        scheduleCurrent.EndOfDay = nextDateTime.Add(nextScheduleCurrent.HourToChangeDay.TimeOfDay).AddDays(nextScheduleCurrent.StartPreviousDay ? -1 : 0).AddSeconds(-1);

                        // When no scheduled day precedes, a stretched window of 24 hours or more
                        // is cut from the front to 23:59:59 ending at the new end; after a
                        // scheduled day the start set by the overlap rule is kept, so the window
                        // may exceed a day.
                        if (lastSchedule == null || !lastSchedule.EmployeeHasSchedule)
                        {
                            TimeSpan timeDifference = scheduleCurrent.EndOfDay - scheduleCurrent.StartOfDay;
                            if (timeDifference.TotalHours >= 24)
                            {
                                scheduleCurrent.StartOfDay = scheduleCurrent.EndOfDay.Add(-(new TimeSpan(23, 59, 59)));
                            }
                        }
                    }
                }

                if (!scheduleCurrent.EmployeeHasSchedule)
                {
                    bool nextDayHasSchedule = false;
                    if (i < scheduleEntriesList.Count - 1)
                    {
                        var nextIdSchedule = scheduleEntriesList[i + 1].Value;
                        var nextSched = GetSchedule(nextIdSchedule);
                        // EmployeeHasSchedule is only set inside this loop. The object GetSchedule
                        // returns here has not passed through it, so the schedule id is compared
                        // the same way the loop does.
                        nextDayHasSchedule = nextSched != null && nextSched.IdSchedules != AppIdentifiers.idSchedules;
                    }

                    // This search runs only for an unscheduled day followed by another unscheduled
                    // day, or for the last day. An odd number of movements inside the window means
                    // one punch is unpaired, so the code looks for a closing movement after
                    // EndOfDay.
                    if (!nextDayHasSchedule && movements != null && movements.Count > 0)
                    {
                        var dayMovements = movements.Where(x => x.IdEmployee == idEmployees && x.Date >= scheduleCurrent.StartOfDay && x.Date <= scheduleCurrent.EndOfDay).ToList();
                        if (dayMovements.Count % 2 != 0 && dayMovements.Count > 0)
                        {
                            var lastTimeMinus = dayMovements[dayMovements.Count - 1].Date;
                            // Example: a last movement at Jan 2 22:00 with
                            // HoursToGetNextDayMovements 6 searches up to Jan 3 04:00, and a
                            // movement at 01:30 moves EndOfDay to 01:31; FirstOrDefault takes the
                            // first match in the list's own order.
                            var searchEnd = lastTimeMinus.AddHours(_logic.Parameters.ParametersDto.HoursToGetNextDayMovements);
                            var overflowMovement = movements.Where(x => x.IdEmployee == idEmployees && x.Date > scheduleCurrent.EndOfDay && x.Date <= searchEnd).FirstOrDefault();
                            if (overflowMovement != null)
                            {
                                scheduleCurrent.EndOfDay = overflowMovement.Date.AddMinutes(1);
                            }
                        }
                    }
                }

                // Breaks are computed from the finished window and hour dates, so this has to
                // follow all the adjustments above.
                scheduleCurrent.BreaksList = GetScheduleBreaks(scheduleCurrent);
                // The dictionary receives the DeepClone result, while lastSchedule keeps the
                // working instance whose EndOfDay drives the overlap check on the next iteration.
                schedulesDictionary[currentDateTime] = scheduleCurrent.DeepClone();
                lastSchedule = scheduleCurrent;
            }

            return schedulesDictionary;
        }

        #endregion

        #region ResolveScheduleForLeaveMarking

        /// <summary>
        /// Resolves the effective schedule for a day when marking leaves.
        /// If core algorithm found a schedule, returns it.
        /// Otherwise checks AI parameters and returns the base schedule if AI is enabled
        /// and the day is allowed, so hour marking won't be skipped.
        /// </summary>
        public ScheduleDto ResolveScheduleForLeaveMarking(Guid idEmployee, DateTime date, Dictionary<DateTime, ScheduleDto> schedulesDictionary = null)
        {
            // The time part is dropped so the lookup matches midnight dictionary keys and the AI
            // validity ranges compare whole dates.
            date = date.Date;

            // If no dictionary was passed, build one (lazy path)
            if (schedulesDictionary == null)
            {
                // Without a supplied dictionary, one is requested from the day before through the
                // end of the day after; passing a prebuilt dictionary skips this call.
                schedulesDictionary = GetSchedulesDictionary(idEmployee, date.AddDays(-1), date.AddDays(1).GetEndDay());
            }

            // Step 1: Check if core algorithm found a schedule
            ScheduleDto coreSchedule = null;
            if (schedulesDictionary != null && schedulesDictionary.TryGetValue(date, out var dictSchedule))
            {
                coreSchedule = dictSchedule;
            }

            // A day with EmployeeHasSchedule set is returned as is; AI settings are read only when
            // this check fails, including when the date is missing from the dictionary.
            if (coreSchedule != null && coreSchedule.EmployeeHasSchedule)
            {
                // Core algorithm found a schedule — always use it
                return coreSchedule;
            }

            // Step 2: Core has no schedule.
            // Check AI parameters (active, configurable per employee)
            var employeeParameters = _logic.CrudService.GetByFilter<AiEmployeeParameterDto>(
                CrudFilter.Equal("IdEmployee", idEmployee),
                CrudOrderBy.Ascending("StartDate"));

            // Both queries ask for rows ordered by StartDate ascending, so the FirstOrDefault
            // below picks the earliest-starting matching row.
            var employeeAllowedSchedules = _logic.CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(
                CrudFilter.Equal("IdEmployee", idEmployee),
                CrudOrderBy.Ascending("StartDate"));

            var activeParams = GetActiveParameters(employeeParameters, date);
            // A row applies when the date lies between StartDate and EndDate inclusive; a null
            // EndDate is open-ended.
            var allowedForDate = employeeAllowedSchedules
                .Where(x => x.StartDate.Date <= date && (x.EndDate == null || x.EndDate.Value.Date >= date))
                .ToList();

            // Any one of three conditions returns the core result: no active parameters for the
            // date, no allowed row covering it, or the day's code (or the holiday code) missing
            // from AllowedDays. When the date was absent from the dictionary, a bare ScheduleDto
            // carrying only the date and employee is returned.
            if (activeParams == null || allowedForDate.Count == 0 || !IsDayAllowed(activeParams.AllowedDays, date, VerifyHolidays(date, idEmployee)))
            {
                // Day not permitted or AI off — return original core schedule (or one with empty IdSchedules)
                return coreSchedule ?? new ScheduleDto { Date = date, IdEmployees = idEmployee };
            }

            var baseAllowed = allowedForDate.FirstOrDefault(x => x.IsBaseSchedule);
            if (baseAllowed == null)
            {
                // No base schedule; fallback to core result
                return coreSchedule ?? new ScheduleDto { Date = date, IdEmployees = idEmployee };
            }

            // AI is active AND the day is permitted AND the core found no schedule
            // Construct and return the base schedule so hours are marked correctly
            return BuildScheduleForDay(idEmployee, date, baseAllowed.IdSchedule);
        }

        /// <summary>
        /// Ensures only one base schedule per employee across all dates.
        /// Clears IsBaseSchedule on all entries except the one matching allowedScheduleRowId.
        /// </summary>
        public void ClearOtherEmployeeBaseSchedulesExcept(Guid idEmployee, Guid allowedScheduleRowId)
        {
            // Loads every allowed-schedule row of the employee, whatever its dates.
            var others = _logic.CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(
                CrudFilter.Equal("IdEmployee", idEmployee),
                CrudOrderBy.Ascending("StartDate"));

            foreach (var other in others)
            {
                // Each cleared row gets a local-time UpdatedAt and its own Update call; if
                // allowedScheduleRowId matches no row, every base flag is cleared, and the kept
                // row is not set to base here.
                if (other.Id != allowedScheduleRowId && other.IsBaseSchedule)
                {
                    other.IsBaseSchedule = false;
                    other.UpdatedAt = DateTime.Now;
                    _logic.CrudService.Update(other);
                }
            }
        }

        #endregion

        private bool IsDayAllowed(string allowedDays, DateTime day, bool isHoliday)
        {
            // Empty or whitespace AllowedDays allows no day at all.
            if (string.IsNullOrWhiteSpace(allowedDays)) return false;
            // Example: "2; 4;;6" becomes {"2","4","6"}, so Monday (code 2) passes and Tuesday
            // (code 3) fails.
            var allowed = new HashSet<string>(allowedDays.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
            // A holiday passes whenever "8" is listed, whatever its weekday; a holiday without "8"
            // is judged by its weekday code alone.
            int dayCode = DayOfWeekToCode(day);
            // If day is a holiday and Holidays (8) is explicitly allowed, override day type
            if (isHoliday && allowed.Contains("8")) return true;
            // Normal: match by day of week
            return allowed.Contains(dayCode.ToString());
        }

        /// <summary>
        /// Converts .NET DayOfWeek to system code.
        /// 1=Domingo, 2=Lunes, 3=Martes, 4=Miercoles, 5=Jueves, 6=Viernes, 7=Sabado
        /// </summary>
        private int DayOfWeekToCode(DateTime day)
        {
            // Saturday is the only value that reaches the discard arm, giving 7.
            return day.DayOfWeek switch
            {
                DayOfWeek.Sunday => 1,
                DayOfWeek.Monday => 2,
                DayOfWeek.Tuesday => 3,
                DayOfWeek.Wednesday => 4,
                DayOfWeek.Thursday => 5,
                DayOfWeek.Friday => 6,
                _ => 7
            };
        }

        /// <summary>
        /// Checks if a day falls on one of the employee's vacations.
        /// </summary>
        internal static bool IsAiVacationDay(IEnumerable<VacationDto> vacations, DateTime day)
        {
            // A null collection means no vacations, and null entries are skipped.
            if (vacations == null) return false;
            var checkDate = day.Date;
            foreach (var v in vacations)
            {
                if (v == null) continue;
                // A day matches on the processing date, or when it lies within StartDate to
                // EndDate inclusive, comparing dates only.
                if (v.DateOfProccess.Date == checkDate) return true;
                if (v.StartDate.Date <= checkDate && v.EndDate.Date >= checkDate) return true;
                if (v.StartDate.Date == checkDate) return true;
            }
            return false;
        }

        /// <summary>
        /// Normalizes an AI schedule ID: empty → the default no-schedule id (indicating day off).
        /// </summary>
        internal static Guid NormalizeAiScheduleId(Guid scheduleId)
        {
            // Example: Guid.Empty becomes the default no-schedule id, and any other id is returned
            // unchanged.
            return scheduleId == Guid.Empty ? AppIdentifiers.idSchedules : scheduleId;
        }

        /// <summary>
        /// Returns the base schedule ID for a specific date from the AI base schedule settings.
        /// </summary>
        internal static Guid GetAiBaseScheduleId(IEnumerable<AiEmployeeAllowedScheduleDto> allowed, DateTime day)
        {
            if (allowed == null) return AppIdentifiers.idSchedules;

            var dayDate = day.Date;
            // Rows are narrowed to those covering the day, then the first flagged base row in the
            // incoming order is taken; with none, NormalizeAiScheduleId turns the empty id into
            // the default no-schedule id.
            var baseEntry = allowed
                .Where(x => x != null && x.StartDate.Date <= dayDate && (x.EndDate == null || x.EndDate.Value.Date >= dayDate))
                .ToList()
                .FirstOrDefault(x => x.IsBaseSchedule);

            return NormalizeAiScheduleId(baseEntry?.IdSchedule ?? Guid.Empty);
        }

        // --- AI Pass: fix invalid/empty IdSchedules ---
        private void HealEmptyAiScheduleIds(Dictionary<DateTime, AiScheduleDto> aiByDate)
        {
            // Rows whose id is Guid.Empty are rewritten to the default no-schedule id and saved
            // one at a time; rows already holding another id are not written.
            if (aiByDate == null || aiByDate.Count == 0) return;
            foreach (var row in aiByDate.Values)
            {
                if (row != null)
                {
                    var normalized = NormalizeAiScheduleId(row.IdSchedule);
                    if (row.IdSchedule != normalized)
                    {
                        row.IdSchedule = normalized;
                        row.UpdatedAt = DateTime.Now;
                        _logic.CrudService.Update(row);
                    }
                }
            }
        }

        /// <summary>
        /// Calculates consecutive work days before a given date (for AI streak traceability).
        /// </summary>
        private int GetStreakSoFar(Dictionary<DateTime, ScheduleDto> baseline, DateTime day, DateTime minDate, List<VacationDto> employeeVacations)
        {
            int streak = 0;
            var prev = day.AddDays(-1);
            // Counts backward from the day before and stops at minDate, at a missing or
            // unscheduled day, or at a vacation day. Example: day Jan 10 with Jan 7 to 9 scheduled
            // and Jan 6 unscheduled gives 3.
            while (prev >= minDate && baseline.TryGetValue(prev, out var s) && s != null && s.EmployeeHasSchedule && !IsAiVacationDay(employeeVacations, prev))
            {
                streak++;
                prev = prev.AddDays(-1);
            }
            return streak;
        }

        // --- Daily Selector: Soft Score ---
        private Guid ChooseBestScheduleId(
            List<Guid> candidateIds,
            DateTime day,
            Guid idEmployee,
            List<MovementDto> allMovements)
        {
            // Candidates that GetSchedule cannot resolve, or whose IdSchedules is empty, are
            // dropped; if none remain the result is Guid.Empty.
            var candidates = candidateIds
                .Select(GetSchedule)
                .Where(s => s != null && s.IdSchedules != Guid.Empty)
                .ToList();
            if (candidates.Count == 0) return Guid.Empty;

            Guid bestId = Guid.Empty;
            double bestScore = double.MaxValue;

            foreach (var s in candidates)
            {
                // GetCorrectSchedule writes the window and entry/exit dates onto the candidate
                // object itself, so movements are picked against this day's window.
                GetCorrectSchedule(day, s);

                var movs = allMovements
                    .Where(x => x.IdEmployee == idEmployee && x.Date >= s.StartOfDay && x.Date <= s.EndOfDay)
                    .OrderBy(x => x.Date)
                    .ToList();

                double score = ScoreScheduleAgainstMovements(s, movs);
                // Strict less-than keeps the earlier candidate on a tie.
                if (score < bestScore)
                {
                    bestScore = score;
                    bestId = s.IdSchedules;
                }
            }

            // The best candidate is kept only when its score is under 400. With no movements at
            // all, a candidate scores 180 * 1.5 + 180 * 0.5 + 90 = 450 and is rejected.
            return bestScore < 400 ? bestId : Guid.Empty;
        }

        /// <summary>
        /// Applies the same window and entry/exit arithmetic as the main loop's non-isento path,
        /// without the neighbour adjustments or the fixed break dates.
        /// </summary>
        private void GetCorrectSchedule(DateTime day, ScheduleDto s)
        {
            s.StartOfDay = day.Add(s.HourToChangeDay.TimeOfDay).AddDays(s.StartPreviousDay ? -1 : 0);
            s.EndOfDay = s.StartOfDay.Add(new TimeSpan(23, 59, 59));
            s.EntryHourDate = DomainLogicHelper.CorrectDate(s.EntryHour, s.StartOfDay, s.EndOfDay);
            s.StartEntryHourDate = s.EntryHourDate.Add(-s.StartEntryHour.TimeOfDay);
            s.StopEntryHourDate = s.EntryHourDate.Add(s.StopEntryHour.TimeOfDay);
            s.ExitHourDate = DomainLogicHelper.CorrectDate(s.ExitHour, s.StartOfDay, s.EndOfDay);
            s.StartExitHourDate = s.ExitHourDate.Add(-s.StartExitHour.TimeOfDay);
            s.StopExitHourDate = s.ExitHourDate.Add(s.StopExitHour.TimeOfDay);
        }

        private double ScoreScheduleAgainstMovements(ScheduleDto s, List<MovementDto> movs)
        {
            // The first movement is taken as entry and the last as exit, so a single movement
            // gives an entry but no exit.
            bool hasEntry = movs.Count > 0;
            bool hasExit = movs.Count > 1;
            DateTime? entry = hasEntry ? movs.First().Date : (DateTime?)null;
            DateTime? exit = hasExit ? movs.Last().Date : (DateTime?)null;

            // A missing entry or exit counts as 180 minutes of distance, and the entry distance
            // weighs three times as much as the exit's.
            double entryDist = entry.HasValue ? Math.Abs((s.EntryHourDate - entry.Value).TotalMinutes) : 180;
            double exitDist = exit.HasValue ? Math.Abs((s.ExitHourDate - exit.Value).TotalMinutes) : 180;
            double timeScore = entryDist * 1.5 + exitDist * 0.5;

            double scheduledHours = (s.ExitHourDate - s.EntryHourDate).TotalMinutes;
            // A schedule whose exit falls before its entry is treated as crossing midnight: entry
            // 22:00 and exit 06:00 give -960 + 1440 = 480 minutes.
            if (scheduledHours < 0) scheduledHours += TimeSpan.FromDays(1).TotalMinutes;
            double actualHours = 0;
            if (movs.Count >= 2)
                actualHours = (movs.Last().Date - movs.First().Date).TotalMinutes;
            if (actualHours < 0) actualHours += TimeSpan.FromDays(1).TotalMinutes;
            // With fewer than two movements the duration part is a flat 90.
            double hoursScore = movs.Count >= 2 ? Math.Abs(scheduledHours - actualHours) * 0.25 : 90;

            double breaksScore = movs.Count % 2 == 0 ? 0 : 120; // Incomplete punch (odd count) penalty

            double excess = 0;
            // Each gap between consecutive movements above 480 minutes adds 0.05 per extra minute,
            // so a 600-minute gap adds 6.
            for (int k = 1; k < movs.Count; k++)
            {
                double gap = (movs[k].Date - movs[k - 1].Date).TotalMinutes;
                excess += Math.Max(0, gap - 480) * 0.05; // discourage long internal gaps
            }

            // Example: entry 08:10 against 08:00 (15), exit on time at 17:00 (0), 540 scheduled
            // against 530 actual minutes (2.5), two movements (0) and one 530-minute gap (2.5)
            // total 20. A single on-time punch scores 0 + 90 + 90 + 120 = 300, still under the 400
            // cutoff.
            return timeScore + hoursScore + breaksScore + excess;
        }

        #endregion
    }
}
