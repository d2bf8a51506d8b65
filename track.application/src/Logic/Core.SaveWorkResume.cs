/*
 * Builds and persists one employee's daily work summary, and can add automatic exit movements when
 * a day was left open. AutomaticCloseDaysDto writes exit (and optionally task-stop) movements
 * through AddMovementDto. CalculateBreakHours and GetCorrectBreak are helpers that measure break
 * time and pick the schedule break nearest a movement. SaveWorkResume adjusts effective, extra and
 * absence time through a fixed sequence of handlers, then adds, updates or deletes the
 * WorkResumeDto through _logic.CrudService. The handlers share the workResume object and a
 * tsTotalAbsences value passed by ref, so each one sees what the earlier ones changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Services;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources;
using static track.domain.AppIdentifiers;
using static track.domain.Constants.AppConstants;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Acts only when the last movement is an entry and the employee has a schedule. When
        /// schedule.Isento is set, it places one exit after the last entry at a distance equal to
        /// the missing expected hours. Otherwise it places the exit at schedule.ExitHourDate, first
        /// stopping an open task when AutomaticCloseTask is enabled.
        /// </summary>
        public void AutomaticCloseDaysDto(
              Guid idEmployees,
              List<MovementDto> movementsList,
              ScheduleDto schedule,
              bool driveHour
              )
        {
            //Only movements with integer names (work codes) are relevant. 
            //Service trips come from external programs and so have strings as names
            List<MovementDto> movementsListOnlyWorkCodes = movementsList
                .Where(x => int.TryParse(x.WorkCode, out int wc) && wc >= -1 && wc <= 10)
                .ToList();

            // Taken from the full, unfiltered list and by position, so the list's order decides
            // which movement counts as last; an empty list ends the method here.
            MovementDto movementLast = movementsList.LastOrDefault();

            if (movementLast == null)
            {
                return;
            }

            if (DomainLogicHelper.IsEntryMovement(movementLast.MovimentType) && schedule.EmployeeHasSchedule == true)
            {
                if (schedule.Isento)
                {
                    // Example: expected 8h, calculated 6h30m, last entry 14:00, so the missing
                    // 1h30m places the exit at 15:30; nothing is added when the worked time
                    // already meets the expected time.
                    TimeSpan calculateWorkHoursTs = CalculateWorkHoursDto(movementsListOnlyWorkCodes, schedule, driveHour);

                    if (schedule.TsExpectedWorkHours > calculateWorkHoursTs)
                    {
                        TimeSpan tsMissingWorkHours = schedule.TsExpectedWorkHours - calculateWorkHoursTs;
                        // Only the Hours, Minutes and Seconds components are added, so a
                        // difference of a day or more contributes only its remainder past whole
                        // days.
                        DateTime tsMissingWorkHoursTime = movementLast.Date.AddHours(tsMissingWorkHours.Hours).AddMinutes(tsMissingWorkHours.Minutes).AddSeconds(tsMissingWorkHours.Seconds);

                        // The exit is written only when IsDuplicatedMoviment reports no existing
                        // movement at that time for this employee, so repeated runs do not stack
                        // exits.
                        if (!IsDuplicatedMoviment(tsMissingWorkHoursTime, idEmployees.ToString(), false))
                        {
                            AddMovementDto(tsMissingWorkHoursTime, idEmployees, MovementSource.AutomaticExit, idMovimentsTypeExitWork, null, "", false, true, "Saída automática de horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null, false);
                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployees + ")!");
                        }
                    }
                }
                else
                {
                    // The automatic exit is added only when the last movement is earlier than
                    // StartExitHourDate and no movement already sits at ExitHourDate.
                    if (movementLast.Date < schedule.StartExitHourDate
                              && !IsDuplicatedMoviment(schedule.ExitHourDate, idEmployees.ToString(), false))
                    {
                        if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                        {
                            // Looks back over the 24 hours ending one second before the scheduled
                            // exit and takes the latest movement; an exterior-work exit or a task
                            // start there means a task was left open.
                            MovementDto lastMovement = _logic.MovementRepository.GetList(new List<Guid>() { idEmployees }, schedule.ExitHourDate.AddDays(-1), schedule.ExitHourDate.AddSeconds(-1), true, false, 1)
                                  .OrderByDescending(x => x.Date).FirstOrDefault();

                            if (lastMovement != null && (lastMovement.MovimentType == idMovimentsTypeExitToExteriorWork || lastMovement.MovimentType == idMovimentsTypeTaskStart))
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");

                                // This query includes ExitHourDate itself and keeps only movements
                                // with a work code, so the stop movement reuses the most recent
                                // code; without one, no task stop is written.
                                MovementDto lastWorkCodeMovement = _logic.MovementRepository.GetList(new List<Guid>() { idEmployees }, schedule.ExitHourDate.AddDays(-1), schedule.ExitHourDate, true, false, 1)
                                    .Where(x => !string.IsNullOrEmpty(x.WorkCode))
                                    .OrderByDescending(x => x.Date)
                                    .FirstOrDefault();

                                if (lastWorkCodeMovement != null)
                                {
                                    string workCode = lastWorkCodeMovement.WorkCode;
                                    // One second before the scheduled exit, so the task stop sorts
                                    // ahead of the work exit added at ExitHourDate. Example: exit
                                    // 18:00 gives a stop at 17:59:59.
                                    DateTime tsGeneratedOutMovementTime = schedule.ExitHourDate.AddSeconds(-1);

                                    //Generate exit move
                                    if (!IsDuplicatedMoviment(tsGeneratedOutMovementTime, idEmployees.ToString(), false))
                                    {
                                        AddMovementDto(tsGeneratedOutMovementTime, idEmployees, MovementSource.AutomaticExit, idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático com movimento de assiduidade", _logic.EmployeeDetails.User.IdUsers, workCode, 1, null, "", 0, 0, 0, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null, false);
                                    }
                                }
                            }
                        }

                        // Added whether or not a task stop was written, using work code "0" like
                        // the Isento branch.
                        AddMovementDto(schedule.ExitHourDate, idEmployees, MovementSource.AutomaticExit, idMovimentsTypeExitWork, null, "", false, true, "Saída automática de horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null, false);
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployees + ")!");
                    }
                }
            }
        }


        /// <summary>
        /// Resets BreakHoursTimeSpan and walks the movements in list order, pairing each exit with
        /// the next entry. Example: exit 12:30, entry 13:15 adds 45 minutes. An entry with no
        /// pending exit adds nothing, a second exit replaces the pending time, and a trailing exit
        /// adds nothing.
        /// </summary>
        public void CalculateBreakHours(WorkResumeDto workResume, List<MovementDto> todayTimeMovementsList)
        {
            workResume.BreakHoursTimeSpan = TimeSpan.Zero;

            // The default value is never used in a sum, because hasEntry is true only after an
            // exit has set this time.
            DateTime tsDateOut = new DateTime();
            bool hasEntry = false;

            foreach (MovementDto movementDto in todayTimeMovementsList)
            {

                // Movements flagged IgnoreToBreakTime are skipped entirely, so they neither open
                // nor close a gap.
                if (!movementDto.IgnoreToBreakTime)
                {

                    // Gaps use the time returned by GetCorrectMovementDate under the
                    // IgnoreSecondsOfMovements setting, not the raw Date.
                    DateTime tsDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movementDto);

                    if (DomainLogicHelper.IsEntryMovement(movementDto.MovimentType))
                    {
                        if (hasEntry)
                        {
                            workResume.BreakHoursTimeSpan += tsDate - tsDateOut;
                        }

                        hasEntry = false;
                    }
                    else if (DomainLogicHelper.IsExitMovement(movementDto.MovimentType))
                    {
                        hasEntry = true;
                        tsDateOut = tsDate;
                    }
                }
            }
        }

        /// <summary>
        /// Get the break timing of the plan to calculate the break time of the statement based on the break start or end entry of the moves.
        /// </summary>
        /// <param name="schedule"></param>
        /// <param name="dateMoviment"></param>
        /// <returns></returns>
        public BreakDto GetCorrectBreak(ScheduleDto schedule, DateTime dateMoviment)
        {
            // Breaks flagged ProccessTimeAndMovs are left out of every rule below.
            var breakList = schedule.BreaksList.Where(x => !x.ProccessTimeAndMovs).ToList();

            if (breakList.Count == 1)
            {
                BreakDto singleBreak = breakList[0];

                // Example: window 12:00–14:00; a movement at 14:45 is 45 minutes from the end and
                // returns the break, while 15:30 is 210 and 90 minutes away and returns null.
                double diffStart = Math.Abs((singleBreak.StartEntryHourDate - dateMoviment).TotalMinutes);
                double diffEnd = Math.Abs((singleBreak.StopExitHourDate - dateMoviment).TotalMinutes);

                if (diffStart > 60 && diffEnd > 60)
                {
                    return null;
                }

                return singleBreak;
            }

            // With zero or several breaks, the first whose StartEntryHourDate–StopExitHourDate
            // window contains the movement (bounds inclusive) wins.
            var breakData = breakList.Where(br => dateMoviment >= br.StartEntryHourDate && dateMoviment <= br.StopExitHourDate);

            if (breakData.Any())
            {
                return breakData.First();
            }

            // Falls back to the break whose EntryHourDate or ExitHourDate is closest; an empty
            // list gives null. Example: breaks 10:00–10:15 and 12:00–13:00 with a movement at
            // 11:00 give distances of 45 and 60 minutes, so the first break is chosen.
            return breakList
                .Select(br => new
                {
                    Break = br,
                    EntryDifference = Math.Abs((br.EntryHourDate - dateMoviment).TotalMinutes),
                    ExitDifference = Math.Abs((br.ExitHourDate - dateMoviment).TotalMinutes)
                })
                .OrderBy(x => Math.Min(x.EntryDifference, x.ExitDifference))
                .ThenBy(x => x.ExitDifference) // if the entry difference is less than the exit difference it is because the movement is at the beginning of the time interval. In that case, do not round up, leave the entry time.
                .Select(x => x.Break)
                .FirstOrDefault();
        }

        /// <summary>
        /// Save the work summary for an employee.
        /// </summary>
        public bool SaveWorkResume(
              EmployeesWorkResumeInformation employeesWorkResumeInformation,
              List<AbsenceWithReasonDto> listAbsencesOfDay,
              WorkResumeDto workResume,
              DateTime date,
              List<MovementDto> todayTimeMovementsList,
              TimeSpan discountFromCompensatoryBreakTime,
              bool halfHoliday,
              ScheduleDto schedule,
              TimeSpan tsTotalAbsences,
              bool hasSystemFault)
        {
            // A future date returns false with nothing changed; every other path returns true.
            if (date > DateTime.Now)
            {
                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Save work resume skiped because date (" + date + ") > DateTime.Now (" + DateTime.Now + ")");
                return false;
            }


            // Late time is subtracted only when effective hours equal the minimum hours, floored
            // at zero. Example: both 8h with 20 minutes late gives 7h40m; lateness of 8h or more
            // gives zero.
            if (
                   _logic.Parameters.ParametersDto.AlwaysDiscountLateTime == true
                && workResume.MinWorkHoursTimeSpan == workResume.EfectiveWorkHoursTimeSpan)
            {
                if (workResume.LateTimeTimeSpan < workResume.EfectiveWorkHoursTimeSpan)
                {
                    workResume.EfectiveWorkHoursTimeSpan -= workResume.LateTimeTimeSpan;
                }
                else
                {
                    workResume.EfectiveWorkHoursTimeSpan = TimeSpan.Zero;
                }

            }

            // Decided before any adjustment below and kept to the end, where it chooses between
            // add, update and delete. Any movement between StartOfDay and EndOfDay forces true
            // even when all values are zero.
            bool hasWorkResume = !(workResume.MinWorkHoursTimeSpan.TotalMinutes == 0 &&
                 workResume.EfectiveWorkHoursTimeSpan.TotalMinutes == 0 &&
                 workResume.ExtraHoursTimeSpan.TotalMinutes == 0 &&
                 !workResume.IsOnAbsences &&
                 !workResume.IsOnVacancies &&
                 !schedule.Isento &&
                 !workResume.Late &&
                 !workResume.Fault) ||
              employeesWorkResumeInformation.MovementsList.Where(x => x.Date >= schedule.StartOfDay && x.Date <= schedule.EndOfDay).Count() > 0;

            bool employeeHasIgnoreExtraHoursActive = (bool)employeesWorkResumeInformation.Employee.IgnoreExtraHours;
            // Priority order: the employee's own ignore flag, then the hide-on-scheduled-days
            // parameter, and only then the tolerance and discount rules.
            if (employeeHasIgnoreExtraHoursActive)
            {
                // if the employee is ignoring the extra hours, set the value to 0
                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
            }
            else if (_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule &&
                schedule.EmployeeHasSchedule)
            {
                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
            }
            else
            {
                // Tolerance rules are skipped for one-move-a-day employees, whose extra hours are
                // kept as received.
                if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay == false)
                {
                    ApplyExtraHoursDiscountTolerance(workResume, halfHoliday, schedule, todayTimeMovementsList);
                    RemoveToleranceTimeFromExtraHours(workResume, halfHoliday, schedule, todayTimeMovementsList);

                    // Minimum threshold in minutes: with 30, a 20-minute extra becomes zero while
                    // 40 minutes is kept.
                    if (_logic.Parameters.ParametersDto.MinExtraHoursWorkDays > 0)
                    {
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes < _logic.Parameters.ParametersDto.MinExtraHoursWorkDays)
                        {
                            workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
                        }
                    }

                    // Runs after the minimum check, so both can apply. With 15, 50 minutes becomes
                    // 35, and 10 minutes becomes zero rather than negative.
                    if (_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours > 0)
                    {
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes < _logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours)
                        {
                            workResume.ExtraHoursTimeSpan = TimeSpan.Zero;

                        }
                        else
                        {
                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours));
                        }
                    }
                }
            }


            if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay == false)
            {
                // The order matters: each handler may register absence time and grow
                // tsTotalAbsences by ref, and later handlers and the shortfall calculation below
                // see that total.
                HandleMandatoryMovements(employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.EmployeeParameters, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                HandleMaxLateMonth(employeesWorkResumeInformation.Employee.IdEmployees, date, workResume, schedule, todayTimeMovementsList, listAbsencesOfDay, ref tsTotalAbsences);
                HandleLateEntryOrEarlyExit(employeesWorkResumeInformation.Employee.IdEmployees, workResume, schedule, todayTimeMovementsList, listAbsencesOfDay, ref tsTotalAbsences);
                HandleFixedSchedules(todayTimeMovementsList, date, workResume, schedule, employeesWorkResumeInformation.Employee.IdEmployees, listAbsencesOfDay, ref tsTotalAbsences);
                HandleAddAbsenceIfNoBreakMovements(employeesWorkResumeInformation.Employee.IdEmployees, todayTimeMovementsList, workResume, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                HandleAddAbsenceIfBreakLongerThanDuration(employeesWorkResumeInformation.Employee.IdEmployees, todayTimeMovementsList, workResume, schedule, listAbsencesOfDay, ref tsTotalAbsences);
            }

            if (workResume.Fault)
            {
                // On a half holiday the minimum hours are passed as the span; otherwise zero is
                // passed together with !halfHoliday set to true.
                addFaultToAbsences(
                      employeesWorkResumeInformation.Employee.IdEmployees,
                      date,
                      !halfHoliday,
                      (halfHoliday ? workResume.MinWorkHoursTimeSpan : TimeSpan.Zero),
                      todayTimeMovementsList,
                      schedule,
                      listAbsencesOfDay,
                      ref tsTotalAbsences,
                      workResume);
            }
            else if (
                   _logic.Parameters.ParametersDto.AbsenceInNotFullWork &&
                   workResume.EfectiveWorkHoursTimeSpan < workResume.MinWorkHoursTimeSpan &&
                   !schedule.MonthIsento
                   )
            {
                // Shortfalls count on normal days, on holidays treated as normal days for
                // scheduled employees, and on half holidays.
                if (
                      !workResume.IsHoliday ||
                      (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) ||
                      (workResume.IsHoliday && halfHoliday)
                   )
                {
                    bool validateFaultByDifference = true;

                    // Example: minimum 8h, effective 6h, day absences 1h and no accumulated
                    // absences give a 1h shortfall; a result of zero or less records nothing.
                    TimeSpan tsValueForFault = (workResume.MinWorkHoursTimeSpan - workResume.EfectiveWorkHoursTimeSpan - GetTotalAbsencesForDay(listAbsencesOfDay) - tsTotalAbsences);

                    if (tsValueForFault.TotalMinutes > 0)
                    {
                        // MaxAbsencesWorkDays acts as a tolerance in minutes: with 15, a 10-minute
                        // shortfall is ignored and a 60-minute one is recorded.
                        if (_logic.Parameters.ParametersDto.MaxAbsencesWorkDays > 0)
                        {
                            TimeSpan tsMinFaultWorkDays = TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.MaxAbsencesWorkDays);

                            if (tsValueForFault <= tsMinFaultWorkDays)
                            {
                                validateFaultByDifference = false;
                            }
                        }

                        if (validateFaultByDifference)
                        {
                            workResume.Fault = true;
                            addFaultToAbsences(employeesWorkResumeInformation.Employee.IdEmployees, date, false, tsValueForFault, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                        }
                    }
                }
            }


            if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay == false)
            {
                // These extra-hour handlers run after fault handling, so any absences they might
                // reflect are already recorded.
                HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(todayTimeMovementsList, schedule, workResume);
                HandleDiscountOneHourDinnerAfter20h(todayTimeMovementsList, workResume);
                HandleExtraHoursLimits(date, workResume, schedule, employeesWorkResumeInformation.Employee.IdEmployees);
            }

            // The same extra-hour type list is shared by AddExtraHours and HandleNightWork below.
            List<TypeExtraHourDto> listTypeExtraHoursToUse = GetEmployeeTypeExtraHour(employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.Employee.Country, employeesWorkResumeInformation.EmployeeParameters.DifferentTypeExtraHours);

            // Extra hours are recorded unless the hide-on-scheduled-days rule applies on an
            // ordinary scheduled day; absences, vacations and true holidays lift that rule.
            if (!_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule ||
                !schedule.EmployeeHasSchedule ||
                workResume.IsOnAbsences ||
                workResume.IsOnVacancies ||
                (workResume.IsHoliday && !(_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) &&
                !halfHoliday)
                )
            {

                TimeSpan tsExtraHoursToAdd = workResume.ExtraHoursTimeSpan; //Default value if ExtraHoursManual false

                // A manual value replaces the calculated one, and hour-package employees then get
                // zero unless HourPackageShowExtraHours is on.
                if (workResume.ExtraHoursManual)
                {
                    tsExtraHoursToAdd = workResume.ExtraHoursManualValueTimeSpan;
                }

                if (!_logic.Parameters.ParametersDto.HourPackageShowExtraHours && employeesWorkResumeInformation.EmployeeParameters.PackageHourDay)
                {
                    tsExtraHoursToAdd = TimeSpan.Zero;
                }

                if (tsExtraHoursToAdd > TimeSpan.Zero)
                {
                    AddExtraHours(
                          employeesWorkResumeInformation.Employee.IdEmployees,
                          date,
                          tsExtraHoursToAdd,
                          todayTimeMovementsList,
                          employeesWorkResumeInformation.EmployeeParameters,
                          schedule,
                          listTypeExtraHoursToUse,
                          workResume.IsHoliday);
                }
            }

            CheckAbsencesAndExtraHoursOnWeekSchedule(employeesWorkResumeInformation, date, schedule, listAbsencesOfDay, workResume);

            HandleNightWork(date, employeesWorkResumeInformation.EmployeeParameters, schedule, employeesWorkResumeInformation.Employee.IdEmployees, listTypeExtraHoursToUse, todayTimeMovementsList, workResume);

            // When there are no movements, GetMinimunDate stands in for the last movement time.
            CalculateDateTimes(workResume, schedule, date, employeesWorkResumeInformation.EmployeeParameters, (todayTimeMovementsList.Count > 0 ? todayTimeMovementsList.Last().Date : GetMinimunDate()));
            // The minutes computed here are passed on together with
            // discountFromCompensatoryBreakTime.
            double compensatoryBreakMinutes = CalculateCompensatoryBreakMinutes(workResume, schedule, date, employeesWorkResumeInformation);
            CalculateCompensatoryBreak(employeesWorkResumeInformation.EmployeeParameters, schedule, workResume, compensatoryBreakMinutes, discountFromCompensatoryBreakTime);
            CalculateMeal(workResume, schedule);

            if (listAbsencesOfDay.Count > 0)
            {
                foreach (AbsenceWithReasonDto absenceWithReasonDto in listAbsencesOfDay)
                {
                    // Only absences approved at both levels whose reason has
                    // AbsenceTimeIsAddedToTheEffectiveHoursColumn set are counted. Example: 2h 30m
                    // adds 150 minutes to both effective columns. This runs after the shortfall
                    // and extra-hour steps, so those steps do not see this time.
                    if (absenceWithReasonDto.Reason != null && absenceWithReasonDto.Reason.AbsenceTimeIsAddedToTheEffectiveHoursColumn && absenceWithReasonDto.Absence.Approved && absenceWithReasonDto.Absence.ApprovedBySuperior)
                    {
                        TimeSpan tsAddedHours = TimeSpan.FromMinutes((absenceWithReasonDto.Absence.Hours * 60) + absenceWithReasonDto.Absence.Minutes);
                        workResume.EfectiveWorkHoursTimeSpan = workResume.EfectiveWorkHoursTimeSpan.Add(tsAddedHours);
                        workResume.FullEfectiveWorkHoursTimeSpan = workResume.FullEfectiveWorkHoursTimeSpan.Add(tsAddedHours);
                    }
                }
            }

            //Se hasSystemFault significa que houve falta por calculo da valor inicial da variavel.
            if (workResume.Fault == false)
            {
                // Any absence time accumulated by the handlers marks the day as a fault even when
                // no handler set the flag.
                if (hasSystemFault == true || tsTotalAbsences.TotalMinutes > 0)
                {
                    workResume.Fault = true;
                }
            }

            // A fault always implies IsOnAbsences, so both flags are consistent before colors and
            // descriptions are set.
            if (workResume.IsOnAbsences == false && workResume.Fault)
            {
                workResume.IsOnAbsences = true;
            }

            GetApprovalStatus(employeesWorkResumeInformation.Employee.IdEmployees, workResume, date);

            ApplyAbsenceDescriptions(workResume, listAbsencesOfDay, true);

            // Colors consider only absences approved both generally and by a superior.
            DetermineColors(listAbsencesOfDay.Where(a =>
                                          a.Absence.Approved
                                          && a.Absence.ApprovedBySuperior).ToList(),
                                          workResume,
                                          date,
                                          todayTimeMovementsList);

            // Uses the ignore flag captured before the extra hours were zeroed, not the current
            // value.
            DetermineExtraHoursToDisplay(workResume, employeeHasIgnoreExtraHoursActive, employeesWorkResumeInformation.EmployeeParameters);

            HandleToleranceTimeDoesNotCountToEffectiveHours(workResume,
                                schedule,
                                halfHoliday,
                                todayTimeMovementsList,
                                workResume.MinWorkHoursTimeSpan);

            HandleEmployeesCostCenterAllocation(employeesWorkResumeInformation, date, todayTimeMovementsList, employeesWorkResumeInformation.Employee.IdEmployees.ToString());

            // save first extra hours
            workResume.ExtraHoursOriginalValue = workResume.ExtraHours;

            // Save on database
            if (workResume.IsNew)
            {
                // A new summary with nothing to show is never inserted, while an existing one in
                // that state is deleted.
                if (hasWorkResume)
                {
                    _logic.CrudService.Add(workResume);
                }
            }
            else
            {
                if (hasWorkResume)
                {
                    _logic.CrudService.Update(workResume);
                }
                else
                {
                    _logic.CrudService.Delete<WorkResumeDto>(workResume.IdWorkResume);
                }
            }

            // Extra-hour details are saved after the main record, with the same hasWorkResume
            // decision passed along.
            SaveWorkResumeExtraHoursDetails(hasWorkResume, workResume, schedule, todayTimeMovementsList);

            ResumePackageHours(date, employeesWorkResumeInformation.Employee, schedule, workResume, employeesWorkResumeInformation.EmployeeParameters, listAbsencesOfDay);

            return true;
        }
    }
}
