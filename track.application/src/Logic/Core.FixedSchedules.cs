/*
 * Applies the daily absence rules for employees with a schedule: late entries, early exits, break
 * overruns, missed fixed-presence windows, a monthly cap on lateness and a minimum number of
 * punches. Each handler reads switches from _logic.Parameters.ParametersDto, or from the employee
 * settings for mandatory movements, then works out a time span and passes it to
 * CheckIfCanAddAbsence or addFaultToAbsences. Every handler receives the same shared state: the
 * day's movement list, listAbsencesOfDay, the running tsTotalAbsences passed by ref, and the
 * WorkResumeDto, whose Late flag and LateTimeTimeSpan some handlers also update. The handlers
 * other than the monthly-late and mandatory-movement ones skip vacation days, and they count
 * holidays only when HolidayAsNormalDayIfEmployeeHasSchedule is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Enforces the monthly lateness allowance, in minutes, and runs only when a limit above
        /// zero is set and today is already marked late. It adds today's late minutes to those
        /// stored for earlier days of the month. Past the limit it either charges a full-day fault
        /// or records the late span of today's first entry.
        /// </summary>
        private void HandleMaxLateMonth(Guid idEmployees, DateTime date, WorkResumeDto workResume, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.MaxLateMonth > 0 && workResume.Late)
            {
                // The range runs from midnight on the 1st to one second before today, so it holds
                // only earlier days. On the 1st the stop falls before the start.
                var sDateStart = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                var sDateStop = date.Date.AddSeconds(-1);
                var resume = _logic.WorkResumeRepository.GetWorkResumeAggregate(new List<Guid>() { idEmployees }, sDateStart, sDateStop,
                    false, false, false, false, false, false, false);
                // Seven false flags are passed to the repository. The code reads only each row's
                // LateTimeTimeSpan.
                var totalLateMonthInMinutes = resume.Sum(x => x.WorkResume.LateTimeTimeSpan.TotalMinutes) + workResume.LateTimeTimeSpan.TotalMinutes;
                if (totalLateMonthInMinutes > _logic.Parameters.ParametersDto.MaxLateMonth)
                {
                    if (_logic.Parameters.ParametersDto.AddFullDayAbsenceOnMaxLate)
                    {
                        var totalWithoutToday = totalLateMonthInMinutes - workResume.LateTimeTimeSpan.TotalMinutes;
                        // The full-day fault goes only to the day that crosses the limit. With a
                        // limit of 30, 25 earlier minutes and 10 today, the total is 35 and the
                        // total without today is 25, so the day is charged. On a later day the
                        // earlier total is already 35, which is not below 30, so no further full
                        // day is added.
                        if (totalWithoutToday < _logic.Parameters.ParametersDto.MaxLateMonth)
                        {
                            addFaultToAbsences(idEmployees, date, true, schedule.TsExpectedWorkHours, todayTimeMovementsList, schedule, listAbsencesOfDay,
                                     ref tsTotalAbsences, workResume);
                        }
                    }
                    else
                    {
                        // Without the full-day option, every day over the limit gets its late span
                        // recorded. Only the first entry movement in the list is examined, and the
                        // loop stops there either way.
                        foreach (var move in todayTimeMovementsList)
                        {
                            if (DomainLogicHelper.IsEntryMovement(move.MovimentType))
                            {
                                var movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, move);
                                if (movementDate <= schedule.EntryHourDate)
                                    break;
                                else
                                {
                                    // The late span runs from the scheduled entry hour to the
                                    // actual entry, with no tolerance applied.
                                    CheckIfCanAddAbsence(idEmployees, schedule.EntryHourDate, movementDate,
                                        AppIdentifiers.idReasonsLate, true, false, schedule, listAbsencesOfDay,
                                        ref tsTotalAbsences, workResume);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Charges a late first entry and an early last exit against the day's schedule. It also
        /// hands break movements to HandleBreakEntry and HandleBreakExit. Each side has its own
        /// switch: the first covers day start and end, the second covers breaks.
        /// </summary>
        private void HandleLateEntryOrEarlyExit(Guid idEmployee, WorkResumeDto workResume, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit || _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
            {
                if (schedule.EmployeeHasSchedule)
                {
                    // A holiday is processed like a normal day only when the holiday-as-workday
                    // parameter is on. The repeated EmployeeHasSchedule test is already true here.
                    if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                    {
                        // Skips schedules flagged Isento, vacation days and days with no
                        // movements.
                        if (!schedule.Isento && !workResume.IsOnVacancies && todayTimeMovementsList.Count > 0)
                        {
                            try
                            {
                                foreach (var mov in todayTimeMovementsList)
                                {
                                    // Ignored movements are skipped, but the positions below come
                                    // from IndexOf on the full list. If the first or last movement
                                    // is ignored, the start or end check does not fire for any
                                    // other movement.
                                    if (!mov.IgnoreMove)
                                    {
                                        var movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);

                                        // Only the movement at position 0 counts as the day's
                                        // start, and only if it is an entry.
                                        if (DomainLogicHelper.IsEntryMovement(mov.MovimentType) && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit && todayTimeMovementsList.IndexOf(mov) == 0)
                                        {
                                            // An entry that falls inside a fixed window is moved
                                            // to the window start. That part of the window is then
                                            // left to the fixed-schedule processing.
                                            AdjustForFixedSchedule(schedule, ref movementDate, isStart: true);

                                            if (movementDate > schedule.StopEntryHourDate)
                                            {
                                                // ToleranceCountToLateEntry decides whether the
                                                // tolerance time is charged. When it is set, the
                                                // fault starts at the nominal entry hour; otherwise
                                                // it starts at the end of the tolerance. For
                                                // example, with entry 09:00, tolerance end 09:10 and
                                                // arrival 09:25, the fault is 15 minutes without the
                                                // setting and 25 minutes with it.
                                                var totalFault = CheckIfCanAddAbsence(idEmployee,
                                                    _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? schedule.EntryHourDate : schedule.StopEntryHourDate, movementDate,
                                                    AppIdentifiers.idReasonsLate, true, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                // The late time is added only if nothing has already
                                                // marked the day late, so the first-entry lateness
                                                // is not counted twice.
                                                if (!workResume.Late && totalFault.TotalMinutes > 0)
                                                {
                                                    workResume.Late = true;
                                                    workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(totalFault);
                                                }
                                            }
                                        }
                                        else if (DomainLogicHelper.IsExitMovement(mov.MovimentType) && todayTimeMovementsList.IndexOf(mov) == todayTimeMovementsList.Count - 1 && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit)
                                        {
                                            // The last movement, if it is an exit, is moved to the
                                            // window stop when it falls inside a fixed window.
                                            AdjustForFixedSchedule(schedule, ref movementDate, isStart: false);

                                            if (movementDate < schedule.StartExitHourDate)
                                            {
                                                // This mirrors the late-entry case. The early span
                                                // runs from the exit to either the nominal exit hour
                                                // or the start of the exit tolerance, depending on
                                                // ToleranceCountToEarlyExit.
                                                CheckIfCanAddAbsence(idEmployee, movementDate,
                                                    _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? schedule.ExitHourDate : schedule.StartExitHourDate,
                                                    AppIdentifiers.idReasonsEarlyExit, false, true, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                            }
                                        }
                                        else if (mov.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
                                        {
                                            HandleBreakEntry(idEmployee, schedule, movementDate, mov, todayTimeMovementsList, workResume, listAbsencesOfDay, ref tsTotalAbsences);
                                        }
                                        else if (mov.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
                                        {
                                            HandleBreakExit(idEmployee, schedule, movementDate, workResume, listAbsencesOfDay, ref tsTotalAbsences);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception ends the loop after being logged. Absences already
                                // added for earlier movements stay in listAbsencesOfDay and
                                // tsTotalAbsences.
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error process daily extra hours: " + ex.Message);
                                AppLog.Log.Error("", ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies only when fixed-schedule faults are switched on. A movement strictly inside
        /// fixed window 1 or 2 is moved to that window's start for entries or its stop for exits.
        /// For example, with window 09:00–10:00, an entry at 09:20 becomes 09:00 and an exit at
        /// 09:20 becomes 10:00. A time exactly on a window edge is left as is.
        /// </summary>
        private void AdjustForFixedSchedule(ScheduleDto schedule, ref DateTime dateMoviment, bool isStart)
        {
            if (_logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule)
            {
                if (schedule.Fixed1 && dateMoviment > schedule.FixedStart1Date && dateMoviment < schedule.FixedStop1Date)
                {
                    dateMoviment = isStart ? schedule.FixedStart1Date : schedule.FixedStop1Date;
                }
                if (schedule.Fixed2 && dateMoviment > schedule.FixedStart2Date && dateMoviment < schedule.FixedStop2Date)
                {
                    dateMoviment = isStart ? schedule.FixedStart2Date : schedule.FixedStop2Date;
                }
            }
        }

        /// <summary>
        /// Checks a return from break. GetCorrectBreak picks the break matching the movement time,
        /// and nothing happens when none matches. Lateness against the break's return limit is
        /// checked first. Only if that records nothing is the time taken compared with the allowed
        /// break duration.
        /// </summary>
        private void HandleBreakEntry(Guid idEmployee, ScheduleDto schedule, DateTime dateMoviment, MovementDto movement, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            BreakDto breakDto = GetCorrectBreak(schedule, dateMoviment);
            if (breakDto != null)
            {
                AdjustForFixedSchedule(schedule, ref dateMoviment, isStart: true);

                bool hasLateFault = false;
                // Any fault recorded here sets Late and adds to LateTimeTimeSpan, even if the day
                // is already late. The first-entry check in HandleLateEntryOrEarlyExit adds only
                // when the day is not yet late.
                if (dateMoviment > breakDto.StopExitHourDate)
                {
                    var totalFault = CheckIfCanAddAbsence(idEmployee,
                        _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? breakDto.ExitHourDate : breakDto.StopExitHourDate, dateMoviment,
                        AppIdentifiers.idReasonsLate, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                    if (totalFault.TotalMinutes > 0)
                    {
                        workResume.Late = true;
                        workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(totalFault);
                        hasLateFault = true;
                    }
                }

                // The duration check needs the movement just before in the list to be an exit for
                // break. Otherwise there is no measured break length.
                if (!hasLateFault)
                {
                    var idxMove = todayTimeMovementsList.IndexOf(movement);
                    if (idxMove > 0)
                    {
                        if (todayTimeMovementsList[idxMove - 1].MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                        {
                            var oldDateMoviment = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, todayTimeMovementsList[idxMove - 1]);
                            var tsBreakTimeUsed = dateMoviment - oldDateMoviment;
                            // Only the excess over the allowed duration is charged, as a span
                            // ending at the return. For example, an exit at 12:00, a return at
                            // 13:20 and a 60-minute duration give 80 minutes used and a 12:20...
                            // more precisely a fault of 13:00–13:20. The return time may already
                            // have been moved by AdjustForFixedSchedule.
                            if (tsBreakTimeUsed > breakDto.TsDuration)
                            {
                                var totalFault = CheckIfCanAddAbsence(idEmployee,
                                    dateMoviment.AddMinutes(-(tsBreakTimeUsed - breakDto.TsDuration).TotalMinutes), dateMoviment,
                                    AppIdentifiers.idReasonsLate, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                if (totalFault.TotalMinutes > 0)
                                {
                                    workResume.Late = true;
                                    workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(totalFault);
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Checks a leave for break that comes too early. An exit before the break's
        /// StartEntryHourDate is charged up to either EntryHourDate or StartEntryHourDate,
        /// depending on ToleranceCountToEarlyExit. Lateness fields are not touched here.
        /// </summary>
        private void HandleBreakExit(Guid idEmployee, ScheduleDto schedule, DateTime dateMoviment, WorkResumeDto workResume, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            BreakDto breakDto = GetCorrectBreak(schedule, dateMoviment);
            if (breakDto != null)
            {
                AdjustForFixedSchedule(schedule, ref dateMoviment, isStart: false);

                if (dateMoviment < breakDto.StartEntryHourDate)
                {
                    CheckIfCanAddAbsence(idEmployee, dateMoviment,
                        _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? breakDto.EntryHourDate : breakDto.StartEntryHourDate,
                        AppIdentifiers.idReasonsEarlyExit, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                }
            }
        }

        /// <summary>
        /// Handles the one or two fixed windows in which the employee must be present, only when
        /// FaultInCaseOfMissingFixedSchedule is on. Days with movements are checked window by
        /// window against the punches. Days without any use the no-movement path.
        /// </summary>
        private void HandleFixedSchedules(List<MovementDto> todayTimeMovementsList, DateTime date, WorkResumeDto workResume, ScheduleDto schedule, Guid idEmployees, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (!workResume.IsOnVacancies && _logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule && schedule.EmployeeHasSchedule)
            {
                if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                {
                    if (todayTimeMovementsList.Count > 0)
                    {
                        if (schedule.Fixed1)
                        {
                            ProcessFixedSchedule(todayTimeMovementsList, schedule.FixedStart1Date, schedule.FixedStop1Date, idEmployees, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                        }
                        if (schedule.Fixed2)
                        {
                            ProcessFixedSchedule(todayTimeMovementsList, schedule.FixedStart2Date, schedule.FixedStop2Date, idEmployees, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                        }
                    }
                    else if (todayTimeMovementsList.Count == 0)
                    {
                        // With no movements and both windows defined, the whole expected day is
                        // charged as one full-day fault instead of two window faults.
                        if (schedule.Fixed1 && schedule.Fixed2)
                        {
                            addFaultToAbsences(idEmployees, date, true, schedule.TsExpectedWorkHours, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                        }
                        else
                        {
                            if (schedule.Fixed1)
                            {
                                ProcessFixedScheduleWithoutMovements(schedule.FixedStart1Date, schedule.FixedStop1Date, idEmployees, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            }
                            if (schedule.Fixed2)
                            {
                                ProcessFixedScheduleWithoutMovements(schedule.FixedStart2Date, schedule.FixedStop2Date, idEmployees, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Charges the parts of one fixed window in which the movements show the employee absent.
        /// The loop looks at entries and exits that fall inside the window or miss it entirely. If
        /// that finds no fault, a final check catches an absence that spans the whole window.
        /// </summary>
        private void ProcessFixedSchedule(List<MovementDto> todayTimeMovementsList, DateTime startFixedDate, DateTime stopFixedDate, Guid idEmployees, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            // A single movement cannot show presence across the window, so the whole window is
            // charged.
            if (todayTimeMovementsList.Count == 1)
            {
                CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
            }
            else
            {
                bool hasFault = false;
                for (var i = 0; i < todayTimeMovementsList.Count; i++)
                {
                    var mov = todayTimeMovementsList[i];
                    var dateMovimentToCheck = mov.Date;
                    var workingTime = _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements ? Conversions.IgnoreSeconds(dateMovimentToCheck) : dateMovimentToCheck;

                    if (DomainLogicHelper.IsEntryMovement(mov.MovimentType))
                    {
                        // An entry strictly inside the window means the employee arrived after the
                        // window started. The gap before it is charged.
                        if (workingTime > startFixedDate && workingTime < stopFixedDate)
                        {
                            // The gap starts at the first movement after the window start and at
                            // least one second before this entry, or else at the window start.
                            // This filter compares raw Date values, while the entry side uses the
                            // seconds-adjusted time.
                            var prevousMov = todayTimeMovementsList.Where(m => m.Date > startFixedDate && m.Date <= dateMovimentToCheck.AddSeconds(-1)).ToList();
                            DateTime startPoint = startFixedDate;
                            if (prevousMov != null && prevousMov.Count > 0)
                                startPoint = prevousMov[0].Date;

                            var totalFault = CheckIfCanAddAbsence(idEmployees, startPoint, workingTime, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                                schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            if (totalFault.TotalMinutes > 0)
                            {
                                hasFault = true;
                            }
                        }
                        else if (i == 0 && workingTime > stopFixedDate)
                        {
                            // If the first movement is an entry after the window stop, the
                            // employee arrived only after the window ended, so the whole window is
                            // charged.
                            var totalFault = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                                        schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            if (totalFault.TotalMinutes > 0)
                            {
                                hasFault = true;
                            }
                        }
                    }
                    else if (DomainLogicHelper.IsExitMovement(mov.MovimentType))
                    {
                        if (workingTime > startFixedDate && workingTime < stopFixedDate)
                        {
                            // An exit inside the window is charged up to the first later movement
                            // before the window stop, or else up to the stop. For example, with
                            // window 09:00–10:00, an exit at 09:40 and a return at 11:00, the
                            // fault is 09:40–10:00.
                            var nextMov = todayTimeMovementsList.Where(m => m.Date >= dateMovimentToCheck.AddSeconds(1) && m.Date < stopFixedDate).ToList();
                            DateTime stopPoint = stopFixedDate;
                            if (nextMov != null && nextMov.Count > 0)
                            {
                                stopPoint = nextMov[0].Date;
                                // When a later movement inside the window ends the gap, the index
                                // advances. The following list entry is then skipped by the loop.
                                i++;
                            }

                            var totalFault = CheckIfCanAddAbsence(idEmployees, workingTime, stopPoint, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                                schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            if (totalFault.TotalMinutes > 0)
                            {
                                hasFault = true;
                            }
                        }
                        else if (i == todayTimeMovementsList.Count - 1 && workingTime < startFixedDate)
                        {
                            // If the last movement is an exit before the window starts, the
                            // employee left before the window, so the whole window is charged.
                            var totalFault = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                                        schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            if (totalFault.TotalMinutes > 0)
                            {
                                hasFault = true;
                            }
                        }
                    }

                }

                // This catches an employee who was out for the whole window. The last movement in
                // list order at or before the start must be an exit, and the first at or after the
                // stop must be an entry. For example, with window 09:00–10:00, an exit at 08:50
                // and a return at 10:10, the fault is 09:00–10:00.
                if (!hasFault)
                {
                    var lstInside = todayTimeMovementsList.Where(m => m.Date <= startFixedDate).ToList();
                    if (lstInside != null && lstInside.Count > 0)
                    {
                        var lastMove = lstInside[lstInside.Count - 1].MovimentType;
                        var lstafter = todayTimeMovementsList.Where(m => m.Date >= stopFixedDate).ToList();
                        if (lstafter != null && lstafter.Count > 0)
                        {
                            var firstAfterMove = lstafter[0].MovimentType;
                            if (DomainLogicHelper.IsExitMovement(lastMove) && DomainLogicHelper.IsEntryMovement(firstAfterMove))
                                CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                                         schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used for a day with no movements and only one fixed window. The whole window is tried
        /// first.
        /// </summary>
        private void ProcessFixedScheduleWithoutMovements(DateTime startFixedDate, DateTime stopFixedDate, Guid idEmployees, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            var totalFault = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate,
                           AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                           schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
            // A zero result means the whole window was not charged. Each existing absence of the
            // day that starts or ends strictly inside the window then gets the uncovered edge
            // charged. For example, with window 14:00–18:00 and an absence 14:00–16:00, only the
            // end is inside, so 16:00–18:00 is charged.
            if (totalFault.TotalMinutes == 0)
            {
                foreach (var abs in listAbsencesOfDay)
                {
                    if (startFixedDate < abs.Absence.StartDate && abs.Absence.StartDate < stopFixedDate)
                        CheckIfCanAddAbsence(idEmployees, startFixedDate, abs.Absence.StartDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                           schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                    if (startFixedDate < abs.Absence.EndDate && abs.Absence.EndDate < stopFixedDate)
                        CheckIfCanAddAbsence(idEmployees, abs.Absence.EndDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false,
                           schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                }
            }
        }

        /// <summary>
        /// Applies to days with exactly two movements, that is, one entry and one exit with no
        /// break punches. Each break not flagged ProccessTimeAndMovs that lies entirely between the
        /// two movements is charged as a fault.
        /// </summary>
        public void HandleAddAbsenceIfNoBreakMovements(Guid idEmployees, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.AddAbsenceIfNoBreakMovements && todayTimeMovementsList.Count == 2)
            {
                if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                {
                    if (!workResume.IsOnVacancies && schedule.EmployeeHasSchedule)
                    {
                        var move1 = todayTimeMovementsList[0].Date;
                        var move2 = todayTimeMovementsList[1].Date;
                        foreach (var breakDto in schedule.BreaksList)
                        {
                            if (!breakDto.ProccessTimeAndMovs && move1 < breakDto.EntryHourDate && move2 > breakDto.ExitHourDate)
                            {
                                // The charge starts at the break's EntryHourDate. It lasts
                                // TsDuration when the break window is wider than the duration,
                                // otherwise it runs to ExitHourDate. For example, a break window
                                // of 12:00–14:00 with a 60-minute duration is charged 12:00–13:00.
                                CheckIfCanAddAbsence(idEmployees, breakDto.EntryHourDate, (breakDto.TsInterval > breakDto.TsDuration ? breakDto.EntryHourDate.Add(breakDto.TsDuration) : breakDto.ExitHourDate),
                                             AppIdentifiers.idReasonsFault, checkBreakForLate: false, checkBreakForEarlyExit: false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Charges the part of a break that goes beyond its allowed duration. Breaks are taken from
        /// each exit followed by an entry in the middle of the day. Errors are logged and ignored,
        /// so absences added before a failure stay.
        /// </summary>
        public void HandleAddAbsenceIfBreakLongerThanDuration(Guid idEmployees, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            try
            {
                if (_logic.Parameters.ParametersDto.AddAbsenceIfBreakLongerThanDuration)
                {
                    if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                    {
                        if (!workResume.IsOnVacancies && schedule.EmployeeHasSchedule && todayTimeMovementsList.Count > 2)
                        {
                            // The loop starts at the second movement and stops before the last.
                            // The day's first movement is never taken as a break exit, and every
                            // pair has a following entry.
                            for (var i = 1; i < todayTimeMovementsList.Count - 1; i++)
                            {
                                var mov = todayTimeMovementsList[i];
                                var nextMov = todayTimeMovementsList[i + 1];

                                if (!mov.IgnoreMove && DomainLogicHelper.IsExitMovement(mov.MovimentType) && DomainLogicHelper.IsEntryMovement(nextMov.MovimentType))
                                {
                                    var movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                                    var movementDateNext = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);
                                    BreakDto breakDto = GetCorrectBreak(schedule, movementDate);
                                    if (breakDto != null)
                                    {
                                        var tsBreakTimespan = (movementDateNext - movementDate);
                                        if (tsBreakTimespan > breakDto.TsDuration)
                                        {
                                            // Only the excess over the allowed duration is
                                            // charged.
                                            var diff = tsBreakTimespan - breakDto.TsDuration;

                                            DateTime start, stop;
                                            // The excess goes to the end that strays further from
                                            // the break window. breakStart is how far the exit is
                                            // from the break's EntryHourDate, and breakStop is how
                                            // far the return is from its ExitHourDate. For
                                            // example, with break 12:00–13:00, a 60-minute
                                            // duration, an exit at 11:30 and a return at 13:00,
                                            // the excess is 30 minutes. breakStart is 30 and
                                            // breakStop is 0, so 11:30–12:00 is charged.
                                            var breakStart = (breakDto.EntryHourDate - movementDate).Duration();
                                            var breakStop = (movementDateNext - breakDto.ExitHourDate).Duration();

                                            if (breakStart > breakStop)
                                            {
                                                start = movementDate; stop = movementDate.Add(diff);
                                            }
                                            else
                                            {
                                                start = movementDateNext.Add(-diff); stop = movementDateNext;
                                            }

                                            CheckIfCanAddAbsence(idEmployees, start, stop,
                                                         AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

        }

        /// <summary>
        /// Charges missing punches when the employee settings require two or four movements. The
        /// two-movement rule is checked first, so the four-movement rule applies only when the
        /// two-movement one is off.
        /// </summary>
        public void HandleMandatoryMovements(Guid idEmployees, EmployeeParameterSettings employeeParameters, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            if (schedule.EmployeeHasSchedule)
            {
                if (employeeParameters.MandatoryToMake2Movements)
                {
                    if (todayTimeMovementsList.Count == 1)
                    {
                        // One movement where two are required charges the second half of the
                        // expected hours, ending at the scheduled exit. For example, 8 expected
                        // hours with exit at 17:00 give 13:00–17:00.
                        var tsHalfHours = TimeSpan.FromTicks(schedule.TsExpectedWorkHours.Ticks / 2);
                        var start = schedule.ExitHourDate.AddMinutes(-tsHalfHours.TotalMinutes);
                        CheckIfCanAddAbsence(idEmployees, start, schedule.ExitHourDate, AppIdentifiers.idReasonsFault, false, false,
                                 schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                    }
                }
                else if (employeeParameters.MandatoryToMake4Movements)
                {
                    if (todayTimeMovementsList.Count == 1)
                    {
                        // One movement where four are required charges the whole scheduled day.
                        // The expected hours are passed as an extra argument.
                        CheckIfCanAddAbsence(idEmployees, schedule.EntryHourDate, schedule.ExitHourDate, AppIdentifiers.idReasonsFault, false, false,
                                 schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume, schedule.TsExpectedWorkHours);
                    }
                    else if (todayTimeMovementsList.Count == 2 || todayTimeMovementsList.Count == 3)
                    {
                        // Two or three movements where four are required charge the same half-day
                        // span as the two-movement rule. Four or more movements charge nothing
                        // here.
                        var tsHalfHours = TimeSpan.FromTicks(schedule.TsExpectedWorkHours.Ticks / 2);
                        var start = schedule.ExitHourDate.AddMinutes(-tsHalfHours.TotalMinutes);
                        CheckIfCanAddAbsence(idEmployees, start, schedule.ExitHourDate, AppIdentifiers.idReasonsFault, false, false,
                                 schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                    }
                }
            }

        }

    }
}
