/*
 * Turns one clock punch into a movement type (work entry or exit, break exit, entry after break,
 * or extra-hours entry or exit) and stores it. The choice rests on the employee's previous
 * movement, where the punch falls against the schedule's entry and exit windows, and two
 * parameters. On a normal scheduled day the windows act as a state machine. An exempt schedule
 * just alternates entry and exit, and days without schedule, vacation days and holidays use
 * simpler rules that treat new entries as extra hours. Each chosen type goes through
 * UpdateMovement when update is true and AddMovement otherwise, and true is returned. Unknown
 * previous types, and punches the fixed-hours parameter refuses, are logged through
 * AddLogInformation and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using track.domain.Entities;
using track.domain;
using track.application.Helpers;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns true when a movement was written and false when the punch was only logged.
        /// lastMovement is read as the employee's previous movement; null means there is none, and
        /// the punch is then taken as the first of the day. update picks UpdateMovement, which
        /// receives movementDate and the type, or AddMovement, which also gets the name, schedule
        /// id, device, a text description, workCode, tnaEvent and reasonDto. The text description
        /// is built inline and differs by branch. Worked example used below: entry window
        /// 08:00–09:00, exit window 17:00–18:00.
        /// </summary>
        private bool ProccessAutomaticAnalyseMovements(ScheduleDto schedule, bool isEmployeeOnVacations, bool isHoliday, string idEmployees, DateTime movementDate, MovementDto lastMovement, bool update,
                                                       string nameEmployee, string idDevice, string workCode, int tnaEvent, ReasonDto reasonDto)
        {
            // The full window logic runs only on a scheduled working day. When the employee has no
            // schedule, is on vacation or it is a holiday, control skips to the simpler
            // extra-hours rules at the end of the method. Inside this block isHoliday is always
            // false.
            if (schedule.EmployeeHasSchedule && !isEmployeeOnVacations && !isHoliday)
            {
                // With no previous movement, the punch is always a work entry, whatever the time
                // of day or schedule type.
                if (lastMovement == null)
                {
                    // This update/add split repeats in every branch. Update changes the existing
                    // record for movementDate to the chosen type. Add creates a new record with a
                    // description that includes the employee name and date.
                    if (update)
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                    else
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                    return true;
                }

                // These two values drive every decision below. The type is matched against the
                // AppIdentifiers constants, and the date is compared with the schedule's window
                // bounds.
                var lastMovementType = lastMovement.MovimentType;
                var lastMovementDate = lastMovement.Date;

                // Asks the repository for this employee's movements from one second after the
                // punch up to schedule.EndOfDay, so only later records that day are looked at.
                // Guid.Parse throws if idEmployees is not a valid GUID string. The query runs for
                // exempt schedules too, although only the non-exempt branches read its result.
                var movements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) },
                    movementDate.AddSeconds(1),
                    schedule.EndOfDay, false, false, 1);

                // True when the query returns no movement other than task movements, which
                // includes an empty list. It is false as soon as one later non-task movement
                // exists. In the entry window and mid-day branches, true turns an exit into a
                // plain ExitWork and false turns it into ExitForBreak.
                var workdayStartedWithTask = movements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList().Count() == 0;

                // An exempt schedule ignores the entry and exit windows and only flips the
                // previous movement. Any entry kind leads to ExitWork, and any exit kind leads to
                // EntryWork.
                if (schedule.Isento)
                {
                    // Work entry, entry after break and extra-hours entry all close with a plain
                    // work exit here. Extra-hours typing is never used on an exempt schedule.
                    if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork ||
                        lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak ||
                        lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        if (update)
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        else
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                        return true;
                    }

                    // A break exit and an extra-hours exit both reopen as a normal work entry, not
                    // as an entry after break or extra hours.
                    if (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork ||
                        lastMovementType == AppIdentifiers.idMovimentsTypeExitForBreak ||
                        lastMovementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        if (update)
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                        else
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                        return true;
                    }
                    // Reached only when the previous type matches none of the six entry and exit
                    // constants above. Nothing is written.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 1773 . " + idEmployees, 1);
                    return false;
                }
                else
                {
                    // The punch comes before the entry window opens, for example at 07:30 with a
                    // window opening at 08:00. It is handled as an early exit or as extra hours
                    // around the scheduled day.
                    if (movementDate < schedule.StartEntryHourDate)
                    {
                        // An open work entry, or an open entry after break, before the window is
                        // closed with ExitWork.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork ||
                            lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " work IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            return true;
                        }

                        // IsExitMovement decides which previous types count as exits here, and
                        // this test runs before the extra-hours entry test below. isHoliday is
                        // always false at this point. When
                        // TypologyExtraHoursOnlyOnDaysWithoutSchedule is set, the new entry is a
                        // plain EntryWork, so extra hours are not typed on scheduled days.
                        // Otherwise it is EntryExtraHours.
                        if (lastMovementType.IsExitMovement(isHoliday))
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees ,
                                               _logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule ? AppIdentifiers.idMovimentsTypeEntryWork
                                                                                                             : AppIdentifiers.idMovimentsTypeEntryExtraHours
                                               , schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), _logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule ? AppIdentifiers.idMovimentsTypeEntryWork
                                                                                                                                                     : AppIdentifiers.idMovimentsTypeEntryExtraHours
                                               , idDevice, string.Empty, string.Format("Employee -{0} ExtraHours IN on date: {1}", nameEmployee, movementDate), workCode, tnaEvent, reasonDto, string.Empty);
                            return true;
                        }

                        // This closes an open extra-hours entry. The same parameter decides
                        // between a plain ExitWork and ExitExtraHours, so each entry is paired
                        // with a matching exit.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            if (update)
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            }
                            else
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }

                            return true;
                        }
                        // Any other previous type before the entry window is logged and not
                        // stored.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 1802 . " + idEmployees, 1);
                        return false;
                    }

                    // The punch falls inside the entry window, both bounds included. With
                    // 08:00–09:00, a punch at 08:00, 08:30 or 09:00 lands here.
                    if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                    {
                        #region ClockIn

                        // The employee already has an open entry. What follows depends on when
                        // that entry was made.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork ||
                            lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                        {
                            // The previous entry is also inside today's entry window, for example
                            // an entry at 08:05 and this punch at 08:10. This second punch is then
                            // read as leaving again, unless the fixed-hours parameter forbids it.
                            if (schedule.StartEntryHourDate <= lastMovementDate && lastMovementDate <= schedule.StopEntryHourDate)
                            {
                                // Without fixed hours the punch becomes an exit. It is ExitWork
                                // when no later non-task movement exists today, and ExitForBreak
                                // otherwise.
                                if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    if (update)
                                    {
                                        if (workdayStartedWithTask)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        if (workdayStartedWithTask)
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                        else
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);

                                        // This log line is written only on the add path, after
                                        // either exit type. The update path does not log.
                                        AddLogInformation("Break, out of break time." + idEmployees, 1);
                                    }
                                    return true;
                                }
                                else
                                {
                                    // With fixed entry and exit hours, a second punch inside the
                                    // entry window after an entry there is refused. Nothing is
                                    // stored and false is returned.
                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                    return false;
                                }
                            }

                            // The previous entry lies outside today's entry window, for example
                            // one left open from an earlier day, so this punch is taken as today's
                            // work entry. With fixed hours, the add path stores it at
                            // schedule.EntryHourDate instead of the real punch time. The update
                            // path still passes movementDate, as every fixed-hours update call
                            // below does.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                {
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // When adding, both the record date and the description use
                                    // EntryHourDate. A punch at 08:20 with an 08:00 scheduled
                                    // entry is stored as 08:00.
                                    AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // After a work exit or an extra-hours exit, a punch in the entry window
                        // starts the day with EntryWork. It is snapped to EntryHourDate on add
                        // when fixed hours are active.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork || lastMovementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                        {
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                else
                                    AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // After a break exit, the result depends on whether that break began
                        // inside today's entry window.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                        {
                            // Example: break exit at 08:15 and this punch at 08:40, both inside
                            // 08:00–09:00. Without fixed hours this is the return from the break,
                            // EntryAfterBreak. With fixed hours only a log line is written.
                            // Control then leaves this if without returning and ends at the
                            // unidentified-type log at the end of the region, which returns false.
                            if (schedule.StartEntryHourDate <= lastMovementDate && lastMovementDate <= schedule.StopEntryHourDate)
                            {
                                if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    if (update)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                    else
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                    return true;
                                }
                                else
                                {
                                    // This branch writes nothing and does not return, so false
                                    // comes from the log call that closes the clock-in region.
                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                }
                            }
                            else
                            {
                                //didn't clocked
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // The break exit lies outside today's entry window, for
                                    // example from the day before, so this punch opens the day
                                    // with EntryWork. On add with fixed hours it is dated at
                                    // EntryHourDate.
                                    if (update)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                                else
                                {
                                    if (update)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                                return true;
                            }
                        }
                        else if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            // An open extra-hours entry is closed with ExitWork, even though the
                            // punch is in the entry window. On add with fixed hours the record and
                            // its description use EntryHourDate as the date.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }
                        
                        // Any other previous type inside the entry window ends here. This line is
                        // also reached from the fixed-hours break case above.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 1871 . " + idEmployees, 1);
                        return false;

                        #endregion ClockIn
                    }

                    // The punch lies strictly between the end of the entry window and the start of
                    // the exit window, for example 12:30 with windows 08:00–09:00 and 17:00–18:00.
                    // This is the mid-day span where breaks happen, and fixed hours play no part
                    // here.
                    if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                    {
                        #region InlastBreak
                        // Any open entry, including an extra-hours entry, is closed here. It
                        // becomes ExitWork when no later non-task movement exists today and
                        // ExitForBreak otherwise. The result depends on later records, not on the
                        // entry kind.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork || lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            if (update)
                            {
                                if (workdayStartedWithTask)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                            }
                            else
                            {
                                if (workdayStartedWithTask)
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // After a work exit or an extra-hours exit, a mid-day punch is a fresh
                        // EntryWork.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork || lastMovementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            return true;
                        }

                        // Returning from a break. The break counts as today's when it began at or
                        // after StartEntryHourDate.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                        {
                            // Example: break exit at 12:00 and this punch at 12:45. Because 12:00
                            // is on or after 08:00, the result is EntryAfterBreak. A break exit
                            // dated before 08:00, such as one from the previous day, falls to the
                            // plain EntryWork below.
                            if (schedule.StartEntryHourDate <= lastMovementDate)
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                return true;
                            }

                            //didn't clocked
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            return true;

                        }

                        // Any other previous type in the mid-day span is logged and not stored.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 1925 . " + idEmployees, 1);
                        return false;
                    }
                        #endregion InlastBreak

                    // The punch falls inside the exit window, both bounds included, for example
                    // 17:00–18:00. With fixed hours, each add in this region dates the record at
                    // schedule.ExitHourDate.
                    if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                    {
                        #region ClockOut
                        // An open work entry, or an open entry after break, is closed with
                        // ExitWork.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork || lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                        {
                            // Both this path and the one that follows give ExitWork, snapped to
                            // ExitHourDate on add when fixed hours are set. So the outcome here
                            // does not depend on when the entry was made.
                            if (schedule.StartEntryHourDate <= lastMovementDate)
                            {
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    if (update)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                                else
                                {
                                    if (update)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                                return true;
                            }

                            //Never entry
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                // The previous entry is dated before StartEntryHourDate. The punch
                                // is still stored as ExitWork, at ExitHourDate on add when fixed
                                // hours are active.
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // A break exit followed by a punch in the exit window becomes
                        // EntryAfterBreak, not an exit. On add with fixed hours it is dated at
                        // ExitHourDate.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                        {
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                else
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // After an exit, a punch in the exit window either starts extra hours or
                        // is stored as another exit. Which one depends on the previous exit's date
                        // and kind.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork || lastMovementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                        {
                            // The previous exit is on or after today's StartEntryHourDate, so it
                            // counts as today's.
                            if (schedule.StartEntryHourDate <= lastMovementDate)
                            {
                                //Did clocked
                                if (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork)
                                {
                                    // After a plain work exit, a new punch starts extra hours only
                                    // without fixed hours. The type is EntryWork when
                                    // TypologyExtraHoursOnlyOnDaysWithoutSchedule is set and
                                    // EntryExtraHours otherwise.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        if (update)
                                        {
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                            else
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                            else
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                        }
                                        return true;
                                    }
                                    else
                                    {
                                        // With fixed hours, a punch after today's work exit inside
                                        // the exit window is refused and only logged.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already exit and can entry on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The previous movement is an extra-hours exit. A new
                                    // extra-hours entry is made whatever the fixed-hours parameter
                                    // says, typed by the same typology parameter.
                                    if (update)
                                    {
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                        else
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                    }
                                    return true;
                                }
                            }

                            //Never entry
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                // The previous exit is dated before StartEntryHourDate. The punch
                                // is then stored as ExitWork, not as an entry, at ExitHourDate on
                                // add when fixed hours are set.
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // An open extra-hours entry in the exit window is closed.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            // If that entry is from today, the closing type follows the typology
                            // parameter: ExitWork when it is set, ExitExtraHours otherwise. The
                            // record keeps the real punch time even with fixed hours.
                            if (schedule.StartEntryHourDate <= lastMovementDate)
                            {
                                //Did clocked
                                if (update)
                                {
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                }
                                else
                                {
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " extra hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                    else
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " extra hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                }
                                return true;
                            }

                            //Never entry
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                // The extra-hours entry is dated before StartEntryHourDate. It is
                                // closed with a plain ExitWork, snapped to ExitHourDate on add
                                // when fixed hours are active.
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            else
                            {
                                if (update)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }
                        
                        // Any other previous type in the exit window is logged and not stored.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 2215 . " + idEmployees, 1);
                        return false;

                        #endregion ClockOut
                    }

                    // The punch comes after the exit window, for example 19:00 with a window
                    // ending at 18:00. Fixed hours are not used here. If the schedule's bounds
                    // leave a gap that none of these five tests covers, control falls through to
                    // the unscheduled rules at the end of the method.
                    if (movementDate > schedule.StopExitHourDate)
                    {
                        // An open work entry, or an open entry after break, is closed late with
                        // ExitWork at the real punch time.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryWork || lastMovementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            return true;
                        }

                        // After any exit, including a break exit, a late punch starts extra hours.
                        // The type is EntryWork when TypologyExtraHoursOnlyOnDaysWithoutSchedule
                        // is set and EntryExtraHours otherwise.
                        if ((lastMovementType == AppIdentifiers.idMovimentsTypeExitForBreak) || (lastMovementType == AppIdentifiers.idMovimentsTypeExitWork) || (lastMovementType == AppIdentifiers.idMovimentsTypeExitExtraHours))
                        {
                            if (update)
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                            }
                            else
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // An open extra-hours entry is closed with the matching exit type chosen
                        // by the same parameter, so entry and exit stay paired.
                        if (lastMovementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            if (update)
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            }
                            else
                            {
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                                else
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                            }
                            return true;
                        }

                        // Any other previous type after the exit window is logged and not stored.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovementType.ToString() + ") line 2047 . " + idEmployees, 1);
                        return false;
                    }
                }
            }

            // These rules cover days without schedule, vacation days and holidays, plus any
            // scheduled punch that matched no window above. The typology and fixed-hours
            // parameters are not read here. With no previous movement, the punch opens extra
            // hours.
            if (lastMovement == null)
            {
                if (update)
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                else
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);

                return true;
            }

            // An open work entry, or an open entry after break, is closed with ExitWork, not an
            // extra-hours exit.
            if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
            {
                if (update)
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                else
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                return true;
            }

            // An open extra-hours entry is closed with ExitExtraHours.
            if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
            {
                if (update)
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                else
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);
                return true;
            }

            // After any exit kind, the next punch on such a day is always an extra-hours entry.
            if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
            {
                if (update)
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                else
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto, string.Empty);

                return true;
            }
            // Reached only when the previous type matches none of the entry or exit constants
            // checked above. Nothing is stored and false is returned.
            AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovement.MovimentType.ToString() + ") line 2779 . " + idEmployees, 1);
            return false;
        }
    }
}
