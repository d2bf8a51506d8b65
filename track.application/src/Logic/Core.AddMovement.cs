/*
 * Records one device movement for an employee and returns the new movement's id as text, or "-1"
 * when the movement is a duplicate or anything throws. A valid movement takes up to four steps.
 * First, for a work-code movement that has a reason, it may file an absence covering a late first
 * entry or an early last exit. Second, it decides from the device type, tnaEvent, the system
 * parameters and the movements already stored for the schedule day whether the new record counts
 * as a time movement, an access movement or both; this can rewrite neighbouring movements as
 * access-only. Third, it flags whether the time falls inside the schedule window. Fourth, it saves
 * through AddMovementDto. All reads and writes go through the shared _logic services and
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public partial class Core
    {
        #region Movements

        /// <summary>
        /// The schedule values AppIdentifiers.idSchedules and "-1" both mean "no schedule", and
        /// they skip every schedule-based step. idEmployee and idDevice must be Guid strings. A
        /// parse failure is caught by the outer handler and turns into "-1".
        /// </summary>
        public string AddMovement(DateTime date, string idEmployee, string employeeName, string idSchedule,
                Guid moveType, string idDevice, string photo, string infoString, string workCode, int tnaEvent,
                ReasonDto reasonDto = null, string justification = "")
        {
            // Any exception thrown anywhere in the body is logged here, and the method then falls
            // through to return "-1". No partial result is returned, although updates already
            // written to other movements stay in place.
            try
            {
                // A duplicate writes nothing at all, not even the absence or the
                // neighbouring-movement rewrites, and the caller gets "-1".
                if (!IsDuplicatedMoviment(date, idEmployee, true, idDevice))
                {
                    bool generateTimeMoviment = true;
                    bool generateAccessMoviment = true;
                    bool scheduleValid = true;
                    // These starting values are set again before the device check, so the absence
                    // step below neither reads nor changes them.
                    int insertType = (int)MovimentInsertTypes.Automatik;

                    // The absence step needs three things: a work-code movement, a real schedule
                    // and a reason. If any one is missing, the movement is only classified and
                    // saved.
                    if (DomainLogicHelper.IsWorkCodeMovement(workCode) && idSchedule != AppIdentifiers.idSchedules.ToString() && idSchedule != "-1" && reasonDto != null)
                    {
                        ScheduleDto schedule = _logic.CrudService.Get<ScheduleDto>(Guid.Parse(idSchedule));
                        // The schedule day starts at midnight of the movement's date plus
                        // HourToChangeDay, is moved one day back when StartPreviousDay is set, and
                        // ends one second before the next start. Example: HourToChangeDay 06:00 on
                        // day D gives D 06:00 to D+1 05:59:59. With StartPreviousDay it gives D-1
                        // 06:00 to D 05:59:59.
                        DateTime startDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0).AddHours(schedule.HourToChangeDay.Hour).AddMinutes(schedule.HourToChangeDay.Minute);
                        if (schedule.StartPreviousDay) startDay = startDay.AddDays(-1);
                        DateTime stopDay = startDay.AddDays(1).AddSeconds(-1);

                        // Here the schedule hours are placed on the movement's calendar day as
                        // they are. They are not moved into the schedule day as the validity check
                        // further down does.
                        DateTime entryTimeStart = new DateTime(date.Year, date.Month, date.Day, schedule.EntryHour.Hour, schedule.EntryHour.Minute, schedule.EntryHour.Second);
                        DateTime startInputTimeStart = new DateTime(date.Year, date.Month, date.Day, schedule.StartEntryHour.Hour, schedule.StartEntryHour.Minute, schedule.StartEntryHour.Second);
                        DateTime stopInputTimeStart = new DateTime(date.Year, date.Month, date.Day, schedule.StopEntryHour.Hour, schedule.StopEntryHour.Minute, schedule.StopEntryHour.Second);

                        DateTime exitTimeStop = new DateTime(date.Year, date.Month, date.Day, schedule.ExitHour.Hour, schedule.ExitHour.Minute, schedule.ExitHour.Second);
                        DateTime startOutputTimeStop = new DateTime(date.Year, date.Month, date.Day, schedule.StartExitHour.Hour, schedule.StartExitHour.Minute, schedule.StartExitHour.Second);
                        DateTime stopOutputTimeStop = new DateTime(date.Year, date.Month, date.Day, schedule.StopExitHour.Hour, schedule.StopExitHour.Minute, schedule.StopExitHour.Second);

                        // An entry movement can only produce an absence for the gap between the
                        // scheduled entry and the movement itself.
                        if (DomainLogicHelper.IsEntryMovement(moveType, false))
                        {
                            // The search window stops one second before the movement, so a record
                            // at the same instant is not counted as an earlier movement.
                            var responseMovements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployee) }, startDay, date.AddSeconds(-1), false, false, (int)MovimentInsertTypes.Manual, false);
                            // Task movements are ignored. The absence is considered only when no
                            // other movement precedes this one in the schedule day, so only the
                            // first entry of the day can trigger it.
                            if (responseMovements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList().Count == 0)
                            {
                                // Only a late entry counts. Example: scheduled entry 09:00 and
                                // movement 09:40 qualify, while a movement at 08:55 skips the
                                // absence.
                                if (date > entryTimeStart)
                                {
                                    // Approved absences are searched ten minutes wider on each
                                    // side. For the 09:00/09:40 example, an approved absence
                                    // anywhere from 08:50 to 09:50 blocks a new one.
                                    var startFilterDateTime = entryTimeStart.AddMinutes(-10);
                                    var stopFilterDateTime = date.AddMinutes(10);
                                    List<AbsenceWithReasonDto> absencesWithReasonDtoList = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { Guid.Parse(idEmployee) }, startFilterDateTime, stopFilterDateTime, null, 0, (int)AbsenceStatus.Approved, false);
                                    if (absencesWithReasonDtoList == null || absencesWithReasonDtoList.Count == 0)
                                    {
                                        // An empty string from the contingent check is treated as
                                        // permission. Any other text skips the absence silently.
                                        if (CheckReasonsContingent(idEmployee, "", reasonDto.IdReasons.ToString(), entryTimeStart, date) == "")
                                        {
                                            // The absence runs from the scheduled entry to the
                                            // movement time, 09:00 to 09:40 in the example, using
                                            // the reason supplied with the movement. The out value
                                            // is discarded.
                                            ProcessAbsencesToDB(Guid.Parse(idEmployee), entryTimeStart, date, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out _);
                                        }
                                    }
                                }
                            }
                        }
                        else if (DomainLogicHelper.IsExitMovement(moveType, false))
                        {
                            // For an exit, later movements are searched from one second after the
                            // movement to the end of the schedule day. The absence applies only
                            // when this is the last non-task movement of the day.
                            var responseMovements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployee) }, date.AddSeconds(1), stopDay, false, false, (int)MovimentInsertTypes.Manual, false);
                            if (responseMovements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList().Count == 0)
                            {
                                // Only an early exit counts. Example: scheduled exit 18:00 and
                                // movement 17:20 give an absence from 17:20 to 18:00. Approved
                                // absences between 17:10 and 18:10 are checked first.
                                if (date < exitTimeStop)
                                {
                                    var startFilterDateTime = date.AddMinutes(-10);
                                    var stopFilterDateTime = exitTimeStop.AddMinutes(10);
                                    List<AbsenceWithReasonDto> absencesWithReasonDtoList = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { Guid.Parse(idEmployee) }, startFilterDateTime, stopFilterDateTime, null, 0, (int)AbsenceStatus.Approved, false);
                                    if (absencesWithReasonDtoList == null || absencesWithReasonDtoList.Count == 0)
                                    {
                                        if (CheckReasonsContingent(idEmployee, "", reasonDto.IdReasons.ToString(), date, exitTimeStop) == "")
                                        {
                                            ProcessAbsencesToDB(Guid.Parse(idEmployee), date, exitTimeStop, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out _);
                                        }
                                    }
                                }
                            }
                        }
                    }


                    //##### VERIF TIPO DE TERMINAL
                    generateTimeMoviment = true;
                    generateAccessMoviment = true;
                    insertType = (int)MovimentInsertTypes.Automatik;
                    // When the device is unknown, the type stays AppIdentifiers.idDevicesType and
                    // both device flags stay true. Both kinds of movement are then generated,
                    // unless the later parameter logic changes that.
                    Guid idDeviceType = AppIdentifiers.idDevicesType;

                    bool devAccessAndTime = false;
                    bool isAccessDevice = true;
                    bool isTimeDevice = true;

                    // The device record supplies its type, its time and access capabilities and
                    // AllMovsTimeAndAccess. The last one decides below whether neighbouring
                    // movements may be rewritten.
                    DeviceDto device = _logic.CrudService.Get<DeviceDto>(Guid.Parse(idDevice));
                    if (device != null)
                    {
                        idDeviceType = device.Type;
                        isAccessDevice = device.IsAccessDevice;
                        isTimeDevice = device.IsTimeDevice;
                        devAccessAndTime = device.AllMovsTimeAndAccess;
                    }

                    //##########
                    //Aparelhos Suprema
                    //##########
                    if (idDeviceType == AppIdentifiers.idDevicesTypeSuprema2 ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaBioEntry ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaBioEntryW ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaBiolite ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaBiostation ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaBiostation2 ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaDStation ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaFacestation ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaXPass ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaXPassSlim ||
                        idDeviceType == AppIdentifiers.idDevicesTypeSupremaXStation)
                    {
                        // For the device types listed above, tnaEvent decides the result. A
                        // negative value gives both kinds. ClockInFree, ClockOutFree or a
                        // time-only device gives time only. Any other event gives access only.
                        // Example: tnaEvent -1 gives time and access.
                        if (tnaEvent < 0)
                        {
                            generateTimeMoviment = true;
                            generateAccessMoviment = true;
                        }
                        else if (tnaEvent == (int)TnaEvent.ClockInFree || tnaEvent == (int)TnaEvent.ClockOutFree || (isTimeDevice && !isAccessDevice))
                        {
                            generateTimeMoviment = true;
                            generateAccessMoviment = false;
                        }
                        else
                        {
                            // This is reached for any other event on a device that is also an
                            // access device.
                            generateTimeMoviment = false;
                            generateAccessMoviment = true;
                        }
                    }
                    //##########
                    //Aparelhos Hikvision ou outros
                    //##########
                    else
                    {
                        // All other devices start from their own capability flags. Further rules
                        // apply only when the device is both a time and an access device.
                        generateTimeMoviment = isTimeDevice;
                        generateAccessMoviment = isAccessDevice;
                        // A failure inside this block is logged and the flags keep whatever values
                        // they had reached. The movement is still saved with those values.
                        try
                        {
                            if (generateTimeMoviment && generateAccessMoviment)
                            {
                                // When AccessTimeMovimentWithWorkCode is on, the work code alone
                                // decides, and existing movements are left untouched.
                                if (_logic.Parameters.ParametersDto.AccessTimeMovimentWithWorkCode)
                                {
                                    // Any work code other than Work, RestAutomatic, "" or "-1"
                                    // makes the movement access-only. It also replaces moveType
                                    // with the access-allowed type, and that replaced type is what
                                    // gets saved.
                                    if (workCode != ((int)WorkCodes.Work).ToString() && workCode != ((int)WorkCodes.RestAutomatic).ToString() && workCode != "" && workCode != "-1")
                                    {
                                        generateTimeMoviment = false;
                                        moveType = (Guid)AppIdentifiers.idMovimentsTypeAccessAllowed;
                                    }
                                    else
                                    {
                                        generateTimeMoviment = true;
                                    }
                                }
                                else
                                {
                                    // Without AllMovsTimeAndAccess, the movement starts as
                                    // access-only. The checks below may promote it to a time
                                    // movement and demote existing ones.
                                    if (!devAccessAndTime) //Caso nao defina ambos no aparelho
                                    {
                                        generateTimeMoviment = false;

                                        // With no schedule, the day runs from midnight to 23:59:59
                                        // of the movement's date.
                                        DateTime startScheduleDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                                        if (idSchedule != AppIdentifiers.idSchedules.ToString() && idSchedule != "-1")
                                        {
                                            ScheduleDto schedule = _logic.CrudService.Get<ScheduleDto>(Guid.Parse(idSchedule));
                                            startScheduleDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0).AddHours(schedule.HourToChangeDay.Hour).AddMinutes(schedule.HourToChangeDay.Minute);
                                            if (schedule.StartPreviousDay) startScheduleDay = startScheduleDay.AddDays(-1);
                                        }
                                        DateTime stopScheduleDay = startScheduleDay.AddDays(1).AddSeconds(-1); ;


                                        // TimeBetweenAccessMovs is a number of minutes. When it is
                                        // positive, it replaces the first/last-of-day rule below.
                                        if (_logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0)
                                        {
                                            // The window is plus or minus TimeBetweenAccessMovs
                                            // minutes around the movement, and only movements on a
                                            // different calendar day are kept. Example: with 30
                                            // minutes and a movement at 00:10, the window runs
                                            // from 23:40 the day before to 00:40, and only the
                                            // movements from the previous day remain.
                                            List<MovementDto> responseMovements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployee) }, date.AddMinutes(-_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), date.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), false, false, (int)MovimentInsertTypes.Manual, false).Where(m => m.Date.Date != date.Date).ToList();
                                            if (responseMovements.Count > 0)
                                            {
                                                foreach (MovementDto move in responseMovements)
                                                {
                                                    // Each match is reloaded by id and stored again as
                                                    // an automatic, access-only movement of the
                                                    // access-allowed type. The new movement itself then
                                                    // stays access-only.
                                                    var movement = _logic.CrudService.Get<MovementDto>(move.IdMoviments);
                                                    if (movement != null)
                                                    {
                                                        movement.InsertType = (int)MovimentInsertTypes.Automatik;
                                                        movement.IsTimeMoviment = false;
                                                        movement.IsAccessMoviment = true;
                                                        movement.MovimentType = (Guid)AppIdentifiers.idMovimentsTypeAccessAllowed;
                                                        _logic.CrudService.Update(movement);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no match across the day boundary, the new
                                                // movement counts as time, but its insert type stays
                                                // Automatik.
                                                generateTimeMoviment = true;
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise, the non-task movements of the schedule
                                            // day are ordered by time. The new movement becomes a
                                            // time movement only if it falls before the first one
                                            // or after the last one. Anything in between stays
                                            // access-only.
                                            List<MovementDto> responseMovements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployee) }, startScheduleDay, stopScheduleDay, true, false, (int)MovimentInsertTypes.Manual, false);
                                            var movements = responseMovements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date).ToList();
                                            if (movements.Count > 0)
                                            {
                                                DateTime first = movements[0].Date;
                                                DateTime last = movements[movements.Count - 1].Date;
                                                // A new earliest movement is saved with insert type
                                                // Manual. The previous first one is demoted to
                                                // access-only only if it was Manual and its time
                                                // differs from the last movement's time. A single
                                                // movement, or two at the same instant, is never
                                                // demoted.
                                                if (date < first)
                                                {
                                                    // Example: with movements at 08:00 and 17:00, a new
                                                    // one at 07:50 is saved as a Manual time movement,
                                                    // and the 08:00 record is demoted if it was Manual.
                                                    generateTimeMoviment = true;
                                                    insertType = (int)MovimentInsertTypes.Manual;
                                                    if (movements[0].InsertType == (int)MovimentInsertTypes.Manual && first != last)
                                                    {
                                                        Guid moveId = movements[0].IdMoviments;
                                                        var movement = _logic.CrudService.Get<MovementDto>(moveId);
                                                        if (movement != null)
                                                        {
                                                            movement.InsertType = (int)MovimentInsertTypes.Automatik;
                                                            movement.IsTimeMoviment = false;
                                                            movement.IsAccessMoviment = true;
                                                            movement.MovimentType = (Guid)AppIdentifiers.idMovimentsTypeAccessAllowed;
                                                            _logic.CrudService.Update(movement);
                                                        }
                                                    }
                                                }
                                                else if (date > last)
                                                {
                                                    // This mirrors the earliest case. Example: with
                                                    // movements at 08:00 and 17:00, a new one at 17:30
                                                    // takes over as the last time movement, and the
                                                    // 17:00 record is demoted if it was Manual.
                                                    generateTimeMoviment = true;
                                                    insertType = (int)MovimentInsertTypes.Manual;
                                                    if (movements[movements.Count - 1].InsertType == (int)MovimentInsertTypes.Manual && first != last)
                                                    {
                                                        Guid moveId = movements[movements.Count - 1].IdMoviments;
                                                        var movement = _logic.CrudService.Get<MovementDto>(moveId);
                                                        if (movement != null)
                                                        {
                                                            movement.InsertType = (int)MovimentInsertTypes.Automatik;
                                                            movement.IsTimeMoviment = false;
                                                            movement.IsAccessMoviment = true;
                                                            movement.MovimentType = (Guid)AppIdentifiers.idMovimentsTypeAccessAllowed;
                                                            _logic.CrudService.Update(movement);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no movements yet in the schedule day, this
                                                // one is both the first and the last, so it is saved
                                                // as a Manual time movement.
                                                generateTimeMoviment = true;
                                                insertType = (int)MovimentInsertTypes.Manual;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Only the exception is logged. The flag values as they stood are
                            // still used for the save.
                            AppLog.Log.Error("", e);
                        }
                    }
                    //##### VERIF RISC
                    scheduleValid = true;
                    // The validity flag can only become false when there is a real schedule and
                    // approval is required for movements outside it. In every other case it stays
                    // true.
                    if (idSchedule != AppIdentifiers.idSchedules.ToString() && idSchedule != "-1")
                    {
                        bool requiredApprovalMovementsOutsideSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                        EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                        if (employee != null)
                        {
                            // The employee-level parameters override the global setting, but only
                            // for an employee found in the cached employee table.
                            requiredApprovalMovementsOutsideSchedule = GetEmployeeParametersDto(employee).RequiredApprovalMovementsOutsideSchedule;
                        }

                        if (requiredApprovalMovementsOutsideSchedule)
                        {
                            ScheduleDto schedule = _logic.CrudService.Get<ScheduleDto>(Guid.Parse(idSchedule));

                            // A schedule with Isento set skips the window check, so every movement
                            // on it is valid.
                            if (!schedule.Isento)
                            {
                                DateTime startScheduleDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0).AddHours(schedule.HourToChangeDay.Hour).AddMinutes(schedule.HourToChangeDay.Minute);
                                if (schedule.StartPreviousDay) startScheduleDay = startScheduleDay.AddDays(-1);
                                DateTime stopScheduleDay = startScheduleDay.AddDays(1).AddSeconds(-1);

                                DateTime entryTimeStart = new DateTime(date.Year, date.Month, date.Day, schedule.EntryHour.Hour, schedule.EntryHour.Minute, schedule.EntryHour.Second);
                                // These two shifts move the scheduled entry into the schedule day.
                                // Example: with a day from D 06:00 to D+1 05:59:59, an entry hour
                                // of 02:00 becomes D+1 02:00.
                                if (entryTimeStart < startScheduleDay) entryTimeStart = entryTimeStart.AddDays(1);
                                if (entryTimeStart > stopScheduleDay) entryTimeStart = entryTimeStart.AddDays(-1);
                                // Here the StartEntryHour parts are subtracted from the entry as
                                // an offset. Example: entry 09:00 with StartEntryHour 01:30 opens
                                // the window at 07:30.
                                DateTime startInputTimeStart = entryTimeStart.AddHours(-schedule.StartEntryHour.Hour).AddMinutes(-schedule.StartEntryHour.Minute).AddSeconds(-schedule.StartEntryHour.Second);
                                DateTime exitTimeStop = new DateTime(date.Year, date.Month, date.Day, schedule.ExitHour.Hour, schedule.ExitHour.Minute, schedule.ExitHour.Second);
                                if (exitTimeStop < startScheduleDay) exitTimeStop = exitTimeStop.AddDays(1);
                                if (exitTimeStop > stopScheduleDay) exitTimeStop = exitTimeStop.AddDays(-1);
                                // StopExitHour is added to the exit as an offset. Example: exit
                                // 18:00 with StopExitHour 02:00 closes the window at 20:00.
                                DateTime stopOutputTimeStop = exitTimeStop.AddHours(schedule.StopExitHour.Hour).AddMinutes(schedule.StopExitHour.Minute).AddSeconds(schedule.StopExitHour.Second);

                                // Outside the window from startInputTimeStart to
                                // stopOutputTimeStop, the movement is saved but marked invalid. In
                                // the examples above, 07:29 or 20:01 would be invalid.
                                if (date < startInputTimeStart || date > stopOutputTimeStop)
                                {
                                    scheduleValid = false;
                                }
                                else if (moveType == (Guid)AppIdentifiers.idMovimentsTypeEntryAfterBreak || moveType == (Guid)AppIdentifiers.idMovimentsTypeExitForBreak)//Escala e Pausa                                        
                                {
                                    // Break movements are checked only against breaks whose
                                    // ProccessTimeAndMovs is false. A break that excludes the time
                                    // marks the movement invalid, and a break that contains it
                                    // sets allow. One containing break is enough. Example: breaks
                                    // 12:00–13:00 and 15:00–15:15 with a movement at 12:30 end up
                                    // valid.
                                    bool allow = false;
                                    // The return value is not used, so BreaksList is read only
                                    // after this call has run on the loaded schedule.
                                    GetScheduleBreaks(schedule);
                                    foreach (var item in schedule.BreaksList)
                                    {
                                        if (!item.ProccessTimeAndMovs)
                                        {
                                            if (date < item.StartEntryHourDate || date > item.StopExitHourDate)
                                            {
                                                scheduleValid = false;
                                            }
                                            else
                                            {
                                                allow = true;
                                            }
                                        }
                                    }

                                    // Without this step, a movement that fits one break but not
                                    // another would stay invalid. If no break qualifies, the flag
                                    // stays true.
                                    if (allow && !scheduleValid) scheduleValid = true;
                                }
                            }
                        }
                    }

                    // The saved movement takes the current user's id, the possibly rewritten
                    // moveType, the insert type and both generation flags decided above, and the
                    // validity flag.
                    var addedMovement = AddMovementDto(date, Guid.Parse(idEmployee), MovementSource.COREAsync, moveType, Guid.Parse(idDevice), photo,
                        false, false, "", _logic.EmployeeDetails.User.IdUsers, workCode, 1, null, "", insertType, 0, 0, 0, scheduleValid,
                        "", null, null, -1, generateTimeMoviment, generateAccessMoviment, true, -1, "", "", "",
                        "", "", false, "", false, null, false, false, null, false
                        );
                    // An exception from the save or from reading its result is caught by the outer
                    // handler, and the caller then gets "-1".
                    return addedMovement.Data.IdMoviments.ToString();
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
            // This line is reached for a duplicate movement and after any logged exception.
            return "-1";
        }

        #endregion
    }
}
