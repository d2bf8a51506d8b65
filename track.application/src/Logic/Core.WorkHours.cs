/*
 * Computes and stores an employee's daily work summary from clock movements, schedules and
 * absences, and can add automatic exit movements when a day is left open. CalculateWorkHours and
 * CalculateWorkHoursDto pair entry and exit movements into worked time. They pass each paired date
 * through CheckMovementParameters, which snaps or clamps it to the schedule according to global
 * parameters. FillWorkResumeDtoWithMovements spreads the day's real movements over the ten M1–M10
 * slots by matching them to the times the schedule expects.
 * PersistRecalculatedWorkResumeForCurrentDay sets the absence text and then adds, updates or
 * deletes the stored summary. The absence helpers total absence time in different ways for
 * effective hours, expected-hour discounts and compensatory breaks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

namespace track.application.Logic
{
    ///<summary>
    /// Manages core logic of the application Enterprise & Employee Management     
    ///</summary>
    public partial class Core
    {
        /// <summary>
        /// Writes a recalculated day summary. The absence descriptions are applied first so that
        /// whatever gets saved carries them, with vacations included.
        /// </summary>
        private bool PersistRecalculatedWorkResumeForCurrentDay(EmployeesWorkResumeInformation employeesWorkResumeInformation, List<AbsenceWithReasonDto> listAbsencesOfDay, WorkResumeDto workResume, ScheduleDto schedule)
        {
            ApplyAbsenceDescriptions(workResume, listAbsencesOfDay, true);
            // The day is kept if minimum, effective or extra hours are non-zero, if the employee
            // is absent or on vacation, if the schedule is Isento, or if any movement falls
            // between StartOfDay and EndOfDay. For example, an all-zero day with no absence and no
            // movements is not saved.
            var shouldSave = !(workResume.MinWorkHoursTimeSpan.TotalMinutes == 0 && workResume.EfectiveWorkHoursTimeSpan.TotalMinutes == 0 && workResume.ExtraHoursTimeSpan.TotalMinutes == 0 && !workResume.IsOnAbsences && !workResume.IsOnVacancies && !schedule.Isento) || (employeesWorkResumeInformation.MovementsList.Count(x => x.Date >= schedule.StartOfDay && x.Date <= schedule.EndOfDay) > 0);
            // A new summary is only inserted when worth keeping. An existing one that is no longer
            // worth keeping is deleted rather than left with stale values.
            if (workResume.IsNew)
            {
                if (shouldSave)
                {
                    _logic.CrudService.Add(workResume);
                }   
            }
            else
            {
                if (shouldSave)
                {
                    _logic.CrudService.Update(workResume);
                }   
                else
                {
                    _logic.CrudService.Delete<WorkResumeDto>(workResume.IdWorkResume);
                }
            }

            // Returns true on every path; the result does not report whether anything was written.
            return true;
        }

        /// <summary>
        /// Builds four pipe-separated absence texts from approved absences. Vacations are appended
        /// only when the caller asks for them.
        /// </summary>
        public void ApplyAbsenceDescriptions(WorkResumeDto workResume, List<AbsenceWithReasonDto> listAbsencesOfDay, bool includeVacations = false)
        {
            // A null list is treated as empty, so all four descriptions become empty strings. An
            // absence counts only if it has a reason and is approved both normally and by a
            // superior.
            var approvedAbsences = (listAbsencesOfDay ?? new List<AbsenceWithReasonDto>())
                .Where(a => a.Reason != null && a.Absence.Approved && a.Absence.ApprovedBySuperior);

            // Hours and minutes are zero-padded to two digits, so an absence of 2 hours 5 minutes
            // is shown as "Name - 02:05". Several absences are joined as "A - 01:00 | B - 00:30".
            workResume.AbsenceDescription = string.Join(" | ", approvedAbsences.Select(a => $"{a.Reason.Name} - {a.Absence.Hours:D2}:{a.Absence.Minutes:D2}"));
            workResume.AbsenceDescriptionDetails = string.Join(" | ", approvedAbsences.Select(a => $"{a.Reason.Name} - {a.Absence.Hours:D2}:{a.Absence.Minutes:D2} ({a.Absence.Comments})"));
            workResume.AbsenceDescriptionCode = string.Join(" | ", approvedAbsences.Select(a => a.Reason.Code + " - " + a.Reason.Name));
            workResume.AbsenceDescriptionOnlyName = string.Join(" | ", approvedAbsences.Select(a => a.Reason.Name));

            // The vacation label is added only to AbsenceDescription; the other three texts never
            // mention vacations.
            if (includeVacations && workResume.IsOnVacancies)
            {
                workResume.AbsenceDescription = string.IsNullOrWhiteSpace(workResume.AbsenceDescription) ? Resources.Localization.Resx.Vacations : workResume.AbsenceDescription + " | " + Resources.Localization.Resx.Vacations;
            }
        }

        /// <summary>
        /// Fills M1–M10 with the day's real movement times. Each one goes into the slot whose
        /// expected schedule time is closest, and any unused slot gets the minimum date.
        /// </summary>
        public static void FillWorkResumeDtoWithMovements(ScheduleDto schedule, List<MovementDto> realMovementsList, WorkResumeDto workResume)
        {
            // Expected times come back sorted, so slot i stands for the i-th expected movement of
            // the schedule.
            var expectedMovements = GetExpectedMovements(schedule);
            var realMovements = realMovementsList
                .Select(m => m.Date)
                .OrderBy(d => d)
                .ToList();

            // The ten nullable slots map to the DTO properties M1 to M10. availableSlots marks
            // which of them have not yet been taken.
            DateTime?[] assignedMovements = new DateTime?[10]; // M1 to M10
            bool[] availableSlots = new bool[10];
            for (int i = 0; i < 10; i++) availableSlots[i] = true;
            
            // Real movements are processed in chronological order, and each one greedily takes the
            // nearest expected slot that is still free.
            foreach (var realDate in realMovements)
            {
                int bestSlot = -1;
                TimeSpan smallestDifference = TimeSpan.MaxValue;

                // Only the first ten expected movements are candidates. Slots beyond
                // expectedMovements.Count can be filled only by the fallback below.
                for (int i = 0; i < expectedMovements.Count && i < 10; i++)
                {
                    if (!availableSlots[i]) continue;

                    // Duration makes the distance absolute, so a movement 10 minutes early and one
                    // 10 minutes late are equally close.
                    var diff = (expectedMovements[i] - realDate).Duration();
                    if (diff < smallestDifference)
                    {
                        smallestDifference = diff;
                        bestSlot = i;
                    }
                }

                // Fallback: choose any free slot if none matched
                if (bestSlot == -1)
                {
                    // Reached when every expected slot is taken or none exist. The movement then
                    // goes to the lowest-numbered free slot.
                    for (int i = 0; i < 10; i++)
                    {
                        if (availableSlots[i])
                        {
                            bestSlot = i;
                            break;
                        }
                    }
                }

                // When all ten slots are taken, bestSlot stays -1 and the movement is dropped, so
                // at most ten movements are kept.
                if (bestSlot != -1 && bestSlot < 10)
                {
                    assignedMovements[bestSlot] = realDate;
                    availableSlots[bestSlot] = false;
                }
            }

            // Re-sort M1 → M10 by actual date
            var sortedActuals = assignedMovements
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .OrderBy(d => d)
                .ToList();

            // The greedy match can store a later movement in an earlier slot. With expected times
            // 09:00 and 13:00 and real times 12:00 and 12:30, 12:00 takes slot 1 and 12:30 takes
            // slot 0. This pass keeps the set of filled slots but rewrites their values in
            // ascending order, giving 12:00 then 12:30.
            int sortedIndex = 0;
            for (int i = 0; i < 10; i++)
            {
                if (assignedMovements[i].HasValue)
                {
                    assignedMovements[i] = sortedActuals[sortedIndex++];
                }
            }

            // Apply them to the DTO
            for (int i = 0; i < 10; i++)
            {
                // The properties are set by reflection using the names M1 to M10. If a name is not
                // found, the null-conditional call skips it silently.
                var property = typeof(WorkResumeDto).GetProperty($"M{i + 1}");
                var value = assignedMovements[i] ?? AppConstants.GetMinimunDate();
                property?.SetValue(workResume, value);
            }
        }

        /// <summary>
        /// Returns the times a schedule expects to be clocked, in ascending order. These are the
        /// day's entry, the entry and exit of each break not flagged ProccessTimeAndMovs, and the
        /// day's exit.
        /// </summary>
        public static List<DateTime> GetExpectedMovements(ScheduleDto schedule)
        {
            var movements = new List<DateTime>();
            
            movements.Add(schedule.EntryHourDate);
            
            if (schedule.BreaksList != null && schedule.BreaksList.Count > 0)
            {
                foreach (var breakItem in schedule.BreaksList)
                {
                    // Breaks with ProccessTimeAndMovs set add no expected movements. A schedule
                    // with two such breaks therefore yields only the entry and exit times.
                    if (!breakItem.ProccessTimeAndMovs)
                    {
                        movements.Add(breakItem.EntryHourDate);
                        movements.Add(breakItem.ExitHourDate);
                    }
                }
            }
            
            movements.Add(schedule.ExitHourDate);
            // Sorting keeps the list chronological even if the break times come out of order.
            movements.Sort();

            return movements;
        }

        /// <summary>
        /// Reports whether the employee has at least one absence processed on the given date whose
        /// reason is not a system fault. The start and stop bounds limit the repository query.
        /// </summary>
        public bool IsEmployeeOnAbsenceForDate(string idEmployee, DateTime date, DateTime start, DateTime stop, bool isento)
        {
            // The employee id must be a valid Guid, or Guid.Parse throws a FormatException.
            // Absences are fetched for the start–stop range and then narrowed to those whose
            // DateOfProccess falls on the same calendar day as date.
            var approvedAbsences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid>() { Guid.Parse(idEmployee) }, start, stop).Where(x => x.Absence.DateOfProccess.Date == date.Date).ToList();
            if (approvedAbsences != null && approvedAbsences.Count > 0)
            {
                for (var i = 0; i < approvedAbsences.Count; i++)
                {
                    // Absences whose reason counts as a system fault are skipped. A single other
                    // absence is enough to return true.
                    if (!DomainLogicHelper.IsSystemFault(approvedAbsences[i].Reason.IdReasons.ToString(), true))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports whether a vacation record exists for the employee on the given day. numberOfDays
        /// is taken from the first record found and stays 0 when there is none.
        /// </summary>
        public bool IsEmployeeOnVacations(string idEmployee, DateTime date, out int numberOfDays)
        {
            numberOfDays = 0;
            // The query runs from midnight of the date to SharedUtils.GetEndDay of it, so only
            // that calendar day is checked.
            var approvedVacationDaysList = _logic.VacationRepository.GetVacationListDto(new List<Guid>() { Guid.Parse(idEmployee) }, date.Date, SharedUtils.GetEndDay(date), 1);
            if (approvedVacationDaysList != null && approvedVacationDaysList.Count > 0)
            {
                numberOfDays = Convert.ToInt32(approvedVacationDaysList[0].NumberDays);
                return true;
            }
            return false;
        }

        /// <summary>
		/// Calculates working hours given a user's list of moviments
		/// </summary>
		/// <param name="moviments">User's moviments datatable</param>
		/// <param name="schedule">User's schedule</param>
		/// <returns></returns>
		public TimeSpan CalculateWorkHours(DataTable moviments, ScheduleDto schedule, bool driveHour)
        {
            // Only the time between each entry and the following exit counts. entryDate starts at
            // DateTime's default value and is overwritten by every entry movement.
            TimeSpan totalHours = TimeSpan.Zero;
            DateTime entryDate;
            entryDate = new DateTime();

            bool exitMovementExpected = true;

            foreach (DataRow dr in moviments.Rows)
            {
                // The ignoreMove column is optional. When it is missing, no row is skipped.
                if (moviments.Columns.Contains("ignoreMove") && Conversions.GetBool(dr["ignoreMove"], false))
                    continue;

                string movimentType = dr["movimentType"].ToString();
                // Each movement date is read with or without seconds as the parameter says, then
                // adjusted to the schedule before being paired.
                var movDateTime = CheckMovementParameters(Conversions.GetDateTime(dr["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);
                // A second entry with no exit in between replaces the first. Exits with no pending
                // entry are ignored, and a final entry without an exit adds nothing. For example,
                // entry 09:00, exit 13:00, entry 14:00, exit 18:00 gives 8 hours.
                if (DomainLogicHelper.IsEntryMovement(movimentType))
                {
                    exitMovementExpected = false;
                    entryDate = movDateTime;
                }
                else if (DomainLogicHelper.IsExitMovement(movimentType) && exitMovementExpected == false)
                {
                    exitMovementExpected = true;
                    totalHours += (movDateTime - entryDate);
                }
            }

            // When enabled, time spent on a break beyond its allowed length is credited as work.
            // This needs at least three rows for an exit–entry pair to exist after the first row.
            if (schedule != null && _logic.Parameters.ParametersDto.MovementsInBreakToleranceCountToWork && moviments.Rows.Count > 2)
            {
                // The scan starts at index 1, so the first row is never treated as a break exit.
                // Dates here are read raw, without CheckMovementParameters.
                for (int i = 1; i < moviments.Rows.Count - 1; i++)
                {
                    var currentMoviment = moviments.Rows[i]["movimentType"].ToString();
                    var nextMoviment = moviments.Rows[i + 1]["movimentType"].ToString();

                    if (DomainLogicHelper.IsExitMovement(currentMoviment) && DomainLogicHelper.IsEntryMovement(nextMoviment))
                    {
                        DateTime breakExitDateTime = Conversions.GetDateTime(moviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements); //No need to correct date, it's just inside schedule
                        DateTime breakEntryDateTime = Conversions.GetDateTime(moviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);//No need to correct date, it's just inside schedule

                        // The break is chosen from the break exit time. If no break matches, the
                        // pair adds nothing.
                        var employeeBreak = GetCorrectBreak(schedule, breakExitDateTime);

                        if (employeeBreak != null)
                        {
                            var workedBreakHours = breakEntryDateTime - breakExitDateTime;

                            if (workedBreakHours > employeeBreak.TsDuration)
                            {
                                TimeSpan extraHours = workedBreakHours - employeeBreak.TsDuration;

                                // The overrun is credited only when its length in minutes is below
                                // the minute-of-day of the break's StartEntryHourDate. For
                                // example, with a 60-minute break taken from 13:00 to 14:20, the
                                // 20-minute overrun is added if StartEntryHourDate is at 12:30,
                                // because 20 is less than 750.
                                if (extraHours.TotalMinutes < employeeBreak.StartEntryHourDate.TimeOfDay.TotalMinutes)
                                {
                                    totalHours = totalHours.Add(extraHours); //Add extra break hours as effective hours.
                                }
                            }
                        }
                    }
                }
            }

            // A drive hour adds a flat hour to the total.
            if (driveHour)
            {
                totalHours = totalHours.Add(TimeSpan.FromHours(1));
            }

            // Unlike the DTO version, this total goes through the effective-hours rounding.
            return TimeRoundingHelper.RoundEffectiveHours(_logic, totalHours);
        }

        /// <summary>
        /// The same entry/exit pairing and break-overrun credit as CalculateWorkHours, but over
        /// MovementDto objects. This version does not round the result and can double Saturday
        /// hours.
        /// </summary>
        public TimeSpan CalculateWorkHoursDto(List<MovementDto> movementsList, ScheduleDto schedule, bool driveHour)
        {
            TimeSpan totalHours = TimeSpan.Zero;
            DateTime entryDate;
            entryDate = new DateTime();

            bool exitMovementExpected = true;

            foreach (var movement in movementsList)
            {
                // Movements flagged IgnoreMove are skipped in pairing, and below they also rule
                // out any break pair they are part of.
                if (movement.IgnoreMove == true)
                    continue;

                var movimentType = movement.MovimentType;
                // GetCorrectMovementDate picks the movement's date with or without seconds. The
                // schedule adjustment is then applied just as in the DataTable version.
                var movDateTime = CheckMovementParameters(DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement), schedule);

                if (DomainLogicHelper.IsEntryMovement(movimentType))
                {
                    exitMovementExpected = false;
                    entryDate = movDateTime;
                }
                else if (DomainLogicHelper.IsExitMovement(movimentType) && exitMovementExpected == false)
                {
                    exitMovementExpected = true;
                    totalHours += (movDateTime - entryDate);
                }
            }

            // The list is walked in its given order, so the caller's ordering decides which
            // adjacent pairs count as breaks.
            if (schedule != null && _logic.Parameters.ParametersDto.MovementsInBreakToleranceCountToWork && movementsList.Count > 2)
            {
                for (int i = 1; i < movementsList.Count - 1; i++)
                {
                    var currentMoviment = movementsList[i];
                    var nextMoviment = movementsList[i + 1];

                    if (currentMoviment.IgnoreMove == true || nextMoviment.IgnoreMove == true)
                        continue;

                    var currentMovimentType = currentMoviment.MovimentType;
                    var nextMovimentType = nextMoviment.MovimentType;

                    if (DomainLogicHelper.IsExitMovement(currentMovimentType) && DomainLogicHelper.IsEntryMovement(nextMovimentType))
                    {
                        var breakExitDateTime = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, currentMoviment); //No need to correct date, it's just inside schedule
                        var breakEntryDateTime = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMoviment);//No need to correct date, it's just inside schedule

                        var employeeBreak = GetCorrectBreak(schedule, breakExitDateTime);
                        if (employeeBreak != null)
                        {
                            var workedBreakHours = breakEntryDateTime - breakExitDateTime;

                            if (workedBreakHours > employeeBreak.TsDuration)
                            {
                                TimeSpan extraHours = workedBreakHours - employeeBreak.TsDuration;

                                if (extraHours.TotalMinutes < employeeBreak.StartEntryHourDate.TimeOfDay.TotalMinutes)
                                {
                                    totalHours = totalHours.Add(extraHours); //Add extra break hours as effective hours.
                                }
                            }
                        }
                    }
                }
            }

            if (driveHour)
            {
                totalHours = totalHours.Add(TimeSpan.FromHours(1));
            }

            // The doubling applies to the whole total, including the drive hour and any break
            // credit. For example, 4 hours plus the drive hour on a Saturday becomes 10 hours.
            if (_logic.Parameters.ParametersDto.HoursOnSaturdayCountDouble)
            {
                if (schedule != null && schedule.Date.DayOfWeek == DayOfWeek.Saturday)
                {
                    totalHours = new TimeSpan(totalHours.Ticks * 2);
                }
            }


            return totalHours;
        }

        /// <summary>
        /// Adjusts a movement time to the schedule. Nothing is changed when there is no schedule,
        /// when the employee has none, or when the schedule is Isento.
        /// </summary>
        private DateTime CheckMovementParameters(DateTime movDate, ScheduleDto schedule)
        {
            if (schedule == null) //This situation should not occur; it can happen with old data.
            {
                return movDate;
            }

            if (schedule.EmployeeHasSchedule && !schedule.Isento)
            {
                // Clamps the time into the window from StartEntryHourDate to StopExitHourDate.
                // This runs first, so a clamped value can still be snapped by the rules below.
                if (_logic.Parameters.ParametersDto.WorkHoursOnlyInScheduleTime)
                {
                    if (movDate < schedule.StartEntryHourDate)
                        movDate = schedule.StartEntryHourDate;

                    if (movDate > schedule.StopExitHourDate)
                        movDate = schedule.StopExitHourDate;
                }

                // A time from EntryHourDate to StopEntryHourDate becomes EntryHourDate, and one
                // from StartExitHourDate to ExitHourDate becomes ExitHourDate. With entry 09:00
                // and stop entry 09:15, a 09:10 clock-in counts as 09:00.
                if (_logic.Parameters.ParametersDto.MovementsInToleranceCountToWork)
                {
                    if (movDate >= schedule.EntryHourDate && movDate <= schedule.StopEntryHourDate)
                        movDate = schedule.EntryHourDate;

                    if (movDate <= schedule.ExitHourDate && movDate >= schedule.StartExitHourDate)
                        movDate = schedule.ExitHourDate;
                }

                // A wider snap: the whole entry window (StartEntryHourDate to StopEntryHourDate)
                // maps to EntryHourDate, and the whole exit window maps to ExitHourDate. With both
                // flags on, the results agree, since the earlier snap already lands on the
                // schedule time.
                if (_logic.Parameters.ParametersDto.UseScheduleTimeIfMovementsInTolerancePeriod)
                {
                    if (movDate >= schedule.StartEntryHourDate && movDate <= schedule.StopEntryHourDate)
                        movDate = schedule.EntryHourDate;

                    if (movDate <= schedule.StopExitHourDate && movDate >= schedule.StartExitHourDate)
                        movDate = schedule.ExitHourDate;
                }
            }
            return movDate;

        }

        /// <summary>
        /// Calcula o tempo total de ausência de um trabalhador num determinado dia
        /// os dias de férias não fazem parte do calculo do tempo total de ausência.
        /// </summary>
        /// <param name="listAbsences">lista de ausências</param>
        /// <param name="discountHours">retorna as horas a descontar à jornada esperada</param>
        /// <param name="discountFromCompensatoryBreak">retorna as horas a descontar ao descanso compensatório</param>
        /// <returns></returns>
        public TimeSpan GetAbsencesTotalTimeForDay(List<AbsenceWithReasonDto> listAbsences, out TimeSpan discountHours, out TimeSpan discountFromCompensatoryBreak)
        {
            // The out values are zeroed before the empty check, so callers always receive defined
            // values.
            discountHours = TimeSpan.Zero;
            discountFromCompensatoryBreak = TimeSpan.Zero;
            TimeSpan total = TimeSpan.Zero;

            if (listAbsences == null || listAbsences.Count == 0)
            {
                return TimeSpan.Zero;
            }

            foreach (var abs in listAbsences)
            {
                // Each absence is turned into its hours and minutes; seconds are always zero.
                TimeSpan t = new TimeSpan(abs.Absence.Hours, abs.Absence.Minutes, 0);

                // Absences whose reason is the hours-balance identifier never add to the effective
                // total, though they can still add to the two discount totals.
                if (abs.Absence.Reason != AppIdentifiers.idReasonsHoursBalance)
                {
                    if (abs.Reason.CountToEffectiveHours)
                        total = total.Add(t);
                }

                // The three totals are independent. One absence can add to effective time, the
                // expected-hours discount and the compensatory-break discount all at once.
                if (abs.Reason.DiscountFromExpectedHours == 1)
                {
                    discountHours = discountHours.Add(t);
                }

                if (abs.Reason.DiscountFromCompensatoryBreak)
                {
                    discountFromCompensatoryBreak = discountFromCompensatoryBreak.Add(t);
                }
            }
            return total;
        }

        /// <summary>
        /// Calcula o tempo total de ausência de um trabalhador num determinado dia os dias de férias fazem parte do calculo.
        /// </summary>
        /// <param name="listAbsencesOfDay">lista de ausências</param>
        /// <returns></returns>
        public TimeSpan GetTotalAbsencesForDay(List<AbsenceWithReasonDto> listAbsencesOfDay)
        {
            // Sums only absences whose reason does not discount from expected hours. Null or empty
            // input gives zero.
            TimeSpan total = TimeSpan.Zero;

            if (listAbsencesOfDay == null || listAbsencesOfDay.Count == 0)
            {
                return TimeSpan.Zero;
            }

            foreach (var abs in listAbsencesOfDay)
            {
                // Absences without a reason are skipped. For example, absences of 01:30 and 02:00
                // with DiscountFromExpectedHours 0, plus one of 03:00 with value 1, total 3:30.
                if (abs.Reason != null && abs.Reason.DiscountFromExpectedHours == 0)
                    total = total.Add(new TimeSpan(abs.Absence.Hours, abs.Absence.Minutes, 0));
            }
            return total;
        }

        /// <summary>
        /// Closes a day whose last movement is an entry by adding an automatic exit. It returns
        /// true on every path, including when a duplicate blocks the insert.
        /// </summary>
        public bool AutomaticCloseDays(string idEmployee, DataTable dtMoviments, ScheduleDto schedule, bool driveHour)
        {
            // The table must have at least one row, because the last row is read directly. Nothing
            // happens unless that row is an entry and the employee has a schedule.
            if (DomainLogicHelper.IsEntryMovement(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["movimentType"].ToString()) && schedule.EmployeeHasSchedule)
            {
                // if employee forget to proccess out in the end of shift, proccess end time of conctract and save an audit registry in log
                if (schedule.Isento)
                {
                    // For Isento schedules the exit is placed where the expected hours would be
                    // met. The open final entry adds nothing to totalhours.
                    var totalhours = CalculateWorkHours(dtMoviments, schedule, driveHour);
                    if (schedule.TsExpectedWorkHours > totalhours)
                    {
                        // The shortfall's hours, minutes and seconds are added to the last
                        // movement's date. With 8 expected hours, 5 worked and a last entry at
                        // 14:00, the exit goes at 17:00.
                        TimeSpan spendHours = schedule.TsExpectedWorkHours - totalhours;
                        DateTime dat = Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]);
                        dat = dat.AddHours(spendHours.Hours);
                        dat = dat.AddMinutes(spendHours.Minutes);
                        dat = dat.AddSeconds(spendHours.Seconds);
                        // If a movement already exists at the computed time, nothing is added.
                        if (IsDuplicatedMoviment(dat, idEmployee))
                        {
                            return true;
                        }

                        AddMovementDto(dat, Guid.Parse(idEmployee), MovementSource.SystemAutomaticMovement, AppIdentifiers.idMovimentsTypeExitWork, null, "", false,
                            true, "Saída automática de horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0,
                            0, 0, true, "", null, null, -1, true, false,
                            true, -1, "", "", "", "",
                            "", false, "", false,
                            null, false, false, null, false);
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployee + ")!");
                    }
                }
                else
                {
                    // For other schedules, an exit is added only if the last movement came before
                    // the exit window opens.
                    if (Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]) < schedule.StartExitHourDate)
                    {
                        if (IsDuplicatedMoviment(schedule.ExitHourDate, idEmployee))
                        {
                            return true;
                        }

                        // When enabled, any task still open is closed before the attendance exit
                        // is added.
                        if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                        {
                            // Looks at the latest movement in the 24 hours ending one second
                            // before the scheduled exit. Only an exterior-work exit or a task
                            // start there counts as an open task.
                            var lastMoviment = _logic.MovementRepository.GetList(new List<Guid>() { Guid.Parse(idEmployee) }, schedule.ExitHourDate.AddDays(-1), schedule.ExitHourDate.AddSeconds(-1), true, false, 1, false).OrderByDescending(x => x.Date).FirstOrDefault();
                            if (lastMoviment != null)
                            {
                                var lastMovimentType = lastMoviment.MovimentType;
                                if (lastMovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || lastMovimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                                    // The task code comes from the latest movement in that window
                                    // that has a WorkCode. This window includes the scheduled exit
                                    // time itself.
                                    var lastTaskMoviment = _logic.MovementRepository.GetList(new List<Guid>() { Guid.Parse(idEmployee) }, schedule.ExitHourDate.AddDays(-1), schedule.ExitHourDate, true, false, 1, false).Where(x => string.IsNullOrEmpty(x.WorkCode) == false).OrderByDescending(x => x.Date).FirstOrDefault();
                                    if (lastTaskMoviment != null)
                                    {
                                        var taskId = lastTaskMoviment.WorkCode;

                                        // The task stop is placed one second before the exit, so
                                        // it sorts ahead of the automatic exit added next.
                                        var correctDate = schedule.ExitHourDate.AddSeconds(-1);

                                        if (!IsDuplicatedMoviment(correctDate, idEmployee))
                                        {
                                            AddMovementDto(correctDate, Guid.Parse(idEmployee),
                            MovementSource.SystemAutomaticMovement, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true,
                            "Fecho de tarefa automático com movimento de assiduidade",
                            _logic.EmployeeDetails.User.IdUsers, taskId, 1, null, "", 0, 0, 0, 0, true, "", null, null, -1, true, false,
                            true, -1, "", "", "", "", "", false, "", false, null, false, false, null, false);
                                        }
                                    }
                                }
                            }
                        }

                        // The attendance exit is added at the scheduled ExitHourDate, whether or
                        // not a task stop was written.
                        AddMovementDto(schedule.ExitHourDate, Guid.Parse(idEmployee), MovementSource.SystemAutomaticMovement, AppIdentifiers.idMovimentsTypeExitWork, null, "", false,
                            true, "Saída automática de horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0,
                            0, 0, true, "", null, null, -1, true, false,
                            true, -1, "", "", "", "",
                            "", false, "", false,
                            null, false, false, null, false);
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployee + ")!");
                    }
                }
            }

            // True is also returned when no automatic movement was needed.
            return true;
        }
    }
}
