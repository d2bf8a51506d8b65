/*
 * Turns punches that carry a work code into work entry/exit or task start/stop movements, and
 * answers the checks used while importing punches: duplicates, minimum spacing and logging.
 * Settings come from _logic.Parameters.ParametersDto. Reads and writes go through
 * _logic.CrudService, _logic.MovementRepository and _logic.QueryCustom, and new movements are
 * written with AddMovement, UpdateMovement or NewMoviment. ProcessTaskMovement works out each new
 * task movement from the employee's latest task movement. When tasks are exported as employees,
 * CheckIfTaskAsEmployee ties a task code to the latest punch made on an exclusive task device.
 */
namespace track.application.Logic;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Services;
using track.domain;
using track.domain.Entities;

using track.infrastructure.logging;
using track.application.Models;



public partial class Core
{
    /// <summary>
    /// Treats enrollNumber as a task code. It returns true only when the setting is on, a task with
    /// that Code exists, a punch is found and that punch can be reloaded. Every other path writes a
    /// debug entry (type 1) and returns false.
    /// </summary>
    private bool CheckIfTaskAsEmployee(string enrollNumber, DateTime movementDate)
    {
        //* verificar se colaborador tem um codigo
        //* caso tenha, selecionar ultima batida realizada em tarefa dentro da tolerancia para atribuir a tarefa
        if (_logic.Parameters.ParametersDto.TasksAreExportedAsEmployees)
        {
            var task = _logic.CrudService.GetByFilters<TaskManagementDto>(
                CrudFilter.Equal("Code", enrollNumber)).FirstOrDefault();

            if (task != null)
            {
                // The window runs from movementDate minus the tolerance in seconds up to
                // movementDate, with both ends included by BETWEEN. For example, a tolerance of
                // 300 and a punch at 10:00:00 covers 09:55:00 to 10:00:00. Sorting newest first
                // means TOP 1 is the latest qualifying punch. The dates are inlined as text, and
                // SET DATEFORMAT ymd makes the server read them as year-month-day.
                var sqlLastDevice = "SET DATEFORMAT ymd; SELECT TOP 1 m.* FROM Moviments m\r\n" +
                                    $"                        JOIN Devices d ON m.device = d.idDevices\r\n" +
                                    $"                        WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.ignored = 0\r\n" +
                                    $"                        AND d.deletedAt IS NULL AND d.exclusiveTaskDevice = 1\r\n" +
                                    $"                        AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(movementDate.AddSeconds(-1 * _logic.Parameters.ParametersDto.ToleranceForAssigningTasksToEmployees))}' AND '{DateTimeHelper.DateTimeToString(movementDate)}'\r\n" +
                                    $"                        AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1\r\n" +
                                    $"                        ORDER BY m.date DESC";

                var movement = _logic.QueryCustom<MovementDto>(sqlLastDevice).FirstOrDefault();

                if (movement != null)
                {
                    // Reloads the row by id through CrudService so that the stored entity is
                    // updated rather than the query result.
                    var movementEntity = _logic.CrudService.Get<MovementDto>(movement.IdMoviments);
                    var updated = movementEntity != null;

                    if (movementEntity != null)
                    {
                        movementEntity.WorkCode = enrollNumber;
                        _logic.CrudService.Update(movementEntity);
                    }

                    //* criar entrada em tarefa
                    if (updated)
                    {
                        var employeeEntity = _logic.CrudService.Get<EmployeeDto>(movement.IdEmployee);

                        // Creates the task entry at the matched punch's device and time, with
                        // enrollNumber as the work code. When the employee record is missing, the
                        // number falls back to 0 and the name to an empty string.
                        NewMoviment(movement.Device.ToString(), 0, movement.Date, employeeEntity?.Number ?? 0, 0, false, enrollNumber, true, -1, movement.IdEmployee.ToString(), employeeEntity?.Name ?? "");

                        return true;
                    }
                }
            }
        }

        AddLogInformation("Error selecting employee id from database in enrollNumber: " + enrollNumber.ToString(), 1);

        return false;
    }

    /// <summary>
    /// Only the exact strings "1", "3", "5", "7" and "9" count as entry work. Any other value, such
    /// as "2", "11" or null, is treated as exit work.
    /// </summary>
    public bool ProcessTimeMovementsClassifiedWithWorkCode(
        string enrollNumber,
        string workCode,
        bool update,
        DateTime movementDate,
        string idEmployees,
        string nameEmployee,
        ScheduleDto schedule,
        string idDevice,
        int tnaEvent
        )
    {
        string resultAdd;

        if (workCode == "1" || workCode == "3" || workCode == "5" || workCode == "7" || workCode == "9")
        {
            // -------------------- Entry Work
            if (update)
            {
                resultAdd = UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule);
            }
            else
            {
                resultAdd = AddMovement(
                    movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                    AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " task classified: " + movementDate,
                    workCode, tnaEvent
                    );
            }
        }
        else
        {
            // --------------------- Exit Work
            if (update)
            {
                resultAdd = UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule);
            }
            else
            {
                resultAdd = AddMovement(
                    movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                    AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " task classified: " + movementDate,
                    workCode, tnaEvent
                    );
            }
        }

        // The result is read as the Guid of the written movement, and "-1", "" and "0" mean
        // nothing was written. Any other value must parse as a Guid, because Guid.Parse throws
        // otherwise.
        if (resultAdd != "-1" && resultAdd != "" && resultAdd != "0")
        {
            var movementGuid = Guid.Parse(resultAdd);

            var mov = _logic.CrudService.Get<MovementDto>(movementGuid);

            if (mov != null)
            {
                // Marks the movement as manually classified. The method still returns true when
                // the reload finds nothing.
                mov.ManualyClassified = true;
                _logic.CrudService.Update(mov);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Every path returns true. The new movement depends on the latest task movement in the last
    /// day, on whether that movement's work code matches, and on whether it left a task open.
    /// </summary>
    public bool ProcessTaskMovement
        (
        string idEmployees, string workCode, DateTime movementDate, string idDevice, string nameEmployee,
        ScheduleDto schedule, int tnaEvent, bool update
        )
    {
        // Reads the employee's movements from exactly one day before movementDate up to
        // movementDate, so the latest task movement is looked for within that period.
        var movementsToday = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, movementDate.AddDays(-1), movementDate);

        var lastMovement = movementsToday
            .Where(m => DomainLogicHelper.IsTaskMovement(m.MovimentType))
            .OrderByDescending(m => m.Date)
            .FirstOrDefault();


        // se verificar que aplicação ditar nova batida exterior reset total (entrada task)
        if (lastMovement != null)
        {
            var lastMovementDate = lastMovement.Date;

            // A latest task movement outside the schedule's StartOfDay–EndOfDay bounds is dropped
            // when the new punch is after StartOfDay, which restarts the sequence with a task
            // start. For example, with StartOfDay at 08:00, a last movement at 22:00 the day
            // before and a new punch at 09:00, the result is a start.
            if (lastMovementDate < schedule.StartOfDay || lastMovementDate > schedule.EndOfDay)
            {
                if (movementDate > schedule.StartOfDay)
                {
                    lastMovement = null;
                }
            }
        }

        if (lastMovement == null)
        {
            //add work exterior in
            if (update)
            {
                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeTaskStart, schedule);
            }
            else
            {

                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeTaskStart,
                    idDevice, string.Empty, "Employee -" + nameEmployee + " Work exterior IN on date: " + movementDate,
                    workCode, tnaEvent
                    );
            }

            return true;
        }

        var lastMovementType = lastMovement.MovimentType;

        var lastWorkCode = lastMovement.WorkCode ?? "";

        var lastWorkCodeIsSame = lastWorkCode == workCode;

        // True when the latest movement was ExitToExteriorWork or TaskStart, which means a task is
        // still open and the next same-code punch closes it.
        var typeTaskExit = lastMovementType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || lastMovementType == AppIdentifiers.idMovimentsTypeTaskStart;

        // With the same code, punches alternate: an open task gets a stop, otherwise a start.
        if (lastWorkCodeIsSame)
        {
            //add work exterior in or out depends on last work movemnt
            if (update)
            {
                UpdateMovement(movementDate, idEmployees, typeTaskExit ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart, schedule);
            }
            else
            {
                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                    typeTaskExit ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart,
                    idDevice, string.Empty, $"Employee - {nameEmployee} Work exterior {(typeTaskExit ? "OUT" : "IN")} on date: {movementDate}",
                    workCode,
                    tnaEvent
                );
            }

            // When TimeIgnoreTaskMovs is above zero, every task movement in the last N minutes up
            // to movementDate is marked Ignored, but only if more than one is found. For example,
            // with N = 2, task punches at 10:00:00 and 10:01:30 are both ignored, while a single
            // one stays.
            if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
            {
                var movementsTime = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, movementDate.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs), movementDate);

                var movementsToIgnore = movementsTime.Where(m => DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList();

                if (movementsToIgnore.Count > 1)
                {
                    foreach (var movIgnore in movementsToIgnore)
                    {
                        
                        var movementIg = _logic.CrudService.Get<MovementDto>(movIgnore.IdMoviments);

                        if (movementIg != null)
                        {
                            movementIg.Ignored = true;

                            _logic.CrudService.Update(movementIg);
                        }
                    }
                }
            }

            return true;
        }

        // A different code arrives while a task is open. Unless simultaneous tasks are allowed,
        // the previous task is closed one second earlier under lastWorkCode, so that the stop
        // sorts before the new start. This stop is added even when update is true.
        if (typeTaskExit)
        {
            //ADD exit work exterior/out
            var movementDateExit = movementDate.AddSeconds(-1);

            if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously)
            {
                AddMovement(movementDateExit, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                    AppIdentifiers.idMovimentsTypeTaskStop,
                    idDevice, string.Empty, $"Employee - {nameEmployee} Work exterior OUT on date: {movementDate}",
                    lastWorkCode,
                    tnaEvent
                );
            }

            if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
            {
                // Same burst rule as above, but the window ends at the stop's time, one second
                // before movementDate.
                var movementsTime = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, movementDateExit.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs), movementDateExit);

                var movementsToIgnore = movementsTime.Where(m => DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList();

                if (movementsToIgnore.Count > 1)
                {
                    foreach (var movIgnore in movementsToIgnore)
                    {

                        var move = _logic.CrudService.Get<MovementDto>(movIgnore.IdMoviments);
                        if (move != null)
                        {
                            move.Ignored = true;

                            _logic.CrudService.Update(move);
                        }
                       
                    }
                }
            }
        }

        //ADD work exterior in
        if (update)
        {
            // Whether or not the earlier task was closed, a different code always opens a new task
            // under the new workCode.
            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeTaskStart, schedule);
        }
        else
        {
            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeTaskStart,
                idDevice, string.Empty, $"Employee - {nameEmployee} Work exterior IN on date: {movementDate}",
                workCode,
                tnaEvent
            );
        }

        return true;
    }

    /// <summary>
    /// Type 0 logs at info, 2 at warn, and 1 or any other value at debug. The text is prefixed with
    /// ClientId and a space unless ClientId is an empty string.
    /// </summary>
    public void AddLogInformation(string text, int type)
    {
        switch (type)
        {
            case 0:
                AppLog.Log.Info((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text);
                break;
            case 1:
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text);
                break;
            case 2:
                AppLog.Log.Warn((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text);
                break;
            default:
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text);
                break;
        }
    }

    /// <summary>
    /// Returns true when date is too close to a neighbouring movement, measured in TimeBetweenMovs
    /// minutes.
    /// </summary>
    public bool IgnoreMinInterval(string idEmployee, DateTime date, MovementDto lastMov)
    {
        var timeMin = _logic.Parameters.ParametersDto.TimeBetweenMovs;

        if (lastMov != null)
        {
            // Also true when date is at or before lastMov.Date. For example, with 5 minutes and
            // lastMov at 08:00, a punch at 08:04 returns true and one at 08:06 goes on to the next
            // check.
            if (date <= lastMov.Date.AddMinutes(timeMin))
            {
                return true;
            }
        }

        // Looks only up to seven days ahead, and only at movements strictly later than date.
        var movementsNext = _logic.MovementRepository
            .GetList(new List<Guid> { Guid.Parse(idEmployee) }, date, date.AddDays(7))
            .Where(m => m.Date > date);

        var nextMovement = movementsNext.OrderBy(m => m.Date).FirstOrDefault();
        if (nextMovement != null)
        {
            // Example: with 5 minutes, a punch at 08:06 and the next movement at 08:10, 08:06 is
            // at or after 08:05, so this returns true.
            if (date >= nextMovement.Date.AddMinutes(-timeMin))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Batidas com o mesmo segundo vindas de dispositivos diferentes.
    /// Quando o registo existente pertence ao mesmo dispositivo, não é tratado como coincidente.
    /// </summary>
    private static bool IsSameSecondFromOtherDevice(MovementDto existing, DateTime date, Guid? deviceId)
    {
        if (!deviceId.HasValue || existing is null || existing.Device == deviceId.Value)
        {
            return false;
        }

        // Compares each field down to the second and ignores fractions of a second, so
        // 10:00:00.200 and 10:00:00.900 match.
        var ex = existing.Date;
        var isSameHour = ex.Hour == date.Hour && ex.Minute == date.Minute && ex.Second == date.Second;
        var existingMatches = ex.Year == date.Year
                  && ex.Month == date.Month
                  && ex.Day == date.Day
                  && isSameHour;

        return existingMatches;
    }

    /// <summary>
    /// An employee id of "0" is never a duplicate. Otherwise, any record returned by
    /// GetByEmployeeAndDate counts as a duplicate.
    /// </summary>
    public bool IsDuplicatedMoviment(DateTime date, string idEmployee, bool checkAll = false, string idDevice = null)
    {
        if (idEmployee == "0")
        {
            return false;
        }

        // Any other id must be a Guid string, because Guid.Parse throws otherwise.
        var guidEmployee = Guid.Parse(idEmployee);
        var deviceFilter = TryParseRealDeviceId(idDevice);

        // Passes the negated checkAll flag and the optional device filter straight to the
        // repository.
        var existing = _logic.MovementRepository.GetByEmployeeAndDate(guidEmployee, date, !checkAll, deviceFilter);

        if (existing is not null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Identificador vazio, inválido ou sentinela: não filtrar por dispositivo.
    /// </summary>
    private static Guid? TryParseRealDeviceId(string idDevice)
    {
        if (string.IsNullOrWhiteSpace(idDevice) || !Guid.TryParse(idDevice, out var id))
        {
            return null;
        }

        if (id == Guid.Empty || id == AppIdentifiers.idDevices)
        {
            return null;
        }

        return id;
    }
}
