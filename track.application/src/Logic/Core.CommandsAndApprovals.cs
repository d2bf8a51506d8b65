/*
 * Queues device commands and records approval and tracking state for requests, and works out
 * yearly vacation days. Each command method hands a device id, a command id, a readable
 * description and a payload to AddCommandsDeviceDto; multi-part payloads join their fields with
 * '|'. The approval section works on one ApprovalDto per idGeneral: CheckApprovedOrNot decides
 * whether a request counts as approved, and AddOrUpdateApprovals with UpdateApproval and
 * AdjustLevelOfApproval record who approved and the level or count reached. CheckTrackingRequests
 * keeps a separate TrackingRequestDto per idGeneral, and the vacation methods start from the
 * configured day count and apply seniority rules and enhancements.
 */
using System;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic
{
    public partial class Core
    {
        #region Commands

        /// <summary>
        /// Add setting a schedule for device
        /// </summary>
        /// <param name="idDevices"></param>
        /// <param name="idTimeZone"></param>
        /// <param name="scheduleName"></param>
        public void SetScheduleCommand(Guid idDevices, Guid idTimeZone, string scheduleName) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetSchedule, string.Format("Enviar horário {0} para o terminal", scheduleName ?? string.Empty), idTimeZone.ToString());

        /// <summary>
        /// Add all active schedules to a device
        /// </summary>
        /// <param name="idDevices"></param>
        public void QueueActiveSchedules(Guid idDevices)
        {
            // Active filtering happens in memory after loading every time zone; each active one
            // becomes its own set-schedule command for the same device, so with no active time
            // zones nothing is queued.
            var timeZones = _logic.CrudService.GetAll<TimeZoneDto>().Where(zone => zone.Active).ToList();
            if (timeZones != null && timeZones.Count > 0)
            {
                foreach (var item in timeZones)
                {
                    SetScheduleCommand(idDevices, item.IdTimeZones, item.Name);
                }
            }
        }

        /// <summary>
        /// Add a schedule to all enabled devices
        /// </summary>
        /// <param name="idTimeZone"></param>
        /// <param name="scheduleName"></param>
        public void QueueScheduleToEnabledDevices(Guid idTimeZone, string scheduleName)
        {
            // Only enabled devices are targeted, and the device whose id equals
            // AppIdentifiers.idDevices is skipped; that same id is the target
            // SetUserScheduleCommand uses, so it is not handled as a terminal here.
            var list = _logic.CrudService.GetAll<DeviceDto>().Where(device => device.Enable && device.IdDevices != AppIdentifiers.idDevices).ToList();
            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    SetScheduleCommand(item.IdDevices, idTimeZone, scheduleName);
                }
            }
        }

        /// <summary>
        /// Goes to AppIdentifiers.idDevices rather than to a chosen terminal, with a payload of the
        /// time zone id and the employee id joined by '|'.
        /// </summary>
        public void SetUserScheduleCommand(Guid idTimeZone, Guid idEmployee, string employeeName, string scheduleName) => AddCommandsDeviceDto(AppIdentifiers.idDevices, AppIdentifiers.idCommandsSetUserSchedule, string.Format("Associar funcionário {0} ao horário {1}", employeeName ?? string.Empty, scheduleName ?? string.Empty), $"{idTimeZone.ToString()}|{idEmployee.ToString()}");

        /// <summary>
        /// Uses the same description text as SetScheduleCommand but a different command id, so the
        /// two are told apart only by the command id.
        /// </summary>
        public void SetTimezoneDeviceCommand(Guid idDevices, Guid idTimeZone, string scheduleName) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetDeviceSchedule, string.Format("Enviar horário {0} para o terminal", scheduleName ?? string.Empty), idTimeZone.ToString());

        /// <summary>
        /// The description comes from the caller and the value becomes the payload; a null value is
        /// queued as an empty payload.
        /// </summary>
        public void SetParametersCommand(Guid idDevices, string value, string description) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetParameters, description, value ?? string.Empty);

        public void SyncEc16FloorParametersCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSyncEc16FloorParameters, "Sincronizar parâmetros dos andares EC16", string.Empty);

        /// <summary>
        /// The payload is type, table name, data, filter, options and sendResult in that fixed
        /// order; interpolating a null string gives an empty segment, so the number of '|'
        /// separators stays the same.
        /// </summary>
        public void SetInbioDataCommand(Guid idDevices, int type, string tableName, string data, string filter, string options, string sendResult, string description) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetInbioData, description, $"{type}|{tableName}|{data}|{filter}|{options}|{sendResult}");

        public void SetEventsCommand(Guid idDevices, string value) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetEvents, "Definir evento na inbio/C3", value ?? string.Empty);

        public void DeleteEventsCommand(Guid idDevices, string value) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteEvents, "Eliminar evento na inbio/C3", value ?? string.Empty);

        /// <summary>
        /// Index, door id and five groups form seven '|' segments; the receiving side relies on
        /// their position, so the order must be kept.
        /// </summary>
        public void SetMultiCardCommand(Guid idDevices, string index, string doorId, string group1, string group2, string group3, string group4, string group5) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetMulticard, "Definir multicard na inbio/C3", $"{index}|{doorId}|{group1}|{group2}|{group3}|{group4}|{group5}");

        public void DeleteMulticardCommand(Guid idDevices, string index) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteMulticard, "Eliminar multicard na inbio/C3", index ?? string.Empty);

        /// <summary>
        /// Booleans are written with bool.ToString, so a payload looks like "4|True|False|False"
        /// for four doors, delete-and-import on, import off and the combinations flag off.
        /// </summary>
        public void GetUsersCommand(Guid idDevices, int doorsInBio, bool deleteAndImport, bool import, bool showAllInbioCombinations = false) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsGetUsers, "Importar utilizadores do terminal", $"{doorsInBio}|{deleteAndImport.ToString()}|{import.ToString()}|{showAllInbioCombinations.ToString()}");

        /// <summary>
        /// The payload is only "True" or "False", telling whether every movement is imported.
        /// </summary>
        public void GetMovementsCommand(Guid idDevices, bool forceImportAll) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsGetMovements, "Importar movimentos do terminal", forceImportAll.ToString());

        public void SetDeviceClockTimeCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSetClockTime, "Sincronização da hora no terminal", string.Empty);

        public void DeleteAdminCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteAdministrators, "Eliminar administradores do terminal", string.Empty);

        public void DeleteMovementsCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteMovements, "Eliminar movimentos do terminal", string.Empty);

        public void DeleteAllDataCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteAllData, "Limpar memória do terminal", string.Empty);

        /// <summary>
        /// The description is the localized Restart text followed by the device name, or an empty
        /// name when null.
        /// </summary>
        public void RestartDeviceCommand(Guid idDevices, string deviceName) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsRestart, $"{track.resources.Resources.Localization.Resx.Restart} {deviceName ?? string.Empty}", string.Empty);

        public void DefaultInbioSettingsCommand(Guid idDevices) => AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDefaultInbioSettings, "Repôr valor por defeito (Inbio Pro)", string.Empty);

        public void QueueHolidayCommandsToInbioDevices()
        {
            // Holidays are loaded once and the same list is reused for every device.
            var allHollydays = _logic.CrudService.GetAll<HolidayDto>().ToList();

            //get list of all the devices
            //iterate devices to set queue to update  
            var list = _logic.CrudService.GetAll<DeviceDto>().Where(device => device.Enable && device.IdDevices != AppIdentifiers.idDevices && (device.Type == AppIdentifiers.idDevicesTypeZKInbio || device.Type == AppIdentifiers.idDevicesTypeZKC3)).ToList();
            // Only enabled devices of the ZK Inbio or ZK C3 type are included, again excluding
            // AppIdentifiers.idDevices.
            if (list.Count > 0)
            {
                // For each device a type 2 command with empty data on the holiday table is queued
                // first, so the clear is queued before any of the type 1 insert commands that
                // follow.
                foreach (var device in list)
                {
                    //clean actual holidays
                    SetInbioDataCommand(device.IdDevices, 2, "holiday", string.Empty, string.Empty, string.Empty, "0", "Eliminar feriados do terminal");

                    // One type 1 command is queued per holiday, so a device gets one clear plus as
                    // many inserts as there are holiday rows.
                    foreach (var h in allHollydays)
                    {
                        //HolidayType = 1
                        //L=1 ano a ano
                        //L=2 eventual

                        //20191212 => yyyyMMdd
                        string loop = string.Empty;
                        var datestr = string.Empty;
                        // A Year of 0 means the holiday has no fixed year, so it gets Loop 1 and
                        // the current year stands in for the year part of the date; any other Year
                        // gets Loop 2 with its own year.
                        if (h.Year == 0)
                        {
                            loop = "1";
                            datestr = DateTime.Now.Year.ToString();
                        }
                        else
                        {
                            loop = "2";
                            datestr = h.Year.ToString();
                        }

                        var month = h.Month.ToString();
                        var day = h.Day.ToString();
                        // Month and day are left-padded to two digits so the value stays yyyyMMdd;
                        // month 3 and day 7 give "03" and "07" after the four-digit year.
                        datestr += month.Length == 1 ? "0" + month : month;
                        datestr += day.Length == 1 ? "0" + day : day;

                        // The record is tab-separated Key=Value pairs ending in CRLF, with
                        // HolidayType always 1.
                        var strValues = string.Format("Holiday={0}\tHolidayType={1}\tLoop={2}\r\n", datestr, "1", loop);

                        SetInbioDataCommand(device.IdDevices, 1, "holiday", strValues, string.Empty, string.Empty, "0", $"Definir feriado do dia {h.Day} e mês {h.Month} no terminal");
                    }
                }
            }
        }
        #endregion

        #region Approval and Tracking requests

        /// <summary>
        /// Decides whether a request counts as approved. A request for oneself returns
        /// automaticApproval; otherwise the request type picks which parameter flags apply, and a
        /// type whose approval is not required is always approved. If an exception is thrown it is
        /// logged and false is returned.
        /// </summary>
        public bool CheckApprovedOrNot(string type, Guid idGeneral, Guid idEmployeeMakesRequest, Guid idEmployeeForWichIsRequest, bool automaticApproval, bool insert = false, bool isToApprove = false, Guid? idReason = null)
        {
            var result = false;

            try
            {
                if (idEmployeeForWichIsRequest == idEmployeeMakesRequest)
                {
                    result = automaticApproval;
                }
                else
                {
                    // With insert true no lookup is made and a new ApprovalDto is used; otherwise
                    // the earliest record by CreatedAt for idGeneral is taken, or a new one when
                    // there is none.
                    var approvalDto = (!insert ? _logic.CrudService.GetByColumn<ApprovalDto>(idGeneral, nameof(ApprovalDto.IdGeneral), CrudOrderBy.Ascending(nameof(ApprovalDto.CreatedAt))).FirstOrDefault()
                                                : null) ?? new ApprovalDto();

                    // Any type string not listed here, or a listed type whose Required flag is
                    // off, falls to the final else and is approved.
                    if ((type == "vacations" && _logic.Parameters.ParametersDto.ApprovalVacationsRequired) ||
                        (type == "absences" && _logic.Parameters.ParametersDto.ApprovalAbsencesRequired) ||
                        (type == "moviments" && _logic.Parameters.ParametersDto.ApprovalMovimentsRequired) ||
                        (type == "extraHours" && _logic.Parameters.ParametersDto.ApprovalExtraHoursRequired) ||
                        (type == "newEmployee" && _logic.Parameters.ParametersDto.ApprovalNewEmployeesRequired) ||
                        (type == "editEmployee" && _logic.Parameters.ParametersDto.ApprovalEditEmployeesRequired) ||
                        (type == "deleteEmployee" && _logic.Parameters.ParametersDto.ApprovalDeleteEmployeesRequired)
                        )
                    {
                        // Level-based approval exists only for vacations, absences, moviments and
                        // extraHours; the employee types go on to the count check or straight to
                        // approval.
                        if (_logic.Parameters.ParametersDto.ApprovalByLevels &&
                            ((type == "vacations" && _logic.Parameters.ParametersDto.ApprovalByLevelsVacations) ||
                             (type == "absences" && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences) ||
                             (type == "moviments" && _logic.Parameters.ParametersDto.ApprovalByLevelsMoviments) ||
                             (type == "extraHours" && _logic.Parameters.ParametersDto.ApprovalByLevelsExtraHours))
                            )
                        {
                            // Starts from the level already stored on the approval record.
                            var approveLevelsMax = approvalDto.LevelOfApproval;

                            var approveLevels = -1;
                            // For an absence whose reason does not need all superior levels, the
                            // last entry of the comma-separated CustomApprovalLevels is the level
                            // that is enough; "1,3" gives 3, and a non-numeric last entry leaves
                            // -1 so that test is skipped.
                            if (type == "absences" && idReason != null)
                            {
                                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault((ReasonDto x) => x.IdReasons == idReason);
                                if (reasonDto != null && !reasonDto.AllSuperiorLevels)
                                {
                                    var levels = reasonDto.CustomApprovalLevels.Split(',');
                                    if (levels.Length > 0 && !int.TryParse(levels[levels.Length - 1], out approveLevels)) approveLevels = -1;
                                }
                            }
                            // Superiors are sorted by ascending Level, so the last entry holds the
                            // highest level.
                            var superiors = _logic.CrudService.GetByColumn<EmployeeSuperiorDto>(idEmployeeForWichIsRequest, nameof(EmployeeSuperiorDto.idEmployees)).OrderBy(x => x.Level).ToList();
                            // When this call is itself an approval, the approver's level is
                            // counted before it is stored, taking the first matching superior
                            // entry with a higher level; AdjustLevelOfApproval stores the same
                            // level on the record.
                            if (isToApprove) foreach (var item in superiors) if (item.IdEmployeesSuperior == idEmployeeMakesRequest && approveLevelsMax < item.Level) { approveLevelsMax = item.Level; break; }

                            // Approved when the employee has no superiors, when the highest level
                            // is reached, or when the reason's custom level is reached; with
                            // superior levels 1, 2 and 3, a stored level of 1 and an approver at
                            // level 2, the result is true only if the custom level is 2 or lower.
                            if (superiors.Count == 0 || approveLevelsMax >= superiors.LastOrDefault().Level || (approveLevels > -1 && approveLevelsMax >= approveLevels)) result = true;
                        }
                        else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
                        {
                            // The global required count applies unless an absence reason sets its
                            // own count above zero.
                            var numberOfApprovals = _logic.Parameters.ParametersDto.NumberOfApprovals;
                            if (type == "absences" && idReason != null)
                            {
                                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault((ReasonDto x) => x.IdReasons == idReason);
                                if (reasonDto != null && reasonDto.NumberOfApprovalsRequired > 0) numberOfApprovals = reasonDto.NumberOfApprovalsRequired;
                            }

                            // The approval being made now counts as one; with 2 required, 1 stored
                            // and isToApprove true, 1 + 1 >= 2 gives true.
                            if (((isToApprove ? 1 : 0) + approvalDto.NumberOfApprovals) >= numberOfApprovals) result = true;
                        }
                        else result = true;
                    }
                    else result = true;
                }
            }
            catch (Exception ex)
            {
                infrastructure.logging.AppLog.Log.Error(String.Empty, ex);
            }

            return result;
        }
        /// <summary>
        /// Creates or updates the approval record for idGeneral. It returns -2 when the approver is
        /// already listed on the existing record, and 1 in every other case, including after a
        /// logged exception. An existing record is only changed when isToApprove is true.
        /// </summary>
        public int AddOrUpdateApprovals(string type, Guid idGeneral, Guid idEmployeeMakesRequest, Guid idEmployeeForWichIsRequest, bool approved, bool isToApprove = false, Guid? idReason = null)
        {
            try
            {
                var allApprovalDtos = _logic.CrudService.GetByColumn<ApprovalDto>(idGeneral, nameof(ApprovalDto.IdGeneral), CrudOrderBy.Ascending(nameof(ApprovalDto.CreatedAt)));
                var dto = allApprovalDtos != null && allApprovalDtos.Count > 0 ? allApprovalDtos.FirstOrDefault() : null;
                if (dto != null)
                {
                    // The check is a text search for the approver's Guid string in the
                    // semicolon-separated list.
                    if ((dto.IdEmployeesWhoApproved ?? string.Empty).Contains(idEmployeeMakesRequest.ToString())) return -2;
                    if (isToApprove)
                    {
                        // UpdateApproval adds the approver and raises the level or count before
                        // Approved is set, and only then is the record saved, so all these changes
                        // are stored in one update.
                        UpdateApproval(dto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                        dto.Approved = approved;
                        _logic.CrudService.Update(dto);
                    }
                }
                else
                {
                    // For a new record the approver is put into the list before UpdateApproval
                    // runs, so UpdateApproval finds the id already there and only moves the level
                    // or count. When this is not an approval, only absences in level mode get a
                    // level computed.
                    dto = new ApprovalDto() { IdGeneral = idGeneral, TypeOfApproval = type, Approved = approved };
                    if (isToApprove)
                    {
                        dto.IdEmployeesWhoApproved = idEmployeeMakesRequest.ToString();
                        UpdateApproval(dto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                    }
                    else if (_logic.Parameters.ParametersDto.ApprovalByLevels && type == "absences" && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences) AdjustLevelOfApproval(dto, type, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);

                    _logic.CrudService.Add(dto);
                }
            }
            catch (Exception ex)
            {
                infrastructure.logging.AppLog.Log.Error(String.Empty, ex);
            }

            return 1;
        }
        /// <summary>
        /// Appends the approver's id, separated by ';', when it is not already in the list, then
        /// either raises the level when level approval applies to the type or adds one to
        /// NumberOfApprovals when a number of approvals is required.
        /// </summary>
        private void UpdateApproval(ApprovalDto approvalDto, Guid idEmployeeMakesRequest, string type, Guid idEmployeeForWichIsRequest, bool approved, Guid? idReason = null)
        {
            var idsEmployees = approvalDto.IdEmployeesWhoApproved ?? string.Empty;
            if (!idsEmployees.Contains(idEmployeeMakesRequest.ToString()))
            {
                if (!string.IsNullOrEmpty(idsEmployees)) idsEmployees += ";";
                idsEmployees += idEmployeeMakesRequest.ToString();
                approvalDto.IdEmployeesWhoApproved = idsEmployees;
            }

            if (IsApprovalByLevelsRequired(type, false)) AdjustLevelOfApproval(approvalDto, type, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);
            else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals) approvalDto.NumberOfApprovals++;
        }

        /// <summary>
        /// Raises LevelOfApproval to the approver's level among the employee's superiors, only
        /// upward, and stops at the first superior entry that matches. For a rejected absence whose
        /// reason uses custom levels, it then moves the level up until the next level's number
        /// appears in CustomApprovalLevels, stopping at 20.
        /// </summary>
        private void AdjustLevelOfApproval(ApprovalDto approvalDto, string type, bool approved, Guid idEmployeeMakesRequest, Guid idEmployeeForWichIsRequest, Guid? idReason)
        {
            // The superiors here are not sorted, so the first matching entry in the returned order
            // decides the level.
            foreach (var item in _logic.CrudService.GetByColumn<EmployeeSuperiorDto>(idEmployeeForWichIsRequest, nameof(EmployeeSuperiorDto.idEmployees)).ToList())
            {
                if (item.IdEmployeesSuperior == idEmployeeMakesRequest && approvalDto.LevelOfApproval < item.Level)
                {
                    approvalDto.LevelOfApproval = item.Level;
                    break;
                }
            }

            // The loop tests whether (level + 1) appears as text in the list; from level 1 with
            // "1,3", "2" is absent so the level becomes 2, then "3" is present and it stops at 2.
            if (type == "absences" && idReason != null && !approved)
            {
                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault((ReasonDto x) => x.IdReasons == idReason);
                if (reasonDto != null && !reasonDto.AllSuperiorLevels)
                    while (!reasonDto.CustomApprovalLevels.Contains((approvalDto.LevelOfApproval + 1).ToString()) && approvalDto.LevelOfApproval < 20)
                        approvalDto.LevelOfApproval++;
            }
        }
        /// <summary>
        /// Keeps one tracking record per idGeneral. An existing record changes only when approved
        /// or delete is true: in level mode every distinct approver or deleter is appended,
        /// otherwise only the first one is kept. With no record, a new one is added holding the
        /// approval and delete state of this call.
        /// </summary>
        public void CheckTrackingRequests(Guid idGeneral, string type, Guid idEmployee, bool approved, bool delete = false, Guid idEmployeeApproveReject = default)
        {
            try
            {
                var dto = _logic.CrudService.GetByColumn<TrackingRequestDto>(idGeneral, "idGeneral").FirstOrDefault();
                if (dto != null)
                {
                    // When neither approved nor delete is set, an existing record is left as it is
                    // and is not saved.
                    if (approved || delete) //Approved or Deleted
                    {
                        if (IsApprovalByLevelsRequired(type, true))
                        {
                            if (approved && !(dto.IdEmployeesApprovedRejected ?? string.Empty).Contains(idEmployeeApproveReject.ToString()))
                            {
                                // The id is appended with a ';' separator only when the list
                                // already has text; appending to a null string just gives the id.
                                dto.IdEmployeesApprovedRejected += (!string.IsNullOrEmpty(dto.IdEmployeesApprovedRejected) ? ";" : string.Empty) + idEmployeeApproveReject.ToString();
                                dto.ApprovedRejected = approved.ToString();
                                dto.DateApprovedRejected = DateTime.Now;
                            }

                            if (delete && !(dto.IdEmployeesDeleted ?? string.Empty).Contains(idEmployeeApproveReject.ToString()))
                            {
                                dto.IdEmployeesDeleted += (!string.IsNullOrEmpty(dto.IdEmployeesDeleted) ? ";" : string.Empty) + idEmployeeApproveReject.ToString();
                                dto.Deleted = delete.ToString();
                                dto.DateDeleted = DateTime.Now;
                            }
                        }
                        else
                        {
                            // Outside level mode only the first approver and first deleter are
                            // kept, and later calls leave those fields unchanged.
                            if (approved && string.IsNullOrEmpty(dto.IdEmployeesApprovedRejected))
                            {
                                dto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                                dto.ApprovedRejected = approved.ToString();
                                dto.DateApprovedRejected = DateTime.Now;
                            }

                            if (delete && string.IsNullOrEmpty(dto.IdEmployeesDeleted))
                            {
                                dto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                                dto.Deleted = delete.ToString();
                                dto.DateDeleted = DateTime.Now;
                            }
                        }

                        _logic.CrudService.Update<TrackingRequestDto>(dto);
                    }
                }
                else
                {
                    // IdEmployeesWhoMadeTheRequest takes idEmployeeApproveReject, which is
                    // Guid.Empty when the caller leaves it out.
                    dto = new TrackingRequestDto()
                    {
                        TypeOfTracking = type,
                        IdGeneral = idGeneral,
                        IdEmployeesRequest = idEmployee,
                        DateRequest = DateTime.Now,
                        IdEmployeesWhoMadeTheRequest = idEmployeeApproveReject,
                    };

                    if (approved)
                    {
                        dto.ApprovedRejected = "true";
                        dto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        dto.DateApprovedRejected = DateTime.Now;
                    }

                    // This block runs after the approved block, so when both flags are true
                    // ApprovedRejected ends up "false" and the delete fields are filled.
                    if (delete)
                    {
                        dto.ApprovedRejected = "false";
                        dto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        dto.DateApprovedRejected = DateTime.Now;
                        dto.Deleted = "true";
                        dto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                        dto.DateDeleted = DateTime.Now;
                    }

                    _logic.CrudService.Add<TrackingRequestDto>(dto);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller cannot tell whether the record
                // was saved.
                infrastructure.logging.AppLog.Log.Error(String.Empty, ex);
            }

        }

        #endregion

        #region Vacations

        /// <summary>
        /// Starts from the configured VacationsDays, lets the seniority rules replace or add to it,
        /// then adds the days of one enhancement rule. The enhancement chosen is the active one
        /// with the smallest MaxAbsences of zero or more; no employee absences are looked at here.
        /// On an exception the plain VacationsDays value is returned.
        /// </summary>
        public float CalculateVacationTotalForJoinDate(DateTime joinDate, int year)
        {
            try
            {
                float total = _logic.Parameters.ParametersDto.VacationsDays;

                ApplyVacationConfigurationRules(ref total, joinDate, year);

                var enhancements = _logic.CrudService.GetAll<VacationEnhancementRuleDto>(CrudOrderBy.Ascending(nameof(VacationEnhancementRuleDto.CreatedAt))).ToList();
                if (enhancements != null && enhancements.Count > 0)
                {
                    // Rules with a negative MaxAbsences are left out; ties on MaxAbsences keep the
                    // CreatedAt order from the query.
                    var enhancement = enhancements.Where(x => x.IsActive).OrderBy(x => x.MaxAbsences).Where(x => x.MaxAbsences >= 0).FirstOrDefault();
                    if (enhancement != null) total += enhancement.NumberDaysToAdd;
                }

                return total;
            }
            catch (Exception ex)
            {
                infrastructure.logging.AppLog.Log.Error("CalculateVacationTotalForJoinDate failed.", ex);
                return _logic.Parameters.ParametersDto.VacationsDays;
            }
        }

        /// <summary>
        /// Rules are read in ascending FirstYear order and only the first one whose range holds the
        /// years of service is applied, FirstYear included and LastYear excluded. Years of service
        /// are counted from joinDate to now, not to the given year.
        /// </summary>
        private void ApplyVacationConfigurationRules(ref float total, DateTime joinDate, int year)
        {
            var rules = _logic.CrudService.GetAll<VacationConfigurationDto>(CrudOrderBy.Ascending(nameof(VacationConfigurationDto.FirstYear))).ToList();
            if (rules == null || rules.Count <= 0)
                return;

            int years = application.Helpers.MathHelper.CalculateYearsToDate(joinDate, DateTime.Now);

            foreach (var rule in rules)
            {
                if (years >= rule.FirstYear && years < rule.LastYear)
                {
                    // In the join year a month-based rule replaces the total rather than adding to
                    // it: two days per complete month, at most 20, or one day per month;
                    // NumberDaysToAdd is then added in every case.
                    if (rule.TwoDayForEachMonthOfWork && joinDate.Year == year)
                    {
                        // Joining on day 15 of month 4 counts 8 complete months, so 16 days before
                        // the rule's extra days.
                        var monthsToAdd = CountCompleteWorkMonthsUntilEndOfYear(joinDate) * 2;
                        if (monthsToAdd > 20) monthsToAdd = 20;
                        total = monthsToAdd;
                    }
                    else if (rule.OneDayForEachMonthOfWork && joinDate.Year == year)
                    {
                        total = CountCompleteWorkMonthsUntilEndOfYear(joinDate);
                    }

                    total += rule.NumberDaysToAdd;
                    return;
                }
            }
        }


        /// <summary>
        /// A join on day 1 counts its own month, any later day starts from the next month; month 4
        /// day 15 gives 12 + 1 - 5 = 8, day 1 of month 1 gives 12, and a December join after day 1
        /// gives 0.
        /// </summary>
        private static int CountCompleteWorkMonthsUntilEndOfYear(DateTime joinDate)
        {
            var yearNextMonth = joinDate.Day == 1 ? joinDate.Month : joinDate.Month + 1;
            if (yearNextMonth > 12) return 0;
            return 12 + 1 - yearNextMonth;
        }
        #endregion
    }
}
