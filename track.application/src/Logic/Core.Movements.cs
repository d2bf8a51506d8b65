/*
 * Turns one device punch into an attendance movement. NewMoviment finds the employee from the
 * enroll number, logs the raw punch, and drops duplicates and punches that come too soon after the
 * last one. It then passes the punch to one of four handlers: time movements classified by work
 * code, task movements, automatic analysis or manual processing. It reads parameters, auxiliary
 * tables and repositories through _logic, and returns false when it rejects a punch or catches an
 * exception.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using track.application.Interfaces;
using track.domain.Entities;
using track.infrastructure.licensing;
using track.resources;
using static track.infrastructure.logging.AppLog;
using track.application.Helpers;
using track.application.Models;
using Newtonsoft.Json;

namespace track.application.Logic
{
    public partial class Core
    {
        public bool NewMoviment(string idDevice, int verifyMethod, DateTime movementDate, int enrollNumber, int attState,
            bool verifyOtherMovs, string workCode, bool update, int tnaEvent, string idEmployees = "",
            string nameEmployee = "",
            DateTime? pDate = null, ScheduleDto schedule = null)
        {
            try
            {
                // Holidays and vacations are checked against pDate, which defaults to the punch's
                // calendar day, so a caller can supply a different day.
                if (!pDate.HasValue)
                    pDate = movementDate.Date;

                // The check compares dates only, so a punch later today still passes; only punches
                // on a later day are dropped.
                if (_logic.Parameters.ParametersDto.IgnoreMovimentsDateGreaterThanToday &&
                    movementDate.Date > DateTime.Today)
                    return false;

                // A malformed idDevice makes Guid.Parse throw, which goes to the catch and ends in
                // false.
                var device = _logic.CrudService.Get<DeviceDto>(Guid.Parse(idDevice));
                if (device == null)
                    return false;

                MovementDto lastMovement = null;
                if (idEmployees == "")
                {
                    // Only enabled employees match, first by the DeviceNumber string and then by
                    // Number; if several match, the first one returned is used.
                    var employees = _logic.CrudService.GetByFilters<EmployeeDto>(new CrudFilter[]
                    {
                        CrudFilter.Equal("DeviceNumber", enrollNumber.ToString()),
                        CrudFilter.Equal("Enable", 1)
                    }).ToList();
                    if (employees == null || employees.Count == 0)
                    {
                        employees = _logic.CrudService.GetByFilters<EmployeeDto>(new CrudFilter []
                        {
                            CrudFilter.Equal("Number", enrollNumber),
                            CrudFilter.Equal("Enable", 1)
                        }).ToList();
                    }

                    if (employees != null && employees.Count > 0)
                    {
                        idEmployees = employees[0].IdEmployees.ToString();
                        nameEmployee = employees[0].Name;
                    }
                }

                if (idEmployees != "")
                {
                    // The work code is replaced before the duplicate checks, so every later branch
                    // sees the new code.
                    if (device.ExclusiveTaskDevice && !DomainLogicHelper.IsWorkCodeMovement(workCode))
                        workCode = "11"; // Work Code Task


                    // Fetches movements from one day before up to the punch time; the newest one
                    // is what the minimum-interval check compares against.
                    var movements = _logic.MovementRepository.GetList(new List<System.Guid>() { Guid.Parse(idEmployees) },
                        movementDate.AddDays(-1), movementDate, true, false, 1,
                        false);
                    lastMovement = movements.OrderByDescending(m => m.Date).FirstOrDefault();

                    if (verifyOtherMovs)
                    {
                        // The raw punch is logged before the duplicate and interval checks, so a
                        // rejected punch still leaves a log row.
                        _logic.CrudService.Add<MovimentLogDto>(new MovimentLogDto()
                        {
                            IdEmployee = Guid.Parse(idEmployees),
                            Date = movementDate,
                            Day = movementDate.Day,
                            Month = movementDate.Month,
                            Year = movementDate.Year,
                            AccessMethod = verifyMethod,
                            IdDevice = Guid.Parse(idDevice)
                        });

                        if (IsDuplicatedMoviment(movementDate, idEmployees, true, idDevice))
                            return false;
                        if (IgnoreMinInterval(idEmployees, movementDate, lastMovement))
                            return false;
                    }
                }
                else
                {
                    // If no employee matches, the enroll number is tried as a task and that result
                    // is returned directly.
                    return CheckIfTaskAsEmployee(enrollNumber.ToString(), movementDate);
                }


                var isHoliday = VerifyHolidays(pDate.Value, idEmployees);
                var isVacation = IsEmployeeOnVacations(idEmployees, pDate.Value, out _);

                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(Guid.Parse(idEmployees), movementDate);
                }

                CheckMovementsParameters(idEmployees, workCode, movementDate, idDevice, "", "", schedule, true);

                // The order of these branches matters: the work-code classification parameter
                // takes priority, then a work code with no matching reason is handled as a task,
                // and any other punch reaches the analysis below with reason possibly null.
                if (_logic.Parameters.ParametersDto.TimeMovementsClassifiedWithWorkCode && !DomainLogicHelper.IsWorkCodeMovement(workCode))
                {
                    return ProcessTimeMovementsClassifiedWithWorkCode(enrollNumber.ToString(), workCode, update, movementDate,
                        idEmployees, nameEmployee, schedule, idDevice, tnaEvent);
                }

                var reason =
                    _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == workCode);
                if (reason == null && DomainLogicHelper.IsWorkCodeMovement(workCode))
                {
                    return ProcessTaskMovement(idEmployees, workCode, movementDate, idDevice,
                        nameEmployee, schedule, tnaEvent, update);
                }

                // Prepare list of movements
                var movements2 =
                    _logic.MovementRepository.GetList(new List<Guid>() { Guid.Parse(idEmployees) }, schedule.StartOfDay,
                        movementDate.AddSeconds(-1), true, false, 1, false);
                // This second query runs from the schedule's StartOfDay to one second before the
                // punch, so lastMovement becomes the previous punch of the same schedule day and
                // never the punch itself.
                lastMovement = movements2.OrderByDescending(m => m.Date).FirstOrDefault();

                // Analyse Automatic and add to database
                if (_logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                {
                    return ProccessAutomaticAnalyseMovements(schedule, isVacation, isHoliday, idEmployees, movementDate,
                        lastMovement, update, nameEmployee, idDevice,
                        workCode, tnaEvent, reason);
                }

                return ProccessManualMovements(schedule, isVacation, isHoliday, idEmployees, movementDate, lastMovement,
                    update, nameEmployee, idDevice,
                    workCode, tnaEvent, attState, enrollNumber, reason);
            }
            catch (Exception e)
            {
                // Every successful path returns inside the try, so execution only reaches this
                // point and the debug line below after an exception.
                Log.Error("", e);
            }

            // Fim

            Log.Debug(
                $"{(_logic.ClientId != "" ? _logic.ClientId + " " : "")}New movement end: idDevice: {idDevice}; enrollNumber: {enrollNumber}; date: {movementDate.ToString()}");

            return false;
        }
    }
}
