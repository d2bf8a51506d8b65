/*
 * Turns one manually entered clocking into a stored movement type and writes it, either as a new
 * row through AddMovement or as a rewrite through UpdateMovement, both defined elsewhere in the
 * partial class Core. On a scheduled working day, ProccessManualMovements places movementDate in
 * one of five bands built from the schedule's entry and exit windows. Once a previous movement
 * exists, it combines that band with the previous movement's type and date. Two flags in
 * _logic.Parameters.ParametersDto then choose between alternatives: ScheduleEntryAndExitHourFixed
 * can move an added row to the scheduled hour or reject the clocking, and
 * TypologyExtraHoursOnlyOnDaysWithoutSchedule swaps extra-hours types for plain work types.
 * Anything not settled there drops into a shorter rule set that reads only the clocking state and
 * the previous type, and a final debug log marks a call that wrote nothing.
 */
using ClosedXML.Excel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Global;
using track.infrastructure.logging;
using Exception = System.Exception;
namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Types one manually entered clocking (attState In, OvertimeIn, Out or OvertimeOut) and
        /// either adds it or, when update is true, rewrites it through UpdateMovement. It returns
        /// true when one movement was written. It returns false when the clocking was ignored or
        /// its type could not be resolved; in most of those cases a log line is written. On a
        /// scheduled working day, the type depends on which band of the schedule the clocking falls
        /// in and on the type and date of lastMovement. On any other day, or when no scheduled
        /// branch returns, the extra-hours rules at the end apply. schedule must not be null, since
        /// its members are read on every path.
        /// </summary>
        private bool ProccessManualMovements(ScheduleDto schedule, bool isEmployeeOnVacations, bool isHoliday, string idEmployees, DateTime movementDate, MovementDto lastMovement, bool update, string nameEmployee, string idDevice, string workCode, int tnaEvent, int attState, int enrollNumber, ReasonDto reasonDto)
        {
            // Assigned only on scheduled working days that are neither vacation nor holiday, and
            // read only inside that block.
            bool employeesNotInTheFieldToday;

            // Vacation and holiday take precedence over the schedule. On those days, or when the
            // employee has no schedule, this block is skipped and the clocking is typed by the
            // extra-hours rules after it, even if it falls inside the usual working hours.
            if (schedule.EmployeeHasSchedule && !isEmployeeOnVacations && !isHoliday)
            {
                //verify is employees is in the field today
                var listMovements = _logic.MovementRepository.GetList(new List<Guid>() { new Guid(idEmployees) }, movementDate.AddSeconds(1), schedule.EndOfDay);

                // True when nothing but task movements follows this clocking today, and also when
                // the query returns an empty list. Task movements are left out so that a later
                // task record on its own does not turn an Out into a break.
                employeesNotInTheFieldToday = listMovements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).Count() == 0;

                //first scheduleMovement of the day
                if (lastMovement == null)
                {
                    //he is entering
                    if (attState == (int)ClockingType.In || attState == (int)ClockingType.OvertimeIn)
                    {
                        // When schedule.Isento is set, the entry and exit windows are not
                        // consulted. A first In is always EntryWork, whatever the hour and
                        // whatever the extra-hours setting.
                        if (schedule.Isento)
                        {
                            // The update path passes only the time, employee, type, schedule and
                            // reason. Device, work code, event and description reach AddMovement
                            // alone. This holds for every add/update pair in the method.
                            if (update)
                            {
                                // On the update path this Isento branch passes movementDate
                                // unchanged. Neither ScheduleEntryAndExitHourFixed nor
                                // TypologyExtraHoursOnlyOnDaysWithoutSchedule is read in any
                                // Isento branch, so neither flag affects such a schedule. Example:
                                // a first In at 07:10 on an Isento schedule is rewritten as
                                // EntryWork at 07:10.
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                // Every AddMovement call in this method passes its arguments in
                                // the same order: time, employee id, employee name, schedule id as
                                // text, movement type, device, an empty string, a description,
                                // work code, event and reason. The description is plain
                                // concatenation, and movementDate.ToString() formats with the
                                // current culture, so the same clocking produces different text on
                                // machines with different regional settings.
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                            }

                            // Every branch returns as soon as one movement is written, so a call
                            // adds or updates at most one movement.
                            return true;

                        }

                        // The five bands are tested in time order and the else-if order must be
                        // kept. They are: before the entry window; inside it, with both ends
                        // inclusive; between the windows, with both ends exclusive; inside the
                        // exit window, inclusive; and after it. Example with an entry window
                        // 08:30–09:30 and an exit window 17:30–18:30: 09:30:00 counts as inside
                        // the entry window, and 09:30:01 as between the windows. If the windows
                        // overlap or are out of order, a clocking can match no band and fall
                        // through to the extra-hours rules below.
                        if (movementDate < schedule.StartEntryHourDate)
                        {
                            // Example with the entry window opening at 08:30: a first In at 07:45
                            // is strictly earlier and lands here. In this band the update/add
                            // choice is made first, with the typology switch inside it. The
                            // entry-window band below nests the other way round and tests the
                            // fixed-hours switch first.
                            if (update)
                            {
                                // With TypologyExtraHoursOnlyOnDaysWithoutSchedule set, time
                                // outside the schedule on a scheduled day is stored as plain
                                // EntryWork instead of EntryExtraHours. The description still says
                                // ExtraHours in both cases, so the stored type, not the text,
                                // separates them. The same switch is used for every
                                // outside-schedule band below.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: the 07:45 In is rewritten with the EntryWork type,
                                    // and its time stays at 07:45.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Flag off, which is the default typing: the 07:45 In is
                                    // rewritten as EntryExtraHours.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                // The add path repeats the same typology test. An added clocking
                                // and an updated clocking get the same type only as long as this
                                // switch matches the one in the update branch above.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: stored as EntryWork at the clocked time. The
                                    // description still reads ExtraHours IN.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: stored as EntryExtraHours at the clocked time,
                                    // with the same description as in the flag-on case.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // Returning here keeps the later else-if bands from being tested
                            // against this clocking.
                            return true;
                        }
                        else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                        {
                            // With ScheduleEntryAndExitHourFixed set, only the add path moves the
                            // time to schedule.EntryHourDate; the update path passes the clocked
                            // movementDate unchanged. Example: with EntryHourDate 09:00, a
                            // clocking at 09:10 inside the entry window is added as 09:00, so the
                            // 10 minutes of delay are not recorded. The description text then also
                            // shows the scheduled hour.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                // In this band the fixed-hours flag is tested outside the
                                // update/add choice, the reverse of the nesting in the band before
                                // the entry window.
                                if (update)
                                {
                                    // The stored type is EntryWork in both fixed and free modes.
                                    // Between the two modes, only the time handed to AddMovement
                                    // differs.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    //employee is late and the parameter set is that the entry and exit hour is fixed, so the sheduleMovement hour must keep clocked in the scheduled entry hour and ignore the delay
                                    AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }
                            else
                            {
                                // Without fixed hours both paths keep movementDate. An In at 09:25
                                // inside an 08:30–09:30 window is stored at 09:25, so the delay
                                // after an EntryHourDate of 09:00 stays visible.
                                if (update)
                                {
                                    // Same call as in the fixed-hours update branch above, so on
                                    // the update path the flag makes no difference in this band.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Example: an In at 08:40 is added as EntryWork at 08:40, and
                                    // the description shows 08:40 rather than the scheduled hour.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // Both the fixed and the free mode end here once one row is written.
                            return true;
                        }
                        else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                        {
                            //employee just forgot to clock in in the entry hour and is clocking in between the entry and exit period
                            if (update)
                            {
                                // A first In after the entry window has closed but before the exit
                                // window opens is still taken as the start of the working day, not
                                // as extra hours, because nothing earlier was clocked today.
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                // The description reads lower-case schedule IN here, unlike the
                                // Schedule IN of the band above. Only the text differs; the type
                                // is the same EntryWork. Example: with windows 08:30–09:30 and
                                // 17:30–18:30, a first In at 11:15 is added as EntryWork at 11:15.
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                            }

                            // Fixed hours are not consulted in this band. Even with
                            // ScheduleEntryAndExitHourFixed on, the clocked time is kept and
                            // EntryHourDate is not used.
                            return true;
                        }
                        else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                        {
                            // A first In during or after the exit window is time outside the
                            // schedule. It follows the same typology rule as a clocking before the
                            // entry window.
                            if (update)
                            {
                                // Example: a first In at 17:45, inside an exit window of
                                // 17:30–18:30, reaches this test.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: the 17:45 In is rewritten as EntryWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Flag off: the 17:45 In is rewritten as EntryExtraHours.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                // The add path repeats the same typology switch as the update path
                                // above.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: added as EntryWork, with an ExtraHours IN
                                    // description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: added as EntryExtraHours, with the same
                                    // description text as the flag-on call.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // The fixed-hours flag plays no part in this band. ExitHourDate is
                            // never used as the time of an In anywhere in the method.
                            return true;
                        }
                        else if (movementDate > schedule.StopExitHourDate)
                        {
                            //employee has forgot to clock out on time and is clcking in now, after the departure hour
                            if (update)
                            {
                                // A first In this late is never EntryWork unless
                                // TypologyExtraHoursOnlyOnDaysWithoutSchedule asks for it.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Example: with the exit window closing at 18:30, a first In
                                    // at 19:05 is rewritten as EntryWork when the flag is on.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Flag off: the 19:05 In becomes EntryExtraHours.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                // For a first In, the exit-window band and this band give
                                // identical results. They differ only in which else-if matched.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: added as EntryWork at 19:05.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: added as EntryExtraHours at 19:05.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // When StartEntryHourDate ≤ StopEntryHourDate ≤ StartExitHourDate ≤
                            // StopExitHourDate, every time falls into one of the five bands. A
                            // first In on such a schedule therefore ends in one of the returns
                            // above and does not reach the extra-hours rules.
                            return true;
                        }
                    }
                    else
                    if (attState == (int)ClockingType.Out || attState == (int)ClockingType.OvertimeOut)
                    {

                        // When schedule.Isento is set, a first Out of the day is always ExitWork,
                        // whatever the hour and the extra-hours setting.
                        if (schedule.Isento)
                        {
                            // With Isento, the Out branch ignores both windows and both flags, as
                            // the In branch does.
                            if (update)
                            {
                                // Example: a first Out at 03:00 on an Isento schedule is rewritten
                                // as ExitWork at 03:00.
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                // Added as ExitWork at the clocked time, with a SCHEDULE OUT
                                // description.
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                            }

                            // Like every return true in the method, this one is reached only after
                            // exactly one write.
                            return true;

                        }

                        // A first Out before or inside the entry window has no entry to close. It
                        // is stored as ExitExtraHours, or as ExitWork when
                        // TypologyExtraHoursOnlyOnDaysWithoutSchedule is set.
                        if (movementDate < schedule.StartEntryHourDate)
                        {
                            // Example: with the entry window opening at 08:30, a first Out at
                            // 06:50 lands here.
                            if (update)
                            {
                                // The typology switch sits inside the update path, as in the
                                // matching In band.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: rewritten as ExitWork at 06:50.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);

                                }
                                else
                                {
                                    // Flag off: rewritten as ExitExtraHours at 06:50.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);

                                }
                            }
                            else
                            {
                                // The add path carries the same switch as the update path.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: added as ExitWork. The description says Extra Hours
                                    // OUT in both cases.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: added as ExitExtraHours.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // Fixed hours are not read in this band, so the time is never moved.
                            return true;
                        }
                        else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                        {
                            // Inside the entry window a first Out gets the same types as one
                            // before it; only the description text differs.
                            if (update)
                            {
                                // Example: a first Out at 09:00, inside an 08:30–09:30 window, is
                                // rewritten as ExitWork with the flag on.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: ExitWork at the clocked time.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);

                                }
                                else
                                {
                                    // Flag off: rewritten as ExitExtraHours, the same type given
                                    // to a 06:50 Out before the window.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);

                                }
                            }
                            else
                            {
                                // Apart from its Schedule OUT description, this add path is the
                                // same as the one in the band before the entry window.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: added as ExitWork.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: added as ExitExtraHours, even though the
                                    // description reads Schedule OUT.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // ScheduleEntryAndExitHourFixed is not read for a first Out in the
                            // entry window. The time is moved to neither EntryHourDate nor
                            // ExitHourDate.
                            return true;
                        }
                        else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                        {
                            // Example with windows 08:30–09:30 and 17:30–18:30: a first Out at
                            // 12:30 lands in this band. It is the only place in the method that
                            // reads employeesNotInTheFieldToday.
                            if (update)
                            {
                                // With no earlier movement to go by, later movements decide. If
                                // any non-task movement follows today, this Out is a break and the
                                // employee is expected back; otherwise it ends the day. Example:
                                // an Out entered for 12:30 with an In already stored at 13:30
                                // becomes ExitForBreak, and with nothing after it, ExitWork.
                                // Manual clockings can be entered after later ones already exist,
                                // which is why the lookahead matters. Both descriptions read Break
                                // OUT, so only the stored type tells the cases apart.
                                if (employeesNotInTheFieldToday)
                                {
                                    // No later non-task movement today: rewritten as ExitWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {

                                    // A later non-task movement exists: rewritten as ExitForBreak.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                // The add path uses the same lookahead value, which is computed
                                // once before any branching.
                                if (employeesNotInTheFieldToday)
                                {
                                    // Nothing follows it today: added as ExitWork, even though the
                                    // description says Break OUT.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Later movements exist: added as ExitForBreak.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // Fixed hours play no part in this band either, so the 12:30 time is
                            // kept.
                            return true;
                        }
                        else
                        if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                        {
                            // Fixed hours move only a newly added first Out to
                            // schedule.ExitHourDate; an updated one keeps movementDate. Example:
                            // with ExitHourDate 18:00, a clocking at 18:20 in the exit window is
                            // added as 18:00.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                // On both sides of this update/add choice the type is ExitWork.
                                // Only the time argument differs between them.
                                if (update)
                                {
                                    // Example: an updated first Out at 18:20 stays at 18:20 with
                                    // the ExitWork type.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    //clocking in the hour that was supossed to leave to ignored the delay
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }
                            else
                            {
                                // In free mode both paths keep the clocked time. An Out at 17:40
                                // records leaving 20 minutes before an ExitHourDate of 18:00.
                                if (update)
                                {
                                    // Rewritten as ExitWork at the clocked time.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork at the clocked time, and that time appears
                                    // in the description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // A first Out in the exit window is ExitWork in every case here,
                            // because the typology flag is not read in this band.
                            return true;
                        }
                        else
                        if (movementDate > schedule.StopExitHourDate)
                        {
                            // A first Out after the exit window is outside-schedule time, typed as
                            // in the band before the entry window.
                            if (update)
                            {
                                // Example: a first Out at 19:10, after an exit window that closes
                                // at 18:30, lands here.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: rewritten as ExitWork at 19:10.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Flag off: rewritten as ExitExtraHours at 19:10.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                // The add path carries the same typology switch.
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    // Flag on: added as ExitWork, with an Extra Hours OUT
                                    // description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    // Flag off: added as ExitExtraHours.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }
                            }

                            // If none of the five Out bands matches, control leaves the scheduled
                            // block. The extra-hours rules at the end then store the clocking as
                            // ExitExtraHours, because lastMovement is null.
                            return true;
                        }
                    }
                }
                else
                {
                    // From here on the type also depends on lastMovement. Only its type and Date
                    // are read. The type is compared with the known identifiers, and an unknown
                    // one is logged and rejected with false.
                    var movementType = lastMovement.MovimentType;
                    // dateOfLastMovement is compared with the bounds of the current schedule. When
                    // those bounds carry the clocking's own day, a previous movement from an
                    // earlier day is earlier than StartEntryHourDate and fails every lower-bound
                    // test below.
                    var dateOfLastMovement = lastMovement.Date;

                    //he is entering
                    if (attState == (int)ClockingType.In || attState == (int)ClockingType.OvertimeIn)
                    {
                        // With schedule.Isento set, every known previous type leads to EntryWork,
                        // so consecutive Ins each open work. Only an unknown previous type is
                        // rejected.
                        if (schedule.Isento)
                        {
                            // Isento with a previous movement: the previous type only selects
                            // which branch runs, and every known type below stores EntryWork.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork)
                            {
                                // The update path passes the clocked time, as in every Isento
                                // branch.
                                if (update)
                                {
                                    // Example: EntryWork at 08:00 followed by an In at 08:05 gives
                                    // a second EntryWork at 08:05.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as EntryWork at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // An In after EntryAfterBreak opens work again. It is not stored
                                // as another return from a break.
                                if (update)
                                {
                                    // Rewritten as EntryWork, not EntryAfterBreak.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as EntryWork with a SCHEDULE IN description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // An earlier EntryExtraHours is likewise followed by EntryWork, so
                                // Isento never stores EntryExtraHours in this branch.
                                if (update)
                                {
                                    // Rewritten as EntryWork at the clocked time.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as EntryWork.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // After any of the three exit types, the In restarts work as
                                // EntryWork.
                                if (update)
                                {
                                    // Rewritten as EntryWork at the clocked time.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // This description has a double space before on date, which
                                    // affects only the text.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;
                            }
                            else
                            {
                                // Reached for a previous type outside the six known identifiers,
                                // and nothing is written.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2109 . " + idEmployees, 1);
                                // false tells the caller this clocking was not stored.
                                return false;
                            }
                        }

                        // Example: EntryWork yesterday at 08:40 and an In today at 07:50. Since
                        // 07:50 is before 08:30, this band applies.
                        if (movementDate < schedule.StartEntryHourDate)
                        {
                            // Before the entry window an In is outside-schedule time whatever came
                            // before it. The previous type only picks the branch; the three
                            // branches store the same types.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // The update path has the typology switch nested inside it.
                                if (update)
                                {
                                    // The same switch is repeated in each of the three
                                    // previous-type branches of this band.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: EntryWork at the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: EntryExtraHours at the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // The add path carries the same switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as EntryWork with an ExtraHours IN
                                        // description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as EntryExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an EntryExtraHours the outcome is the same pair of types.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: EntryExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as EntryWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as EntryExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // After any exit the outcome is again the same pair. Example:
                                // ExitWork at 18:10 yesterday and an In at 07:30 today.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: EntryExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as EntryWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as EntryExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                // One write, then return.
                                return true;


                            }
                            else
                            {
                                // Unknown previous type before the entry window: a log line is
                                // written and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2379 . " + idEmployees, 1);
                                // Nothing is written for this clocking.
                                return false;
                            }
                        }
                        else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                        {
                            // In the entry window, EntryWork and EntryAfterBreak share a branch.
                            // The previous date decides between a return from a break and a new
                            // start of work.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // A second In inside the entry window, after an entry that was
                                // also inside it, is read as a return from a break, not as a new
                                // start of work. Example: window 08:30–09:30, EntryWork at 08:35
                                // and an In at 09:05 give EntryAfterBreak. With fixed hours such a
                                // return is not accepted: the clocking is logged and the method
                                // returns false without writing anything.
                                if (schedule.StartEntryHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopEntryHourDate)
                                {
                                    // Only in free mode is the return from a break stored.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Both paths below store the same EntryAfterBreak type.
                                        if (update)
                                        {
                                            // Rewritten as EntryAfterBreak at the clocked time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as EntryAfterBreak, with a Break IN
                                            // description.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // This log passes -1 as its second argument, as the other
                                        // fixed-hours rejections with an employee id do. The
                                        // unknown-type logs pass 1.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Returning false leaves the stored movements untouched
                                        // for this clocking.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The previous entry lies outside today's entry window, for
                                    // instance on an earlier day, so this In opens the working day
                                    // again. With fixed hours an added row is stored at
                                    // schedule.EntryHourDate.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Fixed hours, update path: EntryWork at the clocked time.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork without moving the time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Fixed hours, add path: EntryWork at EntryHourDate.
                                            // Example: EntryWork yesterday and an In today at
                                            // 09:20 give a row at 09:00.
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Free mode keeps the clocked time on both paths.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork at the clocked time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as EntryWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // A single return serves both the fixed and the free case
                                    // above.
                                    return true;
                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // An earlier extra-hours entry is followed by the regular start of
                                // work. With fixed hours an added row is stored at
                                // schedule.EntryHourDate.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // Example: EntryExtraHours at 07:00 and an In at 09:15. With
                                    // fixed hours an added row goes to 09:00, while an update
                                    // stays at 09:15.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork at the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        //clocking in the hour that was supossed to clock in in to ignored the delay
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Free mode keeps the clocked time on both paths.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // After a completed exit, an In inside the entry window starts
                                // work again. ExitForBreak is handled in its own branch because it
                                // can end in a return from break.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // Example: ExitWork at 06:30 and an In at 09:10. With fixed
                                    // hours an added EntryWork lands at 09:00.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork at the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        //clocking in the hour that was supossed to clock in in to ignored the delay
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Free mode keeps the clocked time on both paths.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                //employee is comming early from break
                                if (schedule.StartEntryHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopEntryHourDate)
                                {
                                    // When the break exit and this In both lie inside the entry
                                    // window, the In is EntryAfterBreak. With fixed hours it is
                                    // logged and the method returns false.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Free mode: EntryAfterBreak. Example: ExitForBreak at
                                        // 08:50 and an In at 09:20, both inside 08:30–09:30.
                                        if (update)
                                        {
                                            // Rewritten as EntryAfterBreak at the clocked time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Unlike the EntryWork case above, this description
                                            // reads Schedule IN, although the type is
                                            // EntryAfterBreak.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Same rejection text and level as the rejection for a
                                        // second In after an entry.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The break exit lies outside today's entry window, so this In
                                    // opens the day instead of closing that break. Fixed hours
                                    // move an added row to the entry hour.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Example: ExitForBreak yesterday at 17:00 and an In today
                                        // at 09:10 give EntryWork. With fixed hours an added row
                                        // lands at 09:00.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork at the clocked time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            //clocking in the hour scheduled for entry cause it is fixed!
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Free mode keeps the clocked time on both paths.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as EntryWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }

                            }
                            else
                            {
                                // Unknown previous type in the entry window: a log line is written
                                // and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2247 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }
                        }
                        else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                        {
                            // Between the windows. Example with windows 08:30–09:30 and
                            // 17:30–18:30: an In at 13:00.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // Only the lower bound is checked, so any previous entry on or
                                // after StartEntryHourDate counts as today's, and this In is a
                                // return from a break. Example: the entry window starts at 08:30,
                                // there is an EntryWork at 08:40, and an In follows at 13:00,
                                // giving EntryAfterBreak. An entry from the day before is earlier
                                // than 08:30 and gives EntryWork.
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // Rewritten as EntryAfterBreak at the clocked time.
                                    if (update)
                                    {
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryAfterBreak with a Break IN description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // The fixed-hours flag is not read for a return from a break
                                    // in this band.
                                    return true;

                                }
                                else
                                {
                                    // Fixed hours move the added entry to schedule.EntryHourDate,
                                    // even though the clocking lies after the entry window.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Example: EntryWork yesterday and an In at 13:00 today.
                                        // The update keeps 13:00.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork without moving the time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            //clocking in the hour scheduled for entry cause it is fixed!
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                    }
                                    else
                                    {
                                        // Free mode keeps the clocked time on both paths.
                                        if (update)
                                        {
                                            // Rewritten as EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as EntryWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                    }

                                    // A single return serves both the fixed and the free case.
                                    return true;

                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                //employee forgot to clock out work scheduled and entering for break
                                if (update)
                                {
                                    // An In between the windows after a completed exit always
                                    // restarts work as EntryWork, never EntryAfterBreak, because
                                    // the previous exit was not a break.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Example: ExitWork at 12:00 and an In at 13:00 are added as
                                    // EntryWork at 13:00, whatever the fixed-hours flag says.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an extra-hours entry, an In between the windows switches
                                // to regular work. Fixed hours move an added row to the entry
                                // hour.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // Example: EntryExtraHours at 07:00 and an In at 10:00. With
                                    // fixed hours an added EntryWork goes to 09:00, while an
                                    // update keeps 10:00.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork at the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        //clocking in the hour that was supossed to clock in in to ignored the delay
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Free mode keeps the clocked time on both paths.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                //employee forgot to clk in in the end of break
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // A break exit from today, on or after StartEntryHourDate, is
                                    // closed by this In as EntryAfterBreak. An older break exit is
                                    // treated as finished, and a new EntryWork is stored instead.
                                    if (update)
                                    {
                                        // Example: ExitForBreak at 12:30 and an In at 13:30 give a
                                        // rewrite as EntryAfterBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryAfterBreak with a Break IN description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // A break exit earlier than StartEntryHourDate gives EntryWork
                                    // at the clocked time. Fixed hours are not read here.
                                    if (update)
                                    {
                                        // Rewritten as EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as EntryWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;
                                }

                            }
                            else
                            {
                                // Unknown previous type between the windows: a log line is written
                                // and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2308 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }

                        }
                        else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                        {
                            // In the exit window after an entry. Example: EntryWork at 08:45 and
                            // an In at 17:50.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // An In in the exit window after an entry is outside-schedule
                                // time. Both branches store the same types. The only difference is
                                // that adding, after a previous entry from today, also logs that
                                // an Out was missed.
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    //employee forgot to clk in
                                    if (update)
                                    {
                                        // Update path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork with an ExtraHours IN
                                            // description.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        // Written only on the add path; an update of the same case
                                        // writes no log line.
                                        AddLogInformation("Employee forgot clock OUT SCHEDULE EMPLOYEE-" + idEmployees, 1);
                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // A previous entry earlier than StartEntryHourDate gets the
                                    // same types, but no log line is written.
                                    if (update)
                                    {
                                        // Update path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // When the previous exit and this In both lie inside the exit
                                // window, the In is kept as outside-schedule time. With fixed
                                // hours it is logged and the method returns false.
                                if (schedule.StartExitHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopExitHourDate)
                                {
                                    // Free mode: the In is typed by the typology flag. Example:
                                    // ExitWork at 17:40 and an In at 18:00, both inside
                                    // 17:30–18:30.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        if (update)
                                        {
                                            // Update path typology switch.
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            {
                                                // Flag on: EntryWork.
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                            }
                                            else
                                            {
                                                // Flag off: EntryExtraHours.
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                            }
                                        }
                                        else
                                        {
                                            // Add path typology switch.
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            {
                                                // Flag on: added as EntryWork.
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                            }
                                            else
                                            {
                                                // Flag off: added as EntryExtraHours.
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                            }
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Fixed-hours rejection for a second movement inside the
                                        // exit window.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The previous exit lies outside the exit window, so the In is
                                    // always kept as outside-schedule time.
                                    if (update)
                                    {
                                        // Example: ExitForBreak at 12:30 and an In at 17:45. Fixed
                                        // hours do not reject this, because the previous exit lies
                                        // outside the exit window.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an extra-hours entry both branches store the same types,
                                // so the window check on the previous date does not change the
                                // result.
                                if (schedule.StartExitHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopExitHourDate)
                                {
                                    // Update path typology switch.
                                    if (update)
                                    {
                                        // Flag on selects EntryWork.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // Same outcome when the earlier extra-hours entry lies outside
                                    // the exit window.
                                    if (update)
                                    {
                                        // Update path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }

                            }
                            else
                            {
                                // Unknown previous type in the exit window: a log line is written
                                // and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2369 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }

                        }
                        else if (movementDate > schedule.StopExitHourDate)
                        {
                            // After the exit window every In is outside-schedule time. The
                            // previous type and date do not change the stored type.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // Both sides of this lower-bound test store the same types, and
                                // neither writes a log line.
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // Update path typology switch.
                                    if (update)
                                    {
                                        // Flag on selects EntryWork.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork. Example: EntryWork at 08:45 and
                                            // an In at 19:00.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // Previous entry earlier than StartEntryHourDate: the same
                                    // types are stored.
                                    if (update)
                                    {
                                        // Update path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: EntryWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: EntryExtraHours.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Add path typology switch.
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            // Flag on: added as EntryWork.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            // Flag off: added as EntryExtraHours.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // One write, then return.
                                    return true;

                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // Example: ExitWork at 18:00 and an In at 19:30.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: EntryExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as EntryWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as EntryExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // An earlier EntryExtraHours gives the same pair of types.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: EntryWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: EntryExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as EntryWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as EntryExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;

                            }
                        }

                        // Reached when the previous type is unknown in the band after the exit
                        // window, which has no fallback of its own. It is also reached when no
                        // band matched, for instance with overlapping windows.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2402 . " + idEmployees, 1);
                        // Every In path with a previous movement ends in a return. On a scheduled
                        // working day, an In with a previous movement therefore never reaches the
                        // extra-hours rules at the end of the method.
                        return false;
                    }
                    else
                    if (attState == (int)ClockingType.Out || attState == (int)ClockingType.OvertimeOut)
                    {
                        // With schedule.Isento set, every known previous type leads to ExitWork,
                        // so consecutive Outs each close work. Only an unknown previous type is
                        // rejected.
                        if (schedule.Isento)
                        {
                            // Isento Out after EntryWork. The date comparison below selects a
                            // branch, but the outcome does not change.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork)
                            {
                                // The two dates are compared by their short-date text, so only the
                                // calendar day counts. Both results store the same ExitWork.
                                if (string.Compare(dateOfLastMovement.ToShortDateString(), movementDate.ToShortDateString()) == 0)
                                {
                                    // Same calendar day: the update path passes the clocked time.
                                    if (update)
                                    {
                                        // Rewritten as ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitWork with a SCHEDULE OUT description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // A different calendar day gives the same result. Example:
                                    // EntryWork at 22:00 and an Out at 06:00 the next day.
                                    if (update)
                                    {
                                        // Rewritten as ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;

                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                // A break exit followed by an Out is closed as ExitWork, without
                                // any return from the break being stored.
                                if (update)
                                {
                                    // Example: ExitForBreak at 12:00 and an Out at 17:00 give
                                    // ExitWork at 17:00.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork with a SCHEDULE OUT description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an extra-hours entry, Isento still stores ExitWork, never
                                // ExitExtraHours.
                                if (update)
                                {
                                    // Rewritten as ExitWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // An ExitExtraHours followed by an Out gives ExitWork, so
                                // consecutive exits are kept.
                                if (update)
                                {
                                    // Rewritten as ExitWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // After a return from a break, the Out closes work as ExitWork.
                                if (update)
                                {
                                    // Rewritten as ExitWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                }

                                // One write, then return.
                                return true;

                            }
                            else
                            {
                                // Unknown previous type on an Isento schedule: a log line is
                                // written and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2458 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }

                        }

                        // Before the entry window, an Out after an entry closes work as ExitWork
                        // whatever the typology setting. After an exit or an extra-hours entry,
                        // the Out is outside-schedule time instead.
                        if (movementDate < schedule.StartEntryHourDate)
                        {
                            // Example: EntryWork at 22:00 the day before and an Out at 06:00,
                            // before an 08:30 window, give ExitWork.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // The typology flag is not read in this branch.
                                if (update)
                                {
                                    // Rewritten as ExitWork at the clocked time.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork with a Schedule OUT description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // After an exit, an Out before the entry window is
                                // outside-schedule time. The typology setting picks ExitWork or
                                // ExitExtraHours.
                                if (update)
                                {
                                    // Flag on selects ExitWork.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork with an ExtraHours OUT
                                        // description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // Example: EntryExtraHours at 06:00 and an Out at 08:00 give
                                // ExitExtraHours when the flag is off.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                }

                                // One write, then return.
                                return true;

                            }
                            else
                            {
                                // Unknown previous type before the entry window: a log line is
                                // written and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2948 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }
                        }
                        else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                        {
                            // Only EntryWork is handled in this branch. EntryAfterBreak has its
                            // own branch further down, with the same outcomes.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork)
                            {
                                //check if it last enter was in the schedule enter hour
                                if (schedule.StartEntryHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopEntryHourDate)
                                {
                                    // An Out inside the entry window after EntryWork is a break
                                    // exit, whether or not the entry itself lay inside the window.
                                    // With fixed hours it is logged and the method returns false
                                    // in both branches.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Example: EntryWork at 08:35 and an Out at 09:10 give
                                        // ExitForBreak.
                                        if (update)
                                        {
                                            // Rewritten as ExitForBreak at the clocked time.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitForBreak with a Break OUT description.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Fixed-hours rejection while the previous entry lies
                                        // inside the entry window.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The previous EntryWork lies outside the entry window, and
                                    // the outcome is the same as above.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Free mode: both paths store ExitForBreak.
                                        if (update)
                                        {
                                            // Rewritten as ExitForBreak.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitForBreak at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // The same rejection as above, for a previous entry
                                        // outside the window.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                //te or break or extra
                                if (update)
                                {
                                    // After any kind of exit, a further Out inside the entry
                                    // window closes work as ExitWork.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Example: ExitWork at 06:00 and an Out at 09:00 are added as
                                    // ExitWork at 09:00. Neither fixed hours nor the typology flag
                                    // is read here.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                //employee forgot to clock out after break
                                //check if it last enter was in the schedule enter hour
                                if (schedule.StartEntryHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopEntryHourDate)
                                {
                                    // EntryAfterBreak is handled like EntryWork here. The Out
                                    // becomes another break exit, or is logged and rejected with
                                    // fixed hours.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Free mode: both paths store ExitForBreak.
                                        if (update)
                                        {
                                            // Rewritten as ExitForBreak.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitForBreak with a Break OUT description.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Fixed-hours rejection after a return from a break inside
                                        // the window.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Previous return from a break outside the window: the outcome
                                    // is the same.
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Free mode: ExitForBreak on both paths.
                                        if (update)
                                        {
                                            // Rewritten as ExitForBreak.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitForBreak at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Fixed-hours rejection for this case too.
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        // Nothing is written.
                                        return false;
                                    }
                                }

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an extra-hours entry the Out closes that outside-schedule
                                // time. The typology setting picks ExitWork or ExitExtraHours.
                                if (update)
                                {
                                    // Example: EntryExtraHours at 07:00 and an Out at 09:00 give
                                    // ExitExtraHours when the flag is off.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                    }
                                }

                                // One write, then return.
                                return true;

                            }
                            else
                            {
                                // Unknown previous types return false here without a log line.
                                return false;
                            }
                        }
                        else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                        {
                            // Between the windows, every known previous type leads to
                            // ExitForBreak. The later-movement check used for a first Out is not
                            // applied once a previous movement exists, so an Out here never ends
                            // the day on its own.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // Both sides of this test store ExitForBreak, and the fixed-hours
                                // flag is not read anywhere in this band.
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // Update path for a previous entry from today.
                                    if (update)
                                    {
                                        // Rewritten as ExitForBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitForBreak with a Break OUT description.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;

                                }
                                else
                                {
                                    // A previous entry earlier than StartEntryHourDate gets the
                                    // same type.
                                    if (update)
                                    {
                                        // Rewritten as ExitForBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitForBreak at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;
                                }

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // Even after a completed exit, an Out between the windows is
                                // stored as a break exit.
                                if (update)
                                {
                                    // Example: ExitWork at 12:00 and an Out at 14:00 give
                                    // ExitForBreak at 14:00.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitForBreak at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                //daily employee forgot to clock in after break
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // A second break exit in a row is stored as another
                                    // ExitForBreak; nothing here pairs it with a return.
                                    if (update)
                                    {
                                        // Example: ExitForBreak at 12:00 and another Out at 13:00
                                        // give a second ExitForBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitForBreak at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;
                                }
                                else
                                {
                                    // An older break exit gives the same type.
                                    if (update)
                                    {
                                        // Rewritten as ExitForBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitForBreak at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;

                                }

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // Example: EntryExtraHours at 07:00 and an Out at 12:00.
                                if (update)
                                {
                                    // An Out between the windows after an extra-hours entry is
                                    // also a break exit, not an extra-hours exit.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitForBreak with a Break OUT description.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, String.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else
                            {
                                // Unknown previous type between the windows: a log line is written
                                // and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2579 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }
                        }
                        else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                        {

                            // Exit window after an entry. Example: EntryWork at 08:45 and an Out
                            // at 18:20.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                //check if it last enter was in the schedule enter hour
                                if (schedule.StartEntryHourDate <= dateOfLastMovement)
                                {
                                    // An Out in the exit window after an entry ends the working
                                    // day. The check on the previous date does not change the
                                    // type, only which branch handles it. Fixed hours move an
                                    // added exit to schedule.ExitHourDate.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Fixed hours, update path: the clocked time is kept.
                                        if (update)
                                        {
                                            // Rewritten as ExitWork at 18:20.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // With an ExitHourDate of 18:00, the 18:20 Out is
                                            // added at 18:00, and the description shows 18:00.
                                            AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // Free mode keeps the clocked time on both paths.
                                        if (update)
                                        {
                                            // Rewritten as ExitWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                }
                                else
                                {
                                    // Previous entry earlier than StartEntryHourDate: the same
                                    // fixed/free split applies.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                    {
                                        // Update path keeps the clocked time.
                                        if (update)
                                        {
                                            // Rewritten as ExitWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Fixed hours: added as ExitWork at ExitHourDate.
                                            AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        // Free mode.
                                        if (update)
                                        {
                                            // Rewritten as ExitWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    // A single return serves both modes.
                                    return true;
                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork)
                            {
                                //te or break or extra
                                if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // After an ExitWork, another Out in the exit window adds a
                                    // second ExitWork. With fixed hours it is logged and the
                                    // method returns false.
                                    if (update)
                                    {
                                        // Example: ExitWork at 17:40 and an Out at 18:10 give a
                                        // second ExitWork at 18:10.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // The description reads extraHours OUT, although the type
                                        // is ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;
                                }
                                else
                                {
                                    // This log passes 1 as its second argument, unlike the other
                                    // fixed-hours rejections, which pass -1, and it carries no
                                    // employee id.
                                    AddLogInformation("Application Core (NewMoviment) - moviment ignored because parameter scheduleEntryAndExitHourFixed!!", 1);
                                    // Nothing is written.
                                    return false;
                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                //TE OR BREAK OR EXTRA
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // With fixed hours, an Out in the exit window after an
                                    // extra-hours exit closes work as ExitWork, added at
                                    // schedule.ExitHourDate.
                                    if (update)
                                    {
                                        // Update path under fixed hours keeps the clocked time.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Example: ExitExtraHours at 17:35 and an Out at 18:15
                                        // with fixed hours give ExitWork added at 18:00.
                                        AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }

                                    // One write, then return.
                                    return true;
                                }
                                else
                                {
                                    // In free mode, the date of the previous extra-hours exit
                                    // picks the type.
                                    if (schedule.StartExitHourDate <= dateOfLastMovement && dateOfLastMovement <= schedule.StopExitHourDate)
                                    {
                                        // When the previous extra-hours exit also lies inside the
                                        // exit window, this Out continues outside-schedule time,
                                        // typed by the typology setting.
                                        if (update)
                                        {
                                            // Update path typology switch.
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            {
                                                // Flag on: ExitWork.
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                            }
                                            else
                                            {
                                                // Flag off: ExitExtraHours.
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                            }
                                        }
                                        else
                                        {
                                            // Add path typology switch.
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            {
                                                // Flag on: added as ExitWork.
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                            }
                                            else
                                            {
                                                // Flag off: added as ExitExtraHours.
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                            }
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                    else
                                    {
                                        // A previous extra-hours exit outside the exit window is
                                        // followed by ExitWork.
                                        if (update)
                                        {
                                            // Example: ExitExtraHours at 07:00 and an Out at 18:00
                                            // give ExitWork.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            // Added as ExitWork at the clocked time.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                        }

                                        // One write, then return.
                                        return true;
                                    }
                                }
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                // An Out in the exit window after a break exit ends the day with
                                // no stored return from the break. Fixed hours move an added row
                                // to schedule.ExitHourDate.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    // Update path under fixed hours keeps the clocked time.
                                    if (update)
                                    {
                                        // Rewritten as ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Example: ExitForBreak at 13:00 and an Out at 18:25 with
                                        // fixed hours give ExitWork added at 18:00.
                                        AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " schedule OUT on date: " + schedule.ExitHourDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Free mode keeps the clocked time on both paths.
                                    if (update)
                                    {
                                        // Rewritten as ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Added as ExitWork at the clocked time.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                }

                                // A single return serves both modes.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // After an extra-hours entry, an Out in the exit window closes
                                // that extra-hours period rather than regular work.
                                if (update)
                                {
                                    // Example: EntryExtraHours at 07:00 and an Out at 18:00 give
                                    // ExitExtraHours with the flag off.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else
                            {
                                // Unknown previous type in the exit window: a log line is written
                                // and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2678 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }

                        }
                        else if (movementDate > schedule.StopExitHourDate)
                        {
                            // Example: EntryWork at 09:00 and an Out at 19:45.
                            if (movementType == AppIdentifiers.idMovimentsTypeEntryWork || movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // After the exit window, an Out following an entry is ExitWork,
                                // never ExitExtraHours. The time past the window is not split off
                                // here.
                                if (update)
                                {
                                    // Rewritten as ExitWork at 19:45.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    // Added as ExitWork at the clocked time.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                }

                                // One write, then return.
                                return true;

                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeExitWork || movementType == AppIdentifiers.idMovimentsTypeExitForBreak || movementType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // An Out after the window that follows an exit is outside-schedule
                                // time, typed by the typology setting.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                    }
                                }

                                // One write, then return.
                                return true;
                            }
                            else if (movementType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                            {
                                // An Out after the window following an extra-hours entry closes
                                // that period as outside-schedule time.
                                if (update)
                                {
                                    // Update path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: ExitWork.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: ExitExtraHours.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    // Add path typology switch.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    {
                                        // Flag on: added as ExitWork.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        // Flag off: added as ExitExtraHours.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);

                                    }
                                }

                                // One write, then return.
                                return true;

                            }
                            else
                            {
                                // Unknown previous type after the exit window: a log line is
                                // written and the clocking is rejected.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + movementType.ToString() + ") line 2707 . " + idEmployees, 1);
                                // Nothing is written.
                                return false;
                            }

                        }

                    }
                }
            }

            // Reached on days without a schedule, on vacation or holiday, and by scheduled
            // clockings for which no branch above returned. Here the type depends only on attState
            // and the previous type. The schedule windows, ScheduleEntryAndExitHourFixed and
            // TypologyExtraHoursOnlyOnDaysWithoutSchedule are not read, so outside-schedule time
            // is always stored with the extra-hours types.
            if (lastMovement == null)
            {
                // The first movement on such a day is always stored as extra hours, even when it
                // falls at the usual working hour.
                if (attState == (int)ClockingType.In || attState == (int)ClockingType.OvertimeIn)
                {
                    // Example: a first In at 09:00 on a holiday is rewritten as EntryExtraHours.
                    if (update)
                    {
                        // The schedule object is still passed, although its windows are not read
                        // here.
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                    }
                    else
                    {
                        // This description has a double space before on date.
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                    }

                    // One write, then return.
                    return true;

                }
                else if (attState == (int)ClockingType.Out || attState == (int)ClockingType.OvertimeOut)
                {
                    // A first Out with nothing to close is stored as ExitExtraHours.
                    if (update)
                    {
                        // Example: a first Out at 17:00 on a day without a schedule is rewritten
                        // as ExitExtraHours.
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                    }
                    else
                    {
                        // Added as ExitExtraHours at the clocked time.
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS OUT on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        // The add path returns here and the update path at the return below. Both
                        // report true.
                        return true;
                    }

                    // Reached by the update path after its single write.
                    return true;

                }

            }
            else
            {
                // Only the previous type is read here; its date plays no part.
                var movementTypeId = lastMovement.MovimentType;

                // OvertimeIn is handled exactly like In, and OvertimeOut like Out. The overtime
                // state never selects a type on its own. With a previous movement, an In becomes
                // EntryExtraHours for each of the six known previous types.
                if (attState == (int)ClockingType.In || attState == (int)ClockingType.OvertimeIn)
                {
                    // Example: EntryWork stored the day before and an In today on a holiday.
                    if (movementTypeId == AppIdentifiers.idMovimentsTypeEntryWork || movementTypeId == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        // A second In after an entry is stored as EntryExtraHours rather than
                        // rejected, so consecutive Ins are kept.
                        if (update)
                        {
                            // Rewritten as EntryExtraHours.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as EntryExtraHours at the clocked time.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;

                    }
                    else if (movementTypeId == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        // An In after an extra-hours entry adds one more EntryExtraHours.
                        if (update)
                        {
                            // Rewritten as EntryExtraHours.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as EntryExtraHours at the clocked time.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;
                    }
                    else if (movementTypeId == AppIdentifiers.idMovimentsTypeExitWork || movementTypeId == AppIdentifiers.idMovimentsTypeExitForBreak || movementTypeId == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        // After any exit, the In also becomes EntryExtraHours.
                        if (update)
                        {
                            // Rewritten as EntryExtraHours.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as EntryExtraHours at the clocked time.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;
                    }

                }
                else
                if (attState == (int)ClockingType.Out || attState == (int)ClockingType.OvertimeOut)
                {
                    // Example: EntryWork stored the day before and an Out today give ExitWork.
                    if (movementTypeId == AppIdentifiers.idMovimentsTypeEntryWork || movementTypeId == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        // An Out after a regular entry closes it as ExitWork.
                        if (update)
                        {
                            // Rewritten as ExitWork.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as ExitWork with a SCHEDULE OUT description.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, String.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;

                    }
                    else if (movementTypeId == AppIdentifiers.idMovimentsTypeExitWork || movementTypeId == AppIdentifiers.idMovimentsTypeExitForBreak || movementTypeId == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        // After any exit, or after an extra-hours entry below, an Out is stored as
                        // ExitExtraHours.
                        if (update)
                        {
                            // Rewritten as ExitExtraHours.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as ExitExtraHours at the clocked time.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;

                    }
                    else if (movementTypeId == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        // An Out after an extra-hours entry closes it as ExitExtraHours.
                        if (update)
                        {
                            // Rewritten as ExitExtraHours.
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            // Added as ExitExtraHours at the clocked time.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, String.Empty, "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate.ToString(), workCode, tnaEvent, reasonDto);
                        }

                        // One write, then return.
                        return true;

                    }
                }

                // Reached when attState is neither an In nor an Out state, or when the previous
                // type is not one of the known identifiers. The log line carries both values so
                // the case can be traced.
                AddLogInformation("ERROR FINDING MOVIMENT TYPE... " + attState.ToString() + " OR LAST moviment type " + movementTypeId.ToString(), 1);
                // The log line is written before returning, and nothing is stored.
                return false;
            }
            // Reached only when nothing was written, and the method then returns false. The
            // ClientId prefix is added only when ClientId differs from the empty string, and
            // enrollNumber is read nowhere else in the method.
            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "New ProccessManualMovements end: idDevice: " + idDevice +"; enrollNumber: " + enrollNumber + "; date: " + movementDate);
            // Reached only when lastMovement is null and attState is none of In, OvertimeIn, Out
            // and OvertimeOut. Every other path returns earlier.
            return false;

        }

    }
}
