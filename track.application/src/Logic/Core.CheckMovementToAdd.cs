/*
 * Validates and records one clock or access movement for an employee, then runs follow-up
 * processing once a time movement is saved. CheckMovementToAdd first settles the requester, the
 * timestamp and a default justification. It then runs the enabled checks in order against that
 * timestamp and adjusts the type, task, approval flag and zone. AddMovementDto builds and persists
 * the row, refusing a second row for the same employee, second and device. All steps read
 * parameters, cached tables, repositories and the CRUD service through the shared _logic object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns a failed ResultDto at the first check that rejects the movement, so later checks
        /// never run for it. Access-only movements take a short path that skips the lock, employee,
        /// zone and approval checks and all post-save processing. Every other optional argument is
        /// handed unchanged to AddMovementDto, which applies the fallback identifiers for nulls.
        /// </summary>
        public ResultDto<MovementDto> CheckMovementToAdd(Guid idEmployees, MovementSource movementSource, DateTime? date = null, 
            Guid? movimentType = null, Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, 
            string justification = "", Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, 
            string justificationObs = "", int insertType = 0, Double latitude = 0, Double longitude = 0, int automaticInOut = 0,
            bool approved = true, string infoString = "", Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, 
            bool isTimeMoviment = true, bool isAccessMoviment = false, bool approvedBySuperior = true, int eventType = -1, 
            string descriptionA = "", string descriptionB = "", string descriptionC = "", string descriptionD = "", 
            string descriptionE = "", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, 
            Guid? idZones = null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null, 
            Guid? idEmployeeWhoMadeRequest = null, bool automaticApproval = false, bool overrideApproved = false, 
            string portalUrl = "", bool isTelework = false, EmployeeDto employeeDto = null)
        {

            // A supplied EmployeeDto is reused only when its IdEmployees matches idEmployees. A
            // mismatched DTO is ignored without error, and the employee is searched in the cached
            // auxiliary table instead.
            EmployeeDto employee = employeeDto != null && employeeDto.IdEmployees == idEmployees ?  employeeDto : _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);
            if (employee == null)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeNotFoundOnDatabase, ErrorMessage = Resources.Localization.Resx.EmployeeNotFound };
            }
            if (idUser == null)
            {
                // With no explicit user, the logged-in user is used, falling back to the
                // application-wide user identifier.
                idUser = _logic.EmployeeDetails?.User?.IdUsers ?? AppIdentifiers.idUsers;
            }
            if (idEmployeeWhoMadeRequest == null)
            {
                // Without a session employee, the requester is taken from the user record loaded
                // by idUser. A missing user record aborts the whole call.
                if (_logic.EmployeeDetails == null || _logic.EmployeeDetails.Employee == null)
                {
                    var userDto = _logic.CrudService.Get<UserDto>(idUser.Value);
                    if (userDto != null)
                    {
                        idEmployeeWhoMadeRequest = userDto.IdEmployees;
                        // The user's AutomaticApproval replaces the caller's automaticApproval
                        // argument, but only when the requester was not given.
                        automaticApproval = userDto.AutomaticApproval;
                    }
                    else
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.UserNotFoundOnDatabase, ErrorMessage = Resources.Localization.Resx.UserNotFound };
                    }
                }
                else
                {
                    // With a session employee present, that employee is the requester and its
                    // user's AutomaticApproval flag is used.
                    idEmployeeWhoMadeRequest = _logic.EmployeeDetails?.Employee?.IdEmployees;
                    automaticApproval = _logic.EmployeeDetails.User.AutomaticApproval;
                }
            }
            // A supplied date only loses its milliseconds; for example, 10:15:30.750 becomes
            // 10:15:30. Without a date, the current UTC time is converted to the zone in the
            // global GmtTime parameter.
            DateTime dateTimeNow = date?.IgnoreMilliseconds() ?? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, _logic.Parameters.ParametersDto.GmtTime).IgnoreMilliseconds();
            // For live (not offline, not manual, not ZenvoLin) time movements the timestamp is
            // replaced with the current time in the employee's own zone, or server local time if
            // none is set, and a caller-supplied date is discarded. It is resolved here so every
            // check below runs against the timestamp that is saved. Interpreting these conversions
            // needs the same timezone id format the platform's TimeZoneInfo accepts, as for the
            // global parameter.
            if (!(isAccessMoviment && !isTimeMoviment) && movementSource != MovementSource.AutomaticInOuts && movementSource != MovementSource.ZenvoLin && !_logic.Parameters.ParametersDto.UseLocalTime && !DomainLogicHelper.IsOfflineMovement(movementSource) && !DomainLogicHelper.IsManualMovement(movementSource))
            {
                // A null parameter set keeps the timestamp computed above.
                var liveParametersSettings = GetEmployeeParametersDto(employee);
                if (liveParametersSettings != null)
                {
                    dateTimeNow = (string.IsNullOrEmpty(liveParametersSettings.GmtTime) ? DateTime.Now : TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, liveParametersSettings.GmtTime)).IgnoreMilliseconds();
                }
            }
            // A default justification is filled in by source only when none is given. ZenvoLin
            // movements stay with an empty one.
            if (string.IsNullOrEmpty(justification))
            {
                switch (movementSource)
                {
                    case MovementSource.ZenvoLin:
                        break;
                    case MovementSource.Portal:
                        justification = "Portal";
                        break;
                    case MovementSource.PortalRequest:
                        justification = "Portal " + Resources.Localization.Resx.Request;
                        break;
                    case MovementSource.AutomaticInOuts:
                        justification = Resources.Localization.Resx.AutomaticInsAndOuts;
                        break;
                    case MovementSource.ByAutomaticClosureProcess:
                        justification = Resources.Localization.Resx.CheckOutAutomatically;
                        break;
                    // Every source not listed here, not only mobile ones, receives the Mobile
                    // label.
                    default:
                        justification = Resources.Localization.Resx.Mobile;
                        break;
                }
            }

            // Access-only movements, meaning access but not time, end in this block.
            if (isAccessMoviment && !isTimeMoviment)
            {
                if (!movimentType.HasValue)
                {
                    // An access movement without a type is recorded as access allowed.
                    movimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                }

                // Spacing is checked only for a positive TimeBetweenAccessMovs. For example, a
                // value of 2 for a movement at 10:00:00 searches 09:58:00 to 10:02:00.
                if (_logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0)
                {
                    var movementsList = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, dateTimeNow.AddMinutes((-_logic.Parameters.ParametersDto.TimeBetweenAccessMovs)), dateTimeNow.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), false, true, 0);
                    if (HasMovementInIntervalBesidesSameSecondOtherDevice(movementsList, dateTimeNow, device))
                    {
                        AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "already exists access movements on parameter timebetweenaccessmovs ");
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementAlreadyExists, ErrorMessage = Resources.Localization.Resx.AlreadyHaveAMovementWithinTheGracePeriod };
                    }
                }
                // The access movement is saved with the caller's approval flag untouched.
                return AddMovementDto(dateTimeNow, idEmployees, movementSource, movimentType, device, photo, ignored, manuallyClassified, justification, idUser, workCode, aprovmentLevel, idUserJust, justificationObs, insertType, latitude, longitude, automaticInOut, approved, infoString, idDoor, idMovimentsDirection, doorID, isTimeMoviment, isAccessMoviment, approvedBySuperior, eventType, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, ignoreToBreakTime, streetName, sentToEticadata, idZones, driveMovement, exported, idTaskManagement, isTelework);
            }

            // A locked day for this employee and date rejects the movement before any other
            // employee check.
            if (CheckIfDayIsLocked(null, idEmployees, dateTimeNow))
            {
                // Falls back to an empty message if the localized text is missing.
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.DayIsLocked, ErrorMessage = Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges ?? "" };
            }
            // The Enable flag is only enforced when the ValidateEmployeeEnable parameter is on.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeEnable && !employee.Enable)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeInactiveOnTrack, ErrorMessage = Resources.Localization.Resx.TheEmployeeIsInactive };
            }
            // An identity document dated before the timestamp counts as expired.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeIdentityTicketDate && employee.IdentityTicketDateDecrypt < dateTimeNow)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.YourCitizenshipCardHasExpired, ErrorMessage = Resources.Localization.Resx.YourCitizenshipCardHasExpired };
            }
            // Exams are checked for every employee. A single exam whose range strictly
            // contains the timestamp is enough.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeAptitudeExams)
            {
                var listAptitudeExamEmployees = _logic.EmployeeRepository.GetAptitudeExamEmployeeListDto(new List<Guid> { idEmployees });
                var aptitudeExamEmployee = false;
                if (listAptitudeExamEmployees != null && listAptitudeExamEmployees.Count > 0)
                {
                    foreach (var item in listAptitudeExamEmployees)
                    {
                        if (item.ExameDate < dateTimeNow && dateTimeNow < item.ExpirationDate)
                        {
                            aptitudeExamEmployee = true;
                            break;
                        }
                    }
                }
                // A null or empty exam list also leaves the flag false, so an employee with no
                // exams is rejected.
                if (!aptitudeExamEmployee)
                {
                    return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.YouDoNotHaveAValidFitnessRecord, ErrorMessage = Resources.Localization.Resx.YouDoNotHaveAValidFitnessRecord };
                }
            }
            if (_logic.Parameters.ParametersDto.ValidateEmployeeA1)
            {
                // An unset A1 date is rejected the same way as a past one.
                if (employee.A1 == null || employee.A1 < dateTimeNow)
                {
                    return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.ErrorA1, ErrorMessage = Resources.Localization.Resx.TheExpirationDateForFieldA1IsInvalid };
                }
            }

            // Holds the day's schedule once it is loaded, so the post-save step can reuse it
            // instead of fetching it again.
            ScheduleDto schedule = null;

            //check in database if there's no movements within the configured interval around the timestamp of the movement
            var movementsByEmployee = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, dateTimeNow.AddMinutes((-_logic.Parameters.ParametersDto.TimeBetweenMovs)), dateTimeNow.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenMovs), true, false, 0);
            // A movement inside the ±TimeBetweenMovs window blocks this one, with one exception.
            // That exception is a movement at the same second from a different real device, as
            // decided by the helper below.
            if (HasMovementInIntervalBesidesSameSecondOtherDevice(movementsByEmployee, dateTimeNow, device))
            {
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "already exists movements on parameter timebetweenmovs ");
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementAlreadyExists, ErrorMessage = Resources.Localization.Resx.AlreadyHaveAMovementWithinTheGracePeriod };
            }

            // AutomaticInOuts movements skip typing, task, approval, zone and schedule handling. A
            // null type for them becomes an entry inside AddMovementDto.
            if (movementSource != MovementSource.AutomaticInOuts)
            {
                // A null type is treated as an entry unless automatic analysis applies. That
                // applies only to unclassified ZenvoLin time movements without a work code, where
                // the type is worked out from the schedule.
                if (movimentType == null) //when its null it is entry
                {
                    if (movementSource == MovementSource.ZenvoLin && !manuallyClassified && isTimeMoviment
                        && !DomainLogicHelper.IsWorkCodeMovement(workCode) && _logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                    {
                        if (schedule == null)
                        {
                            // Loaded here only so automatic analysis can use it; it stays set for
                            // the post-save step.
                            schedule = GetScheduleFromMovementDate(idEmployees, dateTimeNow);
                        }
                        movimentType = ResolveAutomaticAnalyseMovimentTypeForNewMovement(idEmployees, dateTimeNow, schedule);
                    }
                    else
                    {
                        // Every other untyped movement becomes an entry work.
                        movimentType = AppIdentifiers.idMovimentsTypeEntryWork;
                    }

                }

                //if it is a workcode, change movimentType to Task type
                if (DomainLogicHelper.IsWorkCodeMovement(workCode))
                {
                    // The type is non-null here because the block above fills it in. Entry-like
                    // types map to task start and all others to task stop.
                    if (DomainLogicHelper.IsEntryMovement(movimentType.Value, true))
                    {
                        movimentType = AppIdentifiers.idMovimentsTypeTaskStart;
                    }
                    else
                    {
                        movimentType = AppIdentifiers.idMovimentsTypeTaskStop;
                    }
                    if (!idTaskManagement.HasValue)
                    {
                        // The task is looked up by its code column using the raw work code. With
                        // no match, the movement is rejected instead of being saved without a
                        // task.
                        var taskAxpro = _logic.CrudService.GetByColumn<TaskManagementDto>(workCode, "code").FirstOrDefault();
                        if (taskAxpro == null)
                        {
                            AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "Task not found, workcode: " + workCode);
                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.TaskNotFoundOnDatabase, ErrorMessage = Resources.Localization.Resx.TaskNotFound };

                        }
                        idTaskManagement = taskAxpro.IdTaskManagement;
                    }
                }
                else //when the movement is not a Task type ("WORKCODE MOVS")
                {
                    // A movement without a work code that arrives typed as task start or stop is
                    // saved as a plain entry or exit.
                    if (movimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                    {
                        movimentType = AppIdentifiers.idMovimentsTypeEntryWork;
                    }
                    else if (movimentType == AppIdentifiers.idMovimentsTypeTaskStop)
                    {
                        movimentType = AppIdentifiers.idMovimentsTypeExitWork;
                    }

                }
                //manual movements may need approval
                if (!overrideApproved && DomainLogicHelper.IsManualMovement(movementSource))
                {
                    // The approval rules replace the caller's approved value. The requester is
                    // resolved earlier in the method.
                    approved = CheckApprovedOrNot("moviments", Guid.Empty, idEmployeeWhoMadeRequest.Value, idEmployees, automaticApproval, true, true);
                }
                // Runs after the manual-approval step, so a mobile work-code movement ends
                // unapproved even when those rules approved it.
                if (_logic.Parameters.ParametersDto.NeedMobileTaskManagementMovementsApproval && DomainLogicHelper.IsMobileMovement(movementSource) && (DomainLogicHelper.IsWorkCodeMovement(workCode)))
                {
                    approved = false;
                }
                // With no per-employee parameters, the portal, mobile, zone, schedule and offline
                // checks below are all skipped.
                var employeeParametersSettings = GetEmployeeParametersDto(employee);
                if (employeeParametersSettings != null)
                {
                    if (!employeeParametersSettings.AllowPortalMovement && movementSource == MovementSource.Portal)
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.NotAllowPortalMovement, ErrorMessage = Resources.Localization.Resx.NotAllowPortalMovement };
                    }
                    if (!employeeParametersSettings.AllowMobileMovement && DomainLogicHelper.IsMobileMovement(movementSource))
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.NotAllowMobileMovement, ErrorMessage = Resources.Localization.Resx.NotAllowMobileMovement };
                    }

                    if (movementSource != MovementSource.ZenvoLin)
                    {
                        // The employee is passed only when zone membership is mandatory.
                        // Coordinates are turned into text with a dot separator regardless of
                        // culture, so 38,7 becomes "38.7".
                        var dtoResult = GetZoneDtoByCoordinates(employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted ? employee : null, latitude.ToString().Replace(",", "."),
                            longitude.ToString().Replace(",", "."), true);
                        if (dtoResult.Success && dtoResult.Data != null)
                        {
                            // A found zone replaces any caller-supplied idZones. When the lookup
                            // fails, the caller's value stays and still counts for the check
                            // below.
                            idZones = dtoResult.Data.IdZones;
                        }
                        if (employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted && idZones == null)
                        {
                            // A zone whose time window excludes the moment gets its own error. Any
                            // other failure falls through to the generic not-in-zone error.
                            if (dtoResult.ErrorType == ErrorType.OutOfTimeIntervalOfZone)
                            {
                                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.OutOfTimeIntervalOfZone, ErrorMessage = Resources.Localization.Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime };
                            }

                            AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error getting zone: " + dtoResult.ErrorMessage);
                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeNeedToBeInZoneForMovimentsBeAccepted, ErrorMessage = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAccepted };
                        }
                        // With a mandatory zone and a work code, the task must be linked to the
                        // zone. A null idTaskManagement matches no link and is rejected.
                        if (employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted && DomainLogicHelper.IsWorkCodeMovement(workCode) && idZones != null)
                        {
                            var found = false;
                            var zoneTaskManagement = _logic.CrudService.GetByColumn<ZoneTaskManagementDto>(idZones.Value, "idZones").ToList();
                            foreach (var item in zoneTaskManagement)
                            {
                                if (item.IdTaskManagement == idTaskManagement)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.ItIsNotPermittedMarkTaskInThisArea, ErrorMessage = Resources.Localization.Resx.TaskNotInZone };
                            }
                        }
                    }

                    // Only a still-approved movement is tested, and only against a schedule the
                    // employee actually has. The schedule is loaded again here even if automatic
                    // analysis already loaded it.
                    if (employeeParametersSettings.RequiredApprovalMovementsOutsideSchedule && approved)
                    {
                        schedule = GetScheduleFromMovementDate(idEmployees, dateTimeNow);
                        if (schedule != null && schedule.EmployeeHasSchedule)
                        {
                            // Anything before the first entry or after the last exit of the
                            // schedule becomes unapproved.
                            if (dateTimeNow < schedule.StartEntryHourDate || dateTimeNow > schedule.StopExitHourDate)
                            {
                                approved = false;
                            }
                            else
                            {
                                var insideTimeOfBreak = false;
                                // Only breaks with ProccessTimeAndMovs off are considered. Being
                                // outside any one of them clears approval, and being inside at
                                // least one restores it after the loop.
                                foreach (var breaks in schedule.BreaksList)
                                {
                                    if (!breaks.ProccessTimeAndMovs)
                                    {
                                        if (dateTimeNow < breaks.StartEntryHourDate || dateTimeNow > breaks.StopExitHourDate)
                                        {
                                            approved = false;
                                        }
                                        else
                                        {
                                            insideTimeOfBreak = true;
                                        }
                                    }
                                }
                                // For example, take a 09:00–18:00 schedule with one such break at
                                // 13:00–14:00. A movement at 13:30 stays approved, while 11:00 and
                                // 19:00 end unapproved. With no such breaks, any time within the
                                // working span stays approved.
                                if (insideTimeOfBreak && !approved)
                                {
                                    approved = true;
                                }
                            }
                        }
                    }
                    // The offline check runs last, after approval and zone handling.
                    if (DomainLogicHelper.IsOfflineMovement(movementSource) && !employeeParametersSettings.AllowOfflineMovements)
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeCanNotMakeOfflineMarking, ErrorMessage = Resources.Localization.Resx.CanNotMakeOfflineMarking };
                    }
                }

            }

            // The adjusted type, approval, task and zone values are what get saved.
            var result = AddMovementDto(dateTimeNow, idEmployees, movementSource, movimentType, device, photo, ignored, manuallyClassified, justification, idUser, workCode, aprovmentLevel, idUserJust, justificationObs, insertType, latitude, longitude, automaticInOut, approved, infoString, idDoor, idMovimentsDirection, doorID, isTimeMoviment, isAccessMoviment, approvedBySuperior, eventType, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, ignoreToBreakTime, streetName, sentToEticadata, idZones, driveMovement, exported, idTaskManagement, isTelework);
            // Post-save processing runs only for a saved movement flagged as a time movement.
            if (result.Success && result.Data.IsTimeMoviment)
            {
                //get the schedule for this employee on this day
                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(idEmployees, dateTimeNow);
                }
                // The employee's movements between the schedule's StartOfDay and EndOfDay are
                // passed with the saved movement and schedule to CheckMovementsParametersDto.
                CheckMovementsParametersDto(_logic.MovementRepository.GetList(new List<Guid> { idEmployees }, schedule.StartOfDay, schedule.EndOfDay, true, false, 1), result.Data, schedule);
                if (DomainLogicHelper.IsManualMovement(movementSource))
                {
                    // The approver is the session employee when there is one, otherwise the
                    // requester.
                    var idEmployeeApprover = _logic.EmployeeDetails?.Employee?.IdEmployees ?? idEmployeeWhoMadeRequest.Value;
                    // Records the approval state and updates tracking requests keyed by the new
                    // movement's IdMoviments.
                    AddOrUpdateApprovals("moviments", result.Data.IdMoviments, idEmployeeApprover, idEmployees, approved, false);
                    CheckTrackingRequests(result.Data.IdMoviments, "moviments", idEmployees, approved, false, idEmployeeApprover);
                    if (!approved)
                    {
                        // An unapproved manual movement raises two alerts with the same link. The
                        // link carries the employee id and the date formatted yyyy-MM-dd.
                        NeedToSendAlert(idEmployees, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, dateTimeNow, "", "", "", "", "", result.Data.IdMoviments, "", "Attendance/ApproveMovements?idEmployee=" + idEmployees.ToString() + "&date=" + dateTimeNow.ToString("yyyy-MM-dd"), "", portalUrl, Resources.Localization.Resx.Movement);
                        NeedToSendAlert(idEmployees, AppIdentifiers.idAlertsTypeMarkMoviments, dateTimeNow, "", "", "", "", "", result.Data.IdMoviments, "", "Attendance/ApproveMovements?idEmployee=" + idEmployees.ToString() + "&date=" + dateTimeNow.ToString("yyyy-MM-dd"), "", portalUrl, Resources.Localization.Resx.Movement);
                    }
                }
                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // Recalculation happens only for days before today's server-local date, so a
                    // movement dated today is not recalculated here.
                    if (dateTimeNow < DateTime.Now.Date)
                    {
                        RecalcData(idEmployees, dateTimeNow, true);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true at the first movement that blocks the new one, and false for a null or
        /// empty list. A movement is passed over only when a real device is given, neither empty
        /// nor the default device, and the stored movement comes from another device at the same
        /// second. For example, a new 10:00:05 movement from device A is not blocked by 10:00:05
        /// from B. It is blocked by 10:00:06 from B or by 10:00:05 from A. With no device or the
        /// default device, any movement in the list blocks.
        /// </summary>
        private static bool HasMovementInIntervalBesidesSameSecondOtherDevice(List<MovementDto> movements, DateTime date, Guid? device)
        {
            if (movements == null || movements.Count == 0)
            {
                return false;
            }

            var applyDeviceFilter = device.HasValue && device.Value != Guid.Empty && device.Value != AppIdentifiers.idDevices;
            foreach (var movement in movements)
            {
                if (applyDeviceFilter && movement.Device != device.Value)
                {
                    // Compares down to the second and ignores milliseconds, matching the truncated
                    // timestamps.
                    if (movement.Date.Year == date.Year &&
                        movement.Date.Month == date.Month &&
                        movement.Date.Day == date.Day &&
                        movement.Date.Hour == date.Hour &&
                        movement.Date.Minute == date.Minute &&
                        movement.Date.Second == date.Second)
                    {
                        continue;
                    }
                }

                return true;
            }

            return false;
        }


        /// <summary>
        /// Persists a single movement after a duplicate check by employee, second and device.
        /// Missing identifiers are filled with the application's default entry type, device, user,
        /// door and direction.
        /// </summary>
        public ResultDto<MovementDto> AddMovementDto(DateTime date, Guid idEmployees, MovementSource movementSource, Guid? movimentType = null, 
            Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, string justification = "", 
            Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, string justificationObs = "", 
            int insertType = 0, double latitude = 0, double longitude = 0, int automaticInOut = 0, bool approved = true, string infoString = "", 
            Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, bool isTimeMoviment = true, bool isAccessMoviment = false, 
            bool approvedBySuperior = true, int eventType = -1, string descriptionA = "", string descriptionB = "", string descriptionC = "", 
            string descriptionD = "", string descriptionE = "", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, 
            Guid? idZones = null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null, bool isTelework = false)
        {
            // Truncated again because this public method can be called directly with a timestamp
            // that still has milliseconds.
            date = date.IgnoreMilliseconds();

            // Any existing row for the same employee, second and device makes the call fail with
            // MovimentsDoubled.
            if (_logic.MovementRepository.GetByEmployeeAndDate(idEmployees, date, false, device) == null)
            {
                // A blank work code is stored as "0".
                if (string.IsNullOrWhiteSpace(workCode)) { workCode = "0"; }

                if (!idTaskManagement.HasValue)
                {
                    // A task is searched only when the code is not an integer or is above 10. For
                    // example, "7" is kept without lookup, while "25" or "A12" is looked up. An
                    // unknown code leaves the task as Guid.Empty.
                    if (!int.TryParse(workCode, out int workCodeNumber) || workCodeNumber > 10)
                    {
                        TaskManagementDto taskManagement = _logic.CrudService.GetByColumn<TaskManagementDto>(workCode, "code").FirstOrDefault();
                        if (taskManagement != null)
                        {
                            idTaskManagement = taskManagement.IdTaskManagement;
                        }
                    }
                }
                MovementDto movement = new MovementDto
                {
                    IdEmployee = idEmployees,
                    Day = date.Day,
                    Month = date.Month,
                    Year = date.Year,
                    Date = date,
                    MovimentType = movimentType.HasValue ? movimentType.GetValueOrDefault() : AppIdentifiers.idMovimentsTypeEntryWork,
                    Device = device.HasValue ? device.GetValueOrDefault() : AppIdentifiers.idDevices,
                    Photo = photo,
                    Ignored = ignored,
                    ManualyClassified = manuallyClassified,
                    Justification = justification,
                    IdUser = idUser.HasValue ? idUser.GetValueOrDefault() : AppIdentifiers.idUsers,
                    WorkCode = workCode,
                    AprovmentLevel = aprovmentLevel,
                    IdUserJust = idUserJust,
                    JustificationObs = justificationObs,
                    InsertType = insertType,
                    Latitude = latitude,
                    Longitude = longitude,
                    AutomaticInOut = automaticInOut,
                    Approved = approved,
                    InfoString = infoString,
                    IdDoor = idDoor.HasValue ? idDoor.GetValueOrDefault() : AppIdentifiers.idDoors,
                    IdMovimentsDirection = idMovimentsDirection.HasValue ? idMovimentsDirection.GetValueOrDefault() : AppIdentifiers.idMovimentsDirectionEntryExit,
                    DoorID = doorID,
                    IsTimeMoviment = isTimeMoviment,
                    IsAccessMoviment = isAccessMoviment,
                    ApprovedBySuperior = approvedBySuperior,
                    EventType = eventType,
                    DescriptionA = descriptionA,
                    DescriptionB = descriptionB,
                    DescriptionC = descriptionC,
                    DescriptionD = descriptionD,
                    DescriptionE = descriptionE,
                    IgnoreToBreakTime = ignoreToBreakTime,
                    StreetName = streetName,
                    SentToEticadata = sentToEticadata,
                    IdZones = idZones,
                    DriveMovement = driveMovement,
                    Exported = exported,
                    IdTaskManagement = idTaskManagement.HasValue ? idTaskManagement.GetValueOrDefault() : Guid.Empty,
                    MovementSource = movementSource,
                    IsTelework = isTelework
                };
                // A false result from Add is reported as a database save error.
                if (!_logic.CrudService.Add(movement))
                {
                    return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.ErrorSavingToDatabase, ErrorMessage = Resources.Localization.Resx.ErrorSavingToDatabase };
                }
                // Returns the same object that was added, and the caller reads IdMoviments from it
                // for approvals and alerts.
                return new ResultDto<MovementDto> { Success = true, Data = movement };
            }
            else { return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovimentsDoubled, ErrorMessage = Resources.Localization.Resx.DoubleMovement }; }
        }
    }
}
