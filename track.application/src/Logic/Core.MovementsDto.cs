/*
 * Applies the rules that run when an employee's clock movement is recorded or reclassified, and
 * adds small helpers that create extra-hour, profile and device-command records.
 * CheckMovementsParametersDto may insert generated movements one second before the incoming one,
 * such as an automatic attendance start or a task stop, and it closes open task-management
 * records. UpdateMovementsDto sets the movement's type and approval, books absences for late
 * arrivals or early exits, and decides whether a movement flagged for both time and access stays a
 * time movement or becomes access-only. Both methods work on the day's movement list the caller
 * passes in. UpdateMovementsDto removes movements from that list as they become unapproved or
 * access-only, so later checks in the same call ignore them, and it persists the movement once at
 * the end. The command helpers build pipe-delimited strings that AddCommandsDeviceDto stores for a
 * device.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

using track.application.Interfaces;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Models;

using track.infrastructure.logging;

using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using EnumMovementSource = track.domain.Enums.MovementSource;
using System.Reflection;
using System.Linq;
using track.domain.Enums;

namespace track.application.Logic
{
    public partial class Core
    {
        #region Functions

        public void CheckMovementsParametersDto(List<MovementDto> movementsOfDay, MovementDto movement, ScheduleDto schedule = null)
        {
            // Every failure in the checks below is caught and only written to the debug log, so a
            // failed automatic movement or task close never reaches the caller.
            try
            {
                // The schedule and the day's movements are loaded only when the caller did not
                // supply them, so a caller that passes both avoids the extra lookups.
                if (schedule == null)
                    schedule = GetScheduleFromMovementDate(movement.IdEmployee, movement.Date);

                // The day window is the schedule's StartOfDay to EndOfDay. The remaining GetList
                // arguments are passed through as they are.
                if (movementsOfDay == null)
                    movementsOfDay = _logic.MovementRepository.GetList(new List<Guid> { movement.IdEmployee }, schedule.StartOfDay, schedule.EndOfDay, true, false, 1, false);

                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "CheckMovementsParametersDto");

                // Automatic attendance start applies only when the incoming movement is itself a
                // work-code movement.
                if (_logic.Parameters.ParametersDto.AutomaticStartAssiduity && DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode))
                {
                    // This keeps earlier movements of the same day whose WorkCode parses as an
                    // integer from -1 to 10. Codes such as "0" or "5" match, while "12" or
                    // non-numeric codes do not.
                    var movementsOfDayWithWorkCode = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out int workCodeValue) && workCodeValue >= -1 && workCodeValue <= 10 && x.Date >= schedule.StartOfDay && x.Date < movement.Date).ToList();
                    if (movementsOfDayWithWorkCode != null && movementsOfDayWithWorkCode.Count == 0)
                    {
                        //primeiro movimento no dia, com código de assiuidade válido
                        var movementsOfDayWithAccessOrTimeOperation = movementsOfDay.Where(x => ((!int.TryParse(x.WorkCode, out int workCodeValue) || workCodeValue > 10) && (x.Date >= schedule.StartOfDay && x.Date < movement.Date))).ToList();
                        // No earlier movement of the day exists in either group, so the incoming
                        // one is the day's first. A start movement with work code "0" is inserted
                        // one second earlier, so it sorts first. For example, a movement at
                        // 08:00:00 produces a generated start at 07:59:59.
                        if (movementsOfDayWithAccessOrTimeOperation != null && movementsOfDayWithAccessOrTimeOperation.Count == 0)                        
                            AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, EnumMovementSource.Application, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, movement.Latitude.GetValueOrDefault(), movement.Longitude.GetValueOrDefault());
                        
                    }
                    else
                    {
                        //existe um primeiro movimento
                        MovementDto firstMovimentOfDayWithWorkCode = movementsOfDayWithWorkCode.LastOrDefault();
                        // This uses the last element of the filtered list, whose order comes from
                        // the list as loaded. If that movement is an exit, the employee is
                        // currently out, and a new start may be needed.
                        if (DomainLogicHelper.IsExitMovement(firstMovimentOfDayWithWorkCode.MovimentType, false))
                        {
                            DateTime lastMovimentDate = firstMovimentOfDayWithWorkCode.Date;
                            // This checks for non-work-code movements (non-numeric or above 10)
                            // strictly between that exit and the incoming movement.
                            var movementsOfDayWithAccessOrTimeOperationAfterStart = movementsOfDay.Where(x => ((!int.TryParse(x.WorkCode, out int workCodeValue) || workCodeValue > 10) && (x.Date > lastMovimentDate && x.Date < movement.Date))).ToList();

                            // A start is inserted only when nothing else happened after the exit.
                            // An access movement in between suppresses it.
                            if (movementsOfDayWithAccessOrTimeOperationAfterStart != null && movementsOfDayWithAccessOrTimeOperationAfterStart.Count == 0)
                                AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, EnumMovementSource.Application, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, movement.Latitude.GetValueOrDefault(), movement.Longitude.GetValueOrDefault());
                        }
                    }
                }

                // For a movement outside the work-code category, this closes a task left open and
                // then finishes the day's open task-management records.
                if (_logic.Parameters.ParametersDto.AutomaticCloseTask && !DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode))
                {
                    DateTime movementDateTrunc = movement.Date.IgnoreMilliseconds();
                    // This is the last other movement in list order dated before the incoming one,
                    // with milliseconds ignored, so a movement in the same second does not count
                    // as earlier.
                    MovementDto movementBeforeIn = movementsOfDay.LastOrDefault(m => m.IdMoviments != movement.IdMoviments && m.Date < movementDateTrunc);
                    if (movementBeforeIn != null)
                    {
                        //já existiu um movimento de tarefa
                        if (DomainLogicHelper.IsWorkCodeMovement(movementBeforeIn.WorkCode))
                        {
                            //o movimento anterior é de tarefa e é de entrada   
                            //o utilizador esqueceu-se de carregar na saída de tarefa, emitir um "Stop task movement"
                            if (movementBeforeIn.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementBeforeIn.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                                // The stop reuses the open task's WorkCode and is dated one second
                                // before the incoming movement, so the task ends just before
                                // attendance resumes.
                                AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, EnumMovementSource.Application, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático com movimento de assiduidade", null, movementBeforeIn.WorkCode, 1, null, "", 0, movement.Latitude.GetValueOrDefault(), movement.Longitude.GetValueOrDefault());
                            }
                        }
                    }

                    // Task-management records returned for this employee and day are each closed
                    // and saved individually.
                    List<TaskManagementEmployeeOrMachineMovementDto> taskManagementEmployeeOrMachineMovementDtoList = _logic.TaskManagementRepository.GetTaskManagementEmployeeOrMachineMovementListDtoToClose(new List<Guid>() { movement.IdEmployee }, schedule.StartOfDay, schedule.EndOfDay);

                    if (taskManagementEmployeeOrMachineMovementDtoList != null)
                    {
                        foreach (TaskManagementEmployeeOrMachineMovementDto taskManagementEmployeeOrMachineMovementDto in taskManagementEmployeeOrMachineMovementDtoList)
                        {
                            // The end time is the same one-second-earlier instant used for
                            // generated movements.
                            taskManagementEmployeeOrMachineMovementDto.EndDate = movement.Date.AddSeconds(-1);
                            taskManagementEmployeeOrMachineMovementDto.Done = true;
                            taskManagementEmployeeOrMachineMovementDto.OnBreak = false;
                            // All employees assigned to the record are marked as having finished
                            // it.
                            taskManagementEmployeeOrMachineMovementDto.IdEmployeesThatFinished = taskManagementEmployeeOrMachineMovementDto.IdEmployees;
                            _logic.CrudService.Update<TaskManagementEmployeeOrMachineMovementDto>(taskManagementEmployeeOrMachineMovementDto);
                        }                           
                    }
                }

                // When only one task may be open at a time, a new work-code entry first stops the
                // previous open task. This rule checks IsEntryMovement with true, unlike the false
                // used elsewhere in this file.
                if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously && DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode) && DomainLogicHelper.IsEntryMovement(movement.MovimentType, true))
                {
                    DateTime movementDateTrunc = movement.Date.IgnoreMilliseconds();
                    // The lookup is the same as in the automatic-close branch above, so both
                    // branches pick the same preceding movement.
                    MovementDto movementBeforeIn = movementsOfDay.LastOrDefault(m => m.IdMoviments != movement.IdMoviments && m.Date < movementDateTrunc);
                    if (movementBeforeIn != null)
                    {
                        //já existiu um movimento de tarefa
                        if (DomainLogicHelper.IsWorkCodeMovement(movementBeforeIn.WorkCode))
                        {
                            //o movimento anterior é de tarefa e é de entrada   
                            //o utilizador esqueceu-se de carregar na saída de tarefa, emitir um "Stop task movement"
                            if (movementBeforeIn.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movementBeforeIn.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                                // This differs from the earlier stop only in its note text, which
                                // marks a close caused by starting another task.
                                AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, EnumMovementSource.Application, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático", null, movementBeforeIn.WorkCode, 1, null, "", 0, movement.Latitude.GetValueOrDefault(), movement.Longitude.GetValueOrDefault());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The failing method's name is added to the log line so the entry can be traced
                // back to this method.
                string currentMethod = MethodBase.GetCurrentMethod().Name;

                string st = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + currentMethod + ": " + e.Message + " | StackTrace: " + e.StackTrace;
                AppLog.Log.Debug(st);
            }
            
            return;
        }


        /// <summary>
        /// Update movements
        /// </summary>
        /// <param name="movementsOfDay">Employee's movements of day</param>
        /// <param name="movement">Movement to update</param>
        /// <param name="idMovimentType">Next type of moviment</param>
        /// <param name="schedule">Schedule of those date</param>
        public void UpdateMovementsDto(List<MovementDto> movementsOfDay, MovementDto movement, Guid idMovimentType, ScheduleDto schedule, EmployeeParameterSettings employeeParameters, ReasonDto reasonDto, List<AbsenceWithReasonDto> employeeAbsences)
        {
            // Each branch that alters the movement sets this flag, so at most one Update for the
            // movement runs at the end.
            bool hasChange = false;
            //Update type
            if (movement.MovimentType != idMovimentType)
            {
                movement.MovimentType = idMovimentType;
                hasChange = true;
            }

            //Necessita de aprovação
            if (movement.AprovmentLevel == 0 && schedule.EmployeeHasSchedule)
            {
                // Approval starts out granted and is withdrawn only by the outside-schedule rule
                // below.
                bool approved = true;
                bool requiredApprovalMovementsOutsideSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                // Employee-specific settings replace the global parameter when DifferentParameters
                // is set.
                if (employeeParameters.DifferentParameters)
                    requiredApprovalMovementsOutsideSchedule = employeeParameters.RequiredApprovalMovementsOutsideSchedule;

                if (requiredApprovalMovementsOutsideSchedule && !schedule.Isento)
                {
                    // A movement before StartEntryHourDate or after StopExitHourDate is
                    // unapproved, and exempt (Isento) schedules skip this check.
                    if (movement.Date < schedule.StartEntryHourDate || movement.Date > schedule.StopExitHourDate)
                        approved = false;
                    else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        //Check if movement is out of break interval, consider lunch as a break
                        bool returnBreak = false;

                        // Breaks are loaded lazily and stored on the schedule, so later calls that
                        // reuse the same schedule skip this load.
                        if (schedule.BreaksList.Count == 0)
                            schedule.BreaksList = GetScheduleBreaks(schedule);

                        // Each break not flagged ProccessTimeAndMovs is checked. A movement
                        // outside any one of them clears approved, and one inside any of them sets
                        // returnBreak. For example, with breaks 12:00–13:00 and 16:00–16:15, a
                        // movement at 12:30 fails the second break but fits the first, and the
                        // step below restores approval.
                        foreach (BreakDto pb in schedule.BreaksList)
                        {
                            if (!pb.ProccessTimeAndMovs)
                            {
                                if (movement.Date < pb.StartEntryHourDate || movement.Date > pb.StopExitHourDate)
                                    approved = false;
                                else
                                    returnBreak = true;
                            }
                        }

                        if (returnBreak && !approved)
                            approved = true;
                    }
                }

                //Update AprovmentLevel
                hasChange = true;
                // Whenever this block runs, the movement is marked changed and the computed
                // approval is stored.
                movement.AprovmentLevel = 0;
                movement.Approved = approved;

                // Unapproved movements leave the working list, so the first/last and absence
                // checks below ignore them.
                if (!approved)                
                    movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
            }

            // Absence booking needs a reason, a schedule and a non-null absence list, and applies
            // only to work-code movements.
            if (reasonDto != null && schedule.EmployeeHasSchedule && DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode) && employeeAbsences != null)
            {
                if (DomainLogicHelper.IsEntryMovement(movement.MovimentType, false))
                {
                    //check if is first moviment of day
                    List<MovementDto> movementsOfDayWithAccessOrTimeOperation = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out int workCodeValue) && workCodeValue >= -1 && workCodeValue <= 10 && x.Date >= schedule.StartOfDay && x.Date < movement.Date).ToList();
                    // This is a first attendance movement of the day that came after the scheduled
                    // entry, which makes it a late arrival.
                    if (movementsOfDayWithAccessOrTimeOperation != null && movementsOfDayWithAccessOrTimeOperation.Count == 0 && movement.Date > schedule.EntryHourDate)
                    {
                        //check if employee has absence that cover the movement
                        List<AbsenceWithReasonDto> employeeAbsenceCoverStartOfDay = employeeAbsences.Where(x => ((x.Absence.StartDate >= schedule.EntryHourDate && x.Absence.StartDate <= movement.Date) || (x.Absence.EndDate >= schedule.EntryHourDate && x.Absence.EndDate <= movement.Date) || (x.Absence.StartDate <= schedule.EntryHourDate && x.Absence.EndDate >= movement.Date))).ToList();
                        // This runs only when no existing absence starts, ends or spans within the
                        // window from entry hour to the movement. For example, with entry at 09:00
                        // and a first movement at 09:40, an absence from 09:00 to 09:40 is booked
                        // under the given reason.
                        if (employeeAbsenceCoverStartOfDay == null || employeeAbsenceCoverStartOfDay.Count == 0)
                        {
                            // The absence is written only when CheckReasonsContingent returns an
                            // empty string.
                            string result = CheckReasonsContingent(movement.IdEmployee.ToString(), "", reasonDto.IdReasons.ToString(), schedule.EntryHourDate, movement.Date, false, true, false);
                            if (result == "")
                                ProcessAbsencesToDB(movement.IdEmployee, schedule.EntryHourDate, movement.Date, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out List<Guid> employeesOfWorkCodeContinencyList);
                        }
                    }
                }
                else if (DomainLogicHelper.IsExitMovement(movement.MovimentType, false))
                {
                    //check if is last moviment of day
                    List<MovementDto> movementsOfDayWithAccessOrTimeOperation = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out int workCodeValue) && workCodeValue >= -1 && workCodeValue <= 10 && x.Date > movement.Date && x.Date <= schedule.EndOfDay).ToList();
                    // This is the mirror case of a late arrival: a last attendance movement of the
                    // day that comes before the scheduled exit hour, which makes it an early exit.
                    if (movementsOfDayWithAccessOrTimeOperation != null && movementsOfDayWithAccessOrTimeOperation.Count == 0 && movement.Date < schedule.ExitHourDate)
                    {
                        //check if employee has absence that cover the movement
                        List<AbsenceWithReasonDto> employeeAbsenceCoverEndOfDay = employeeAbsences.Where(x => ((x.Absence.StartDate >= movement.Date && x.Absence.StartDate <= schedule.ExitHourDate) || (x.Absence.EndDate >= movement.Date && x.Absence.EndDate <= schedule.ExitHourDate) || (x.Absence.StartDate <= movement.Date && x.Absence.EndDate >= schedule.ExitHourDate))).ToList();
                        if (employeeAbsenceCoverEndOfDay == null || employeeAbsenceCoverEndOfDay.Count == 0)
                        {
                            // The window checked and booked runs from the exit movement up to
                            // schedule.ExitHourDate.
                            string result = CheckReasonsContingent(movement.IdEmployee.ToString(), "", reasonDto.IdReasons.ToString(), movement.Date, schedule.ExitHourDate, false, true, false);
                            if (result == "")
                                ProcessAbsencesToDB(movement.IdEmployee, movement.Date, schedule.ExitHourDate, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out List<Guid> employeesOfWorkCodeContinencyList);
                        }
                    }
                }
            }

            // With this parameter on, a dual time-and-access movement stays a time movement only
            // for the work codes "0", "1", "-1" and the empty code.
            if (_logic.Parameters.ParametersDto.AccessTimeMovimentWithWorkCode && movement.IsTimeMoviment && movement.IsAccessMoviment)
            {
                // Any other code turns it into an access-allowed movement and drops it from the
                // day list.
                if (movement.WorkCode != "0" && movement.WorkCode != "1" && movement.WorkCode != "" && movement.WorkCode != "-1")
                {
                    movement.InsertType = 0;
                    movement.IsTimeMoviment = false;
                    movement.IsAccessMoviment = true;
                    movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                    hasChange = true;
                    movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                }   
            }
            else if (_logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0 && movement.IsTimeMoviment && movement.IsAccessMoviment)
            {
                //check if is exit mov
                if (DomainLogicHelper.IsExitMovement(movement.MovimentType, false))
                {
                    // The look-ahead window starts one second after the exit and ends
                    // TimeBetweenAccessMovs minutes later. For example, with 5 minutes, an exit at
                    // 18:00:00 queries 18:00:01 to 18:05:00.
                    List<MovementDto> employeeMovementsOnInterval = _logic.MovementRepository.GetList(new List<Guid> { movement.IdEmployee }, movement.Date.AddSeconds(1), movement.Date.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), false, false, 1, false);
                    if (employeeMovementsOnInterval != null && employeeMovementsOnInterval.Count > 0)
                    {
                        bool changeMovStatus = false;
                        AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Employee has moviments in period of time access. Update moviments to access only");
                        // Only the first movement in the window that was not manually classified
                        // is converted and saved. The loop stops there, and manually classified
                        // ones are left alone.
                        foreach(MovementDto move in employeeMovementsOnInterval)
                        {
                            if (!move.ManualyClassified)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Movs are not manualyClassified");
                                changeMovStatus = true;
                                move.InsertType = 0;
                                move.IsTimeMoviment = false;
                                move.IsAccessMoviment = true;
                                move.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                _logic.CrudService.Update<MovementDto>(move);
                                movementsOfDay.RemoveAll(x => x.IdMoviments == move.IdMoviments);
                                break;
                            }
                        }
                        //changes only if there are one or more moveemnts that are not manualyClassified
                        if (changeMovStatus)
                        {
                            // When a later movement was converted, the exit itself is also treated
                            // as access-only. When none was, it keeps its time status.
                            movement.InsertType = 0;
                            movement.IsTimeMoviment = false;
                            movement.IsAccessMoviment = true;
                            movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                            hasChange = true;
                            movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                        }
                        else
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "There are no movs not manualy classified in interval");
                    }
                    else
                        AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Employee does not have moviments in the selected time, moviment will be time moviment");
                }
                else
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Moviment is entry, don't check if is access mov");
            }
            else if (movement.InsertType == 1 || movement.AprovmentLevel == 0) //terminal operation
            {
                // For operator-chosen or unapproved-level movements flagged as both time and
                // access, this decides whether the movement keeps counting for time.
                if (movement.IsTimeMoviment && movement.IsAccessMoviment)
                {
                    //we change the inserttype when the movement is operator choice (insertype = 1), or when it needs approval because in a Zk-type terminal we have two moviments types for the same operation 
                    hasChange = true;
                    // The movement is demoted by default and regains time status only if it is the
                    // first or the last attendance movement of the day.
                    movement.IsTimeMoviment = false;

                    // This selects the day's movements with an integer work code from -1 to 10, in
                    // list order. The first and last elements define the day's span.
                    List<MovementDto> movementsByUserBeforeAndAfterOrAfterTheSecondSave = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out int workCodeValue) && workCodeValue >= -1 && workCodeValue <= 10).ToList();
                    if (movementsByUserBeforeAndAfterOrAfterTheSecondSave != null && movementsByUserBeforeAndAfterOrAfterTheSecondSave.Count > 0)
                    {
                        MovementDto movementFirst = movementsByUserBeforeAndAfterOrAfterTheSecondSave[0];
                        MovementDto movementLast = movementsByUserBeforeAndAfterOrAfterTheSecondSave[movementsByUserBeforeAndAfterOrAfterTheSecondSave.Count - 1];
                        DateTime startDate = movementFirst.Date;
                        DateTime endDate = movementsByUserBeforeAndAfterOrAfterTheSecondSave[movementsByUserBeforeAndAfterOrAfterTheSecondSave.Count - 1].Date;

                        // A movement at or before the current first one becomes the new first time
                        // movement.
                        if (movement.Date <= startDate)
                        {
                            movement.IsTimeMoviment = true;
                            movement.InsertType = 1;

                            // if there were movementsBy user on save and at least one date is different, then changes the movement to access moviment
                            //if more than one save has been performed with the same operation type, it may exist multiples moviments for that date
                            if (movementFirst.InsertType == 1 && startDate != endDate && movement.Date != startDate)
                            {
                                // The previous first, when it was also operator-chosen and the
                                // span covers more than one instant, becomes access-only, is saved
                                // and is removed from the list.
                                movementFirst.InsertType = 0;
                                movementFirst.IsTimeMoviment = false;
                                movementFirst.IsAccessMoviment = true;
                                movementFirst.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;

                                _logic.CrudService.Update<MovementDto>(movementFirst);
                                //this is necessary because we are updating a list and then using it
                                movementsOfDay.RemoveAll(x => x.IdMoviments == movementFirst.IdMoviments);
                            }
                        }
                        else if (movement.Date >= endDate)
                        {
                            // This is the mirror case: a movement at or after the current last one
                            // becomes the new last time movement, and the previous last may be
                            // demoted the same way.
                            movement.IsTimeMoviment = true;
                            movement.InsertType = 1;

                            // if there were movementsBy user on save and at least one date is different, then changes the movement to access moviment
                            //if more than one save has been performed with the same operation type, it may exist multiples moviments for that date
                            if (movementLast.InsertType == 1 && startDate != endDate && movement.Date != endDate)
                            {
                                movementLast.InsertType = 0;
                                movementLast.IsTimeMoviment = false;
                                movementLast.IsAccessMoviment = true;
                                movementLast.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;

                                _logic.CrudService.Update<MovementDto>(movementLast);
                                //this is necessary because we are updating a list and then using it
                                movementsOfDay.RemoveAll(x => x.IdMoviments == movementLast.IdMoviments);
                            }
                        }
                    }
                    else
                    {
                        // With no attendance movements in the list, the movement is kept as a time
                        // movement.
                        movement.IsTimeMoviment = true;
                        movement.InsertType = 1;
                    }

                    //Transform access mov
                    if (!movement.IsTimeMoviment)
                    {
                        // A movement strictly between the first and last ends up here as
                        // access-allowed and is taken off the day list.
                        movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                        movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                    }
                }
            }

            // A single save covers type, approval and classification changes made above.
            if(hasChange)
                _logic.CrudService.Update<MovementDto>(movement);            
        }


        /// <summary>
        /// This picks the extra-hour types for an employee in order: the employee's own list, then
        /// a country-specific list, then the customer default. It keeps only types with a positive
        /// factor.
        /// </summary>
        public List<TypeExtraHourDto> GetEmployeeTypeExtraHour(Guid idEmployees, Guid idCountry, bool differentTypeExtraHours)
        {
            //get the list of extra hours of customer
            List<TypeExtraHourDto> listTypeExtraHours = _logic.AuxiliarTables.TypeExtraHours;
            // When the employee has different types, the employee's list replaces the default even
            // if it is empty.
            if (differentTypeExtraHours)
            {
                //get the list of extra hours with different factors for a specific employee
                List<EmployeeTypeExtraHourDto> listEmployeeTypeExtraHour = _logic.CrudService.GetByFilter<EmployeeTypeExtraHourDto>(CrudFilter.In("IdEmployees", new List<Guid> { idEmployees }), CrudOrderBy.Ascending("IdEmployees"), CrudOrderBy.Ascending("Description"), CrudOrderBy.Ascending("Code"));

                listTypeExtraHours = listEmployeeTypeExtraHour.ToTypeExtraHourDtoList();
            }
            else if (idCountry != AppIdentifiers.idCountry)
            {
                //get the list of extra hours with different factors for a specific country
                List<TypeExtraHourByCountryDto> TypeExtraHourByCountryList = _logic.CrudService.GetByColumn<TypeExtraHourByCountryDto>(idCountry, "idCountry", CrudOrderBy.Ascending("Code"));
                // The country list is used only when that country differs from
                // AppIdentifiers.idCountry and has entries. Otherwise the default stays.
                if (TypeExtraHourByCountryList != null && TypeExtraHourByCountryList.Count > 0)
                    listTypeExtraHours = TypeExtraHourByCountryList.ToTypeExtraHourDtoList();  
            }

            //return all factors that value is higher than 0
            return listTypeExtraHours.Where(x => x.Factor > 0).ToList();
        }


        /// <summary>
        /// This returns the stored record, or null when CrudService.Add reports failure.
        /// </summary>
        public ExtraHourDto AddExtraHoursDto(Guid idEmployees, DateTime date, DateTime dateOfProcess, Decimal quantity, Guid idTypeExtraHour, Guid? idTypeExtraHourByCountry)
        {
            ExtraHourDto extraHourDto = new ExtraHourDto { IdEmployees = idEmployees, Date = date, DateOfProccess = dateOfProcess, Quantity = quantity, IdTypeExtraHours = idTypeExtraHour, IdTypeExtraHoursByCountry = idTypeExtraHourByCountry };

            bool addSuccess = _logic.CrudService.Add<ExtraHourDto>(extraHourDto);
            // The loop body returns on its first pass, so it behaves as a single conditional
            // return.
            while (addSuccess)
            {
                return extraHourDto;
            }

            return null;
        }

        /// <summary>
        /// A created profile is also appended to the two in-memory profile lists, so later lookups
        /// see it without a reload.
        /// </summary>
        public ProfileDto AddProfileDto(string name, string description = "", string workType = "", string code = "", bool availableToAllDepartments = true, bool enabled = true)
        {
            ProfileDto profileDto = new ProfileDto { Name = name, Description = description, WorkType = workType, Code = code, AvailableToAllDepartments = availableToAllDepartments, Enabled = enabled };

            bool addSuccess = _logic.CrudService.Add<ProfileDto>(profileDto);
            while (addSuccess)
            {
                _logic.AuxiliarTables.Profiles.Add(profileDto);
                _logic.EmployeeDetails.ProfileList.Add(profileDto);

                return profileDto;
            }

            return null;
        }
               
        public CommandsDeviceDto AddCommandsDeviceDto(Guid idDevices, Guid idCommandsDevicesType, string description = "", string command = "")
        {
            // The command is attributed to the current user in EmployeeDetails and stamped now, as CreateCommand does
            // (the command lists and the terminals' queues select and order by createdAt).
            CommandsDeviceDto commandsDeviceDto = new CommandsDeviceDto { IdDevices = idDevices, IdCommandsDevicesType = idCommandsDevicesType, IdUsers = _logic.EmployeeDetails.User.IdUsers, Description = description, Command = command, CreatedAt = DateTime.Now };

            // The record is returned only when the add succeeds, and null otherwise.
            Boolean addSuccess = _logic.CrudService.Add<CommandsDeviceDto>(commandsDeviceDto);
            while (addSuccess)
            {
                return commandsDeviceDto;
            }

            return null;
        }

        /// <summary>
        /// The command payload has sixteen pipe-separated fields in a fixed order. Booleans are
        /// formatted as True or False. For example, number 7 with defaults starts
        /// "7|True|True|True|True|True|0|15|True|…".
        /// </summary>
        public CommandsDeviceDto SendUsersCommand(Guid idDevices, int number, Boolean hasPassword = true, Boolean hasCard = true, Boolean hasFingerPrint = true, Boolean hasFace = true, Boolean hasAccess = true, int privilege = 0, int doorsInBio = 15, Boolean hasPalm = true, Boolean sendPassword = true, Boolean sendCard = true, Boolean sendFingerPrint = true, Boolean sendFace = true, Boolean sendPalm = true, Boolean sendVisibleLight = true, Boolean sendBioPhoto = true)
        {
           return AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSendUser, $"Enviar utilizador número {number} para o terminal", $"{number}|{hasPassword}|{hasCard}|{hasFingerPrint}|{hasFace}|{hasAccess}|{privilege}|{doorsInBio}|{hasPalm}|{sendPassword}|{sendCard}|{sendFingerPrint}|{sendFace}|{sendPalm}|{sendVisibleLight}|{sendBioPhoto}");
        }

        /// <summary>
        /// The code and name are trimmed and joined with a pipe, and a null becomes an empty field.
        /// The created command is not returned.
        /// </summary>
        public void SendWorkCodeCommand(Guid idDevices, string code, string name)
        {
            string safeCode = (code ?? String.Empty).Trim();
            string safeName = (name ?? String.Empty).Trim();
            AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSendWorkCode, $"Enviar work code {safeCode} - {safeName}", $"{safeCode}|{safeName}");
        }

        /// <summary>
        /// The payload is only the trimmed code, without the name field used by the send command.
        /// </summary>
        public void DeleteWorkCodeCommand(Guid idDevices, string code)
        {
            string safeCode = (code ?? String.Empty).Trim();
            AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteWorkCode, $"Eliminar work code {safeCode}", safeCode);
        }

        /// <summary>
        /// This returns 15 for the two device types tested and 0 for any other. The 15 matches
        /// SendUsersCommand's default doorsInBio.
        /// </summary>
        public static int DoorsInBioForZkSend(Guid deviceType)
        {
            if (deviceType == AppIdentifiers.idDevicesTypeZKInbio || deviceType == AppIdentifiers.idDevicesTypeZKC3)
                return 15;
            else
                return 0;
        }
        #endregion
    }
}
