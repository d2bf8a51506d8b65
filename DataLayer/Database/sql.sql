CREATE TABLE [Absences] (
    [idAbsences] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [approvedBySuperior] bit DEFAULT 0,
    [comments] nvarchar(max),
    [dateOfProccess] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [EndDay] datetime,
    [Hours] int DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [Justify] nvarchar(max),
    [Minutes] int DEFAULT 0,
    [NumberDays] int DEFAULT 0,
    [reason] uniqueidentifier,
    [SetBySoftware] bit DEFAULT 0,
    [startDate] datetime,
    [StartDay] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AbsencesJustification] (
    [idAbsencesJustification] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idAbsences] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [justificationBytes] varbinary(max),
    [justificationName] nvarchar(max)
)
 GO 
CREATE TABLE [AcademicDegree] (
    [idAcademicDegree] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AccessSchedule] (
    [idAccessSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [DeletedAt] datetime,
    [Description] nvarchar(max),
    [Enable] bit DEFAULT 0,
    [Name] nvarchar(max),
    [Start] datetime,
    [Stop] datetime
)
 GO 
CREATE TABLE [AccessZones] (
    [idAccessZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [enable] bit DEFAULT 0,
    [IdDevicesRelayControl] uniqueidentifier,
    [IdDevicesRelayControl2] uniqueidentifier,
    [IdTimeZones] uniqueidentifier,
    [IgnoreAutomaticClose] bit DEFAULT 0,
    [Inverse] bit DEFAULT 0,
    [Inverse2] bit DEFAULT 0,
    [maxCapacity] int DEFAULT 0,
    [name] nvarchar(max),
    [RelayNumber] int,
    [RelayNumber2] int,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AccessZonesCapacityLog] (
    [actualCapacity] nvarchar(max),
    [actualMaxCapacity] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idAccessZones] uniqueidentifier,
    [status] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AccessZonesDevices] (
    [idAccessZonesDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idAccessZones] uniqueidentifier,
    [idDevices] uniqueidentifier
)
 GO 
CREATE TABLE [Accounts] (
    [Account_id] nvarchar(max) NOT NULL PRIMARY KEY,
    [AccountType_id] nvarchar(max),
    [Client_id] nvarchar(max),
    [ConnectionString] nvarchar(max),
    [expirationDate] datetime,
    [ModuleService] bit DEFAULT 0,
    [password] nvarchar(max),
    [STATE] int DEFAULT 0
)
 GO 
CREATE TABLE [AiEmployeeAllowedSchedule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EndDate] datetime,
    [IdEmployee] uniqueidentifier,
    [IdSchedule] uniqueidentifier,
    [IsBaseSchedule] bit DEFAULT 0,
    [StartDate] datetime,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [AiEmployeeParameters] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AllowedDays] nvarchar(max),
    [AllowedDaysString] nvarchar(max),
    [deletedAt] datetime,
    [endDate] datetime,
    [idEmployee] uniqueidentifier,
    [MaxConsecutiveOffDays] int DEFAULT 0,
    [MaxConsecutiveWorkDays] int DEFAULT 0,
    [MinConsecutiveWorkDays] int DEFAULT 0,
    [startDate] datetime
)
 GO 
CREATE TABLE [AiSchedule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Date] datetime,
    [IdEmployee] uniqueidentifier,
    [IdSchedule] uniqueidentifier,
    [IsManual] bit DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [Alarm] (
    [idAlarm] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] int DEFAULT 0,
    [allDevices] bit DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [daysToRepeat] nvarchar(max),
    [deletedAt] datetime,
    [devicesIds] nvarchar(max),
    [name] nvarchar(max),
    [relay] int DEFAULT 0,
    [repeat] int DEFAULT 0,
    [secondsToPlay] int DEFAULT 0,
    [time] nvarchar(max),
    [TimeDateTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Alerts] (
    [idAlerts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] int DEFAULT 0,
    [associateWithNewEmployees] bit DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [dayOfMonth] int DEFAULT 0,
    [daysToRepeat] nvarchar(max),
    [deletedAt] datetime,
    [employeesBodyTemplate] nvarchar(max),
    [EmployeesSmsBodyTemplate] nvarchar(max),
    [employeesSubjectTemplate] nvarchar(max),
    [idAlertType] uniqueidentifier,
    [lastProcess] datetime,
    [mergeEmailsIntoOne] bit DEFAULT 0,
    [name] nvarchar(max),
    [oneTimePerMonth] bit DEFAULT 0,
    [onlySendIfEmployeeHasFingerPrint] bit DEFAULT 0,
    [onlySendOnScheduledTime] bit DEFAULT 0,
    [properties] nvarchar(max),
    [repeat] int DEFAULT 0,
    [sendToEmployees] bit DEFAULT 0,
    [sendToEmployeesSMS] bit DEFAULT 0,
    [sendToSpecificEmail] nvarchar(max),
    [sendToSpecificSMS] nvarchar(max),
    [sendToSuperior] bit DEFAULT 0,
    [sendToSuperiorSMS] bit DEFAULT 0,
    [superiorBodyTemplate] nvarchar(max),
    [SuperiorSmsBodyTemplate] nvarchar(max),
    [superiorSubjectTemplate] nvarchar(max),
    [time] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AlertsEmail] (
    [idAlertsEmail] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [attachPath] nvarchar(max),
    [bodyToSend] nvarchar(max),
    [createdAt] datetime,
    [dateSend] datetime,
    [deletedAt] datetime,
    [emailsToSend] nvarchar(max),
    [idEmployeesAlerts] uniqueidentifier,
    [subjecToSend] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AlertsEmailTemplates] (
    [idAlertsEmailTemplates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max),
    [Value] nvarchar(max)
)
 GO 
CREATE TABLE [AlertsSMS] (
    [idAlertsSMS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateConfirmation] datetime,
    [dateSend] datetime,
    [deletedAt] datetime,
    [id] int,
    [idEmployeesAlerts] uniqueidentifier,
    [messageToSend] nvarchar(max),
    [numberToSend] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AlertsType] (
    [idAlertsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [IsTime] bit DEFAULT 0,
    [name] nvarchar(max),
    [ResourceKey] nvarchar(max)
)
 GO 
CREATE TABLE [Approval] (
    [idApproval] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Approved] bit DEFAULT 0,
    [CreatedAt] datetime,
    [IdApprovals] uniqueidentifier,
    [IdEmployeesWhoApproved] nvarchar(max),
    [IdGeneral] uniqueidentifier,
    [LevelOfApproval] int DEFAULT 0,
    [NumberOfApprovals] int DEFAULT 0,
    [TypeOfApproval] nvarchar(max)
)
 GO 
CREATE TABLE [Approvals] (
    [idApprovals] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idGeneral] uniqueidentifier
)
 GO 
CREATE TABLE [AppsVersion] (
    [idAppsVersion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [app] nvarchar(max),
    [hardwareID] nvarchar(max),
    [ip] nvarchar(max),
    [port] int DEFAULT 0,
    [version] nvarchar(max)
)
 GO 
CREATE TABLE [AptitudeExams] (
    [idAptitudeExams] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [AptitudeExamsEmployee] (
    [idAptitudeExamsEmployee] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [exameDate] datetime,
    [expirationDate] datetime,
    [idAptitudeExam] uniqueidentifier,
    [idEmployee] uniqueidentifier
)
 GO 
CREATE TABLE [AuditLog] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [action] nvarchar(max),
    [actionDate] datetime,
    [app] nvarchar(max),
    [browser] nvarchar(max),
    [device] nvarchar(max),
    [idEmployees] uniqueidentifier,
    [ipAddress] nvarchar(max),
    [newValues] nvarchar(max),
    [oldValues] nvarchar(max),
    [operationResult] nvarchar(max),
    [operationType] nvarchar(max),
    [pageName] nvarchar(max),
    [recordId] uniqueidentifier,
    [searchCriteria] nvarchar(max),
    [searchResults] nvarchar(max),
    [tableName] nvarchar(max)
)
 GO 
CREATE TABLE [AuthenticationPath] (
    [idAuthenticationPath] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [MovementsRules] int DEFAULT 0,
    [Name] nvarchar(max),
    [ValidateA1] int DEFAULT 0,
    [ValidateAptitudeExams] int DEFAULT 0,
    [ValidateEnable] int DEFAULT 0,
    [ValidateIdentityTicketDate] int DEFAULT 0
)
 GO 
CREATE TABLE [AuthenticationPathDevices] (
    [idAuthenticationPathDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [device] uniqueidentifier,
    [DevicesExit] nvarchar(max),
    [DevicesPair] nvarchar(max),
    [deviceType] int DEFAULT 0,
    [IdAuthenticationPath] uniqueidentifier,
    [idDevices] uniqueidentifier,
    [IdDevicesDenied] uniqueidentifier,
    [IdDevicesExit] nvarchar(max),
    [IdDevicesGranted] uniqueidentifier,
    [IdDevicesPair] nvarchar(max),
    [IsNew] bit DEFAULT 0,
    [OrderPath] int DEFAULT 0,
    [RelayDenied] int DEFAULT 0,
    [RelayGranted] int DEFAULT 0,
    [RelayGrantedExit] int DEFAULT 0
)
 GO 
CREATE TABLE [Benefit] (
    [idBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [BioPhoto] (
    [idBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime
)
 GO 
CREATE TABLE [Breaks] (
    [idBreaks] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [BreakType] uniqueidentifier,
    [CountToRemoveLunchHour] bit DEFAULT 0,
    [deletedAt] datetime,
    [Duration] datetime,
    [EndOfBreak] datetime,
    [EndOfBreakNextDay] datetime,
    [EntryHour] datetime,
    [EntryHourDate] datetime,
    [exitHour] datetime,
    [ExitHourDate] datetime,
    [idSchedules] uniqueidentifier,
    [IsDeleted] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0,
    [ProccessTimeAndMovs] bit DEFAULT 0,
    [StartEntryHour] datetime,
    [StartEntryHourDate] datetime,
    [StartExitHour] datetime,
    [StartExitHourDate] datetime,
    [StartOfBreak] datetime,
    [StartOfBreakNextDay] datetime,
    [StopEntryHour] datetime,
    [StopEntryHourDate] datetime,
    [StopExitHour] datetime,
    [StopExitHourDate] datetime
)
 GO 
CREATE TABLE [BreakType] (
    [idBreakType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [defaultDuration] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CanteenMenu] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [allowSelectIndividualPlates] bit DEFAULT 0,
    [createdAt] datetime,
    [dayOfWeekUntilAllowReservation] int DEFAULT 0,
    [deletedAt] datetime,
    [endTime] datetime,
    [minNumberDaysToMakeReservation] int DEFAULT 0,
    [minNumberOfDaysToCancel] int DEFAULT 0,
    [name] nvarchar(max),
    [onlyOnePlateType] bit DEFAULT 0,
    [reservationsNeedToBeInWeekBefore] bit DEFAULT 0,
    [startTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CanteenMenuPlates] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idCanteenMenu] uniqueidentifier,
    [idCanteenPlates] uniqueidentifier,
    [submenuNumber] int DEFAULT 0
)
 GO 
CREATE TABLE [CanteenMenuReservations] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [canceled] bit DEFAULT 0,
    [checkIn] bit DEFAULT 0,
    [createdAt] datetime,
    [dateCancel] datetime,
    [dateCheckIn] datetime,
    [dateReservation] datetime,
    [deletedAt] datetime,
    [idCanteenMenuPlates] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [sendPhc] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CanteenMovement] (
    [idCanteenMovement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Date] datetime,
    [IdCanteenMovements] uniqueidentifier,
    [IdEmployees] uniqueidentifier,
    [TypeMovement] nvarchar(max)
)
 GO 
CREATE TABLE [CanteenPlates] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCanteenPlatesType] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CanteenPlatesType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFather] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CardProfile] (
    [idCardProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [description] nvarchar(max),
    [name] nvarchar(max),
    [unitprice] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [CareerFunction] (
    [idCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ChatAiMessage] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployee] uniqueidentifier,
    [SendDate] datetime
)
 GO 
CREATE TABLE [ChatAttachments] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [FileBytes] varbinary(max),
    [FileName] nvarchar(max),
    [FileSize] int DEFAULT 0,
    [FileType] nvarchar(max),
    [IdChatMessages] uniqueidentifier
)
 GO 
CREATE TABLE [ChatConversationParticipants] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [IdChatConversations] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [IsAdmin] bit DEFAULT 0,
    [JoinDate] datetime
)
 GO 
CREATE TABLE [ChatConversations] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployeeWhoCreated] uniqueidentifier,
    [IsGroup] bit DEFAULT 0,
    [lastMessageAt] datetime,
    [Name] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [ChatMessageReads] (
    [idChatMessageReads] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [id] uniqueidentifier,
    [IdChatMessages] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [ReadAt] datetime
)
 GO 
CREATE TABLE [ChatMessages] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Content] nvarchar(max),
    [deletedAt] datetime,
    [IdChatConversations] uniqueidentifier,
    [idEmployeeWhoSent] uniqueidentifier,
    [sendDate] datetime
)
 GO 
CREATE TABLE [CHECKINOUT] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CHECKTIME] datetime,
    [CHECKTYPE] int DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [machine] nvarchar(max),
    [Memoinfo] nvarchar(max),
    [SENSORID] int DEFAULT 0,
    [trated] bit DEFAULT 0,
    [updatedAt] datetime,
    [USERID] nvarchar(max),
    [VERIFYCODE] nvarchar(max),
    [workcode] nvarchar(max)
)
 GO 
CREATE TABLE [City] (
    [idCity] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCareerFunction] uniqueidentifier,
    [idContract] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CloudService] (
    [idCloudService] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] int DEFAULT 0,
    [allEmployees] bit DEFAULT 0,
    [apiUrl] nvarchar(max),
    [companyCode] nvarchar(max),
    [createdAt] datetime,
    [date] datetime,
    [dayOfMonth] int DEFAULT 0,
    [daysToRepeat] nvarchar(max),
    [deletedAt] datetime,
    [fileName] nvarchar(max),
    [idCloudServiceType] uniqueidentifier,
    [lastRun] datetime,
    [name] nvarchar(max),
    [nextRun] datetime,
    [numberDaysBack] int DEFAULT 0,
    [oneTimePerMonth] bit DEFAULT 0,
    [onlyFromLastExport] bit DEFAULT 0,
    [repeat] int DEFAULT 0,
    [repeatDuration] nvarchar(max),
    [RepeatDurationDateTime] datetime,
    [repeatTime] bit DEFAULT 0,
    [sqlDatabase] nvarchar(max),
    [sqlInstance] nvarchar(max),
    [sqlLogin] nvarchar(max),
    [sqlPass] nvarchar(max),
    [time] nvarchar(max),
    [TimeDateTime] datetime,
    [timeToRepeat] nvarchar(max),
    [TimeToRepeatDateTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CloudServiceEmployees] (
    [idCloudServiceEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCloudService] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [CloudServiceTask] (
    [idCloudServiceTask] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCloudService] uniqueidentifier
)
 GO 
CREATE TABLE [CloudServiceType] (
    [idCloudServiceType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [CommandsDevices] (
    [idCommandsDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [COMMAND] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [DeviceName] nvarchar(max),
    [done] bit DEFAULT 0,
    [idCommandsDevicesType] uniqueidentifier,
    [idDevices] uniqueidentifier,
    [idUsers] uniqueidentifier,
    [lastMessage] nvarchar(max),
    [logMessage] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CommandsDevicesType] (
    [idCommandsDevicesType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [CommandsGRPS] (
    [idCommandsGRPS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [COMMAND] nvarchar(max),
    [createdAt] datetime,
    [serialNumber] nvarchar(max),
    [STATE] int DEFAULT 0
)
 GO 
CREATE TABLE [CompensatoryBreakManualAdjustments] (
    [idcompensatorybreakmanualadjustments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [ConstructionCostCenter] (
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier
)
 GO 
CREATE TABLE [ConstructionDevices] (
    [idConstructionDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [beginDate] datetime,
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idConstructions] uniqueidentifier,
    [idDevices] uniqueidentifier
)
 GO 
CREATE TABLE [ConstructionEmployees] (
    [idConstructionEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idConstructions] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [Constructions] (
    [idConstructions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [beginDate] datetime,
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idCostCenter] uniqueidentifier,
    [idDepartment] uniqueidentifier,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [place] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Contingent] (
    [idContingent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [calcValues] int DEFAULT 0,
    [code] nvarchar(max),
    [createdAt] datetime,
    [daysOrHours] int DEFAULT 0,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [fixedValue] float DEFAULT 0,
    [IsOfficialHoliday] bit DEFAULT 0,
    [isTravelBreak] bit DEFAULT 0,
    [name] nvarchar(max),
    [period] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Contracts] (
    [idContract] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ContractType] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CostCenter] (
    [idCostCenter] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Abbreviation] nvarchar(max),
    [Centro] bit DEFAULT 0,
    [code] nvarchar(max),
    [CostCenterParentId] uniqueidentifier,
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [FatherId] uniqueidentifier,
    [idParent] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [CountPeople] (
    [idCountPeople] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [entryValue] int DEFAULT 0,
    [exitValue] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [registerDate] datetime,
    [typeRegister] int DEFAULT 0
)
 GO 
CREATE TABLE [Country] (
    [idCountry] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [DashboardRoleLayout] (
    [idDashboardRoleLayout] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AllowUserChange] bit DEFAULT 0,
    [CreatedAt] datetime,
    [DashboardKey] nvarchar(max),
    [IdRoles] uniqueidentifier,
    [LayoutJson] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [DBLog] (
    [description] nvarchar(max),
    [last_upd] datetime,
    [upd_by] nvarchar(max),
    [version] nvarchar(max)
)
 GO 
CREATE TABLE [DBVersion] (
    [version] nvarchar(max),
    [app] nvarchar(max)
)
 GO 
CREATE TABLE [Department] (
    [idDepartment] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Abbreviation] nvarchar(max),
    [code] nvarchar(max),
    [createdAt] datetime,
    [css] nvarchar(max),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [FatherDescription] nvarchar(max),
    [FatherId] uniqueidentifier,
    [IdCompany] uniqueidentifier,
    [IdCostCenter] uniqueidentifier,
    [idFather] uniqueidentifier,
    [name] nvarchar(max),
    [ParentId] uniqueidentifier,
    [Status] int DEFAULT 0,
    [updatedAt] datetime,
    [UpdateDate] datetime
)
 GO 
CREATE TABLE [DepartmentHistory] (
    [endDate] datetime,
    [idDepartment] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [startDate] datetime
)
 GO 
CREATE TABLE [DeviceAlert] (
    [date] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idDevice] uniqueidentifier
)
 GO 
CREATE TABLE [DeviceEvents] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [cardNo] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [deviceRecordIndex] int DEFAULT 0,
    [doorID] int DEFAULT 0,
    [eventAddr] nvarchar(max),
    [eventCode] int DEFAULT 0,
    [eventTime] datetime,
    [idDevices] uniqueidentifier,
    [inOutStatus] int DEFAULT 0,
    [maskFlag] bit DEFAULT 0,
    [PIN] nvarchar(max),
    [source] nvarchar(max),
    [temperature] float DEFAULT 0,
    [verifyType] int DEFAULT 0,
    [workcode] nvarchar(max)
)
 GO 
CREATE TABLE [Devices] (
    [idDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AddHoursInDaylightSavings] int DEFAULT 0,
    [AllMovsTimeAndAccess] bit DEFAULT 0,
    [AnvizMode] int DEFAULT 0,
    [code] nvarchar(max),
    [CommunicationLogin] nvarchar(max),
    [CommunicationPassword] nvarchar(max),
    [defaultTimeZones] uniqueidentifier,
    [deletedAt] datetime,
    [DeleteMovimentsAfterImport] bit DEFAULT 0,
    [DeviceTimeZone] int DEFAULT 0,
    [Enable] bit DEFAULT 0,
    [Ethernet] bit DEFAULT 0,
    [ExclusiveTaskDevice] bit DEFAULT 0,
    [FleetActive] bit DEFAULT 0,
    [FleetImei] nvarchar(max),
    [FleetPassword] nvarchar(max),
    [FleetURL] nvarchar(max),
    [FleetUsername] nvarchar(max),
    [GprsPort] int DEFAULT 0,
    [idCostCenter] uniqueidentifier,
    [idCostCenterAffectation] uniqueidentifier,
    [IdDevicesTypeBrand] uniqueidentifier,
    [IdDevicesTypeModel] uniqueidentifier,
    [ImportFaces] bit DEFAULT 0,
    [ImportFingerPrints] bit DEFAULT 0,
    [ipAddress] nvarchar(max),
    [IsAccessDevice] bit DEFAULT 0,
    [IsAdms] bit DEFAULT 0,
    [IsGPRS] bit DEFAULT 0,
    [IsIntegrated] bit DEFAULT 0,
    [IsTimeDevice] bit DEFAULT 0,
    [lastCommunication] datetime,
    [lastEmailSend] datetime,
    [location] nvarchar(max),
    [name] nvarchar(max),
    [NeedCardConversion] bit DEFAULT 0,
    [NeedSentTwoCards] bit DEFAULT 0,
    [NodeId] int DEFAULT 0,
    [number] int DEFAULT 0,
    [NumberToAddTwoCards] int DEFAULT 0,
    [Password] int DEFAULT 0,
    [Port] int DEFAULT 0,
    [PortNumber] int DEFAULT 0,
    [pushVersion] int DEFAULT 0,
    [serialNumber] nvarchar(max),
    [SupremaMode] int DEFAULT 0,
    [TimeAndAccessMovementDefinedInDevice] bit DEFAULT 0,
    [TimerInterval] int DEFAULT 0,
    [TimezonePushDevices] int DEFAULT 0,
    [type] uniqueidentifier,
    [updatedAt] datetime,
    [UseGroups] bit DEFAULT 0,
    [ValueAddInSummerTime] int DEFAULT 0,
    [versionFingerPrint] nvarchar(max)
)
 GO 
CREATE TABLE [DevicesEc16FloorConfigurations] (
    [idDevicesEc16FloorConfigurations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [DoorDriverTime] int DEFAULT 0,
    [DoorKeepOpenTimeZone] int DEFAULT 0,
    [FloorName] nvarchar(max),
    [floorNumber] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [IdTimeZones] uniqueidentifier
)
 GO 
CREATE TABLE [DevicesInbioConfigurations] (
    [idDevicesInbioConfigurations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CloseReverseLock] nvarchar(max),
    [deletedAt] datetime,
    [doorName] nvarchar(max),
    [doorNumber] nvarchar(max),
    [DuressPassword] nvarchar(max),
    [EmergencyPassword] nvarchar(max),
    [EntryOrExit] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [IdTimeZones] uniqueidentifier,
    [IsAccessDoor] int DEFAULT 0,
    [IsTimeDoor] int DEFAULT 0,
    [LockOpenDuration] nvarchar(max),
    [PunchInterval] nvarchar(max),
    [RelayDevicesEntry] int DEFAULT 0,
    [RelayDevicesExit] int DEFAULT 0,
    [SensorType] nvarchar(max),
    [StatusDelay] nvarchar(max),
    [VerifyMode] nvarchar(max)
)
 GO 
CREATE TABLE [DevicesType] (
    [idDevicesType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [DevicesTypeBrand] (
    [idDevicesTypeBrand] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [DevicesTypeModel] (
    [idDevicesTypeModel] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [ImageUrl] nvarchar(max),
    [name] nvarchar(max),
    [deviceType] bit DEFAULT 0,
    [idDevicesTypeBrand] uniqueidentifier
)
 GO 
CREATE TABLE [Documents] (
    [idDocuments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [DocumentBytes] varbinary(max),
    [expirationDate] datetime,
    [idDocumentsType] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [Name] nvarchar(max),
    [Path] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [DocumentsType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmailTemplates] (
    [idEmailTemplates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [BodyHtml] nvarchar(max),
    [deletedAt] datetime,
    [idEmailTemplate] uniqueidentifier,
    [isActive] bit DEFAULT 0,
    [Name] nvarchar(max),
    [Subject] nvarchar(max),
    [templateType] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeAbsences] (
    [deletedAt] datetime,
    [idAbsences] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeBenefit] (
    [idEmployeeBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdBenefit] uniqueidentifier,
    [IdEmployee] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeCareerFunction] (
    [idEmployeeCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idCareerFunction] uniqueidentifier,
    [idContract] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [IsPromotion] bit DEFAULT 0,
    [startDate] datetime,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeContract] (
    [idEmployeeContract] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [endDate] datetime,
    [idContract] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [startDate] datetime,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeMonthBalance] (
    [idEmployeeMonthBalance] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Balance] int DEFAULT 0,
    [IdEmployees] uniqueidentifier,
    [Month] int DEFAULT 0,
    [Year] int DEFAULT 0
)
 GO 
CREATE TABLE [EmployeeOperationalSkill] (
    [idEmployeeOperationalSkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dateEnd] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idOperationalRequirements] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeProfile] (
    [idEmployeeProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dataEnd] datetime,
    [dataInit] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idProfile] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeResponsibility] (
    [idEmployeeResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployee] uniqueidentifier,
    [IdResponsibility] uniqueidentifier
)
 GO 
CREATE TABLE [Employees] (
    [idEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [A1] datetime,
    [activeDirName] nvarchar(max),
    [address] nvarchar(max),
    [AllowAllDocumentsType] bit DEFAULT 0,
    [AllowAllTasks] int DEFAULT 0,
    [AllowAllZones] int DEFAULT 0,
    [Auxiliar] nvarchar(max),
    [bloodType] nvarchar(max),
    [City] uniqueidentifier,
    [Code] nvarchar(max),
    [companyEmail] nvarchar(max),
    [companyMobilePhone] nvarchar(max),
    [CompanyName] nvarchar(max),
    [companyNumber] nvarchar(max),
    [companyPhone] nvarchar(max),
    [Country] uniqueidentifier,
    [createdAt] datetime,
    [dateBirth] nvarchar(max),
    [Deficiency] int DEFAULT 0,
    [deleted] bit DEFAULT 0,
    [deletedAt] datetime,
    [dependenceNumber] nvarchar(max),
    [deviceName] nvarchar(max),
    [deviceNumber] nvarchar(max),
    [devicePrivilege] int DEFAULT 0,
    [DifferentPackageHoursConfigurations] int DEFAULT 0,
    [differentParameters] int DEFAULT 0,
    [DifferentTypeExtraHours] bit DEFAULT 0,
    [Dislocated] bit DEFAULT 0,
    [emergencyName1] nvarchar(max),
    [emergencyName2] nvarchar(max),
    [emergencyPhone1] nvarchar(max),
    [emergencyPhone2] nvarchar(max),
    [employeeGroup] nvarchar(max),
    [employeeGroupDescription] nvarchar(max),
    [EmployeeSubgroup] nvarchar(max),
    [EmployeeSubgroupDescription] nvarchar(max),
    [enable] bit DEFAULT 0,
    [exitDate] nvarchar(max),
    [ExternalId] nvarchar(max),
    [fiscalNumber] nvarchar(max),
    [FixedCostCenter] bit DEFAULT 0,
    [gender] int DEFAULT 0,
    [GenerateRandomQrcode] bit DEFAULT 0,
    [hasAccess] bit DEFAULT 0,
    [HoursPackage] int DEFAULT 0,
    [HumanResourcesArea] nvarchar(max),
    [HumanResourcesAreaDescription] nvarchar(max),
    [HumanResourcesSubarea] nvarchar(max),
    [HumanResourcesSubareaDescription] nvarchar(max),
    [id_ScalesServices] uniqueidentifier,
    [idAcademicDegree] uniqueidentifier,
    [IdCompany] uniqueidentifier,
    [IdCostCenter] uniqueidentifier,
    [idDepartment] uniqueidentifier,
    [IdEmployee] uniqueidentifier,
    [idEmployeePreferences] uniqueidentifier,
    [identityTicket] nvarchar(max),
    [identityTicketCity] uniqueidentifier,
    [identityTicketDate] nvarchar(max),
    [IdLeaveType] uniqueidentifier,
    [idProfile] uniqueidentifier,
    [idSuperior] uniqueidentifier,
    [IgnoreExtraHours] bit DEFAULT 0,
    [IgnoreHolidays] bit DEFAULT 0,
    [imported] bit DEFAULT 0,
    [initials] nvarchar(max),
    [InsuranceCompany] nvarchar(max),
    [InsuranceEndDate] nvarchar(max),
    [InsurancePolicy] nvarchar(max),
    [InsuranceStartDate] nvarchar(max),
    [InsuranceType] nvarchar(max),
    [isDeceased] bit DEFAULT 0,
    [isPensioner] bit DEFAULT 0,
    [joinDate] nvarchar(max),
    [LunchAllowed] int DEFAULT 0,
    [LunchEntryAllowed] int DEFAULT 0,
    [maritalStatus] int DEFAULT 0,
    [Measure] nvarchar(max),
    [MeasureDescription] nvarchar(max),
    [minWeekHours] nvarchar(max),
    [name] nvarchar(max),
    [Nationality] uniqueidentifier,
    [needConfirmData] bit DEFAULT 0,
    [nib] nvarchar(max),
    [Nib2] nvarchar(max),
    [Nib3] nvarchar(max),
    [Nib4] nvarchar(max),
    [Notes] nvarchar(max),
    [number] int DEFAULT 0,
    [NumberProfessionalSituation] nvarchar(max),
    [oldEmployee] bit DEFAULT 0,
    [passportCountry] uniqueidentifier,
    [passportNumber] nvarchar(max),
    [password] nvarchar(max),
    [personalEmail] nvarchar(max),
    [personalHousePhone] nvarchar(max),
    [personalMobilePhone] nvarchar(max),
    [PharmaceuticalAssociationProfessionalCard] nvarchar(max),
    [PharmaceuticalAssociationRegistrationNumber] nvarchar(max),
    [photo] nvarchar(max),
    [PhotoUrl] nvarchar(max),
    [position] nvarchar(max),
    [PositionDescription] nvarchar(max),
    [postalCode] nvarchar(max),
    [price] nvarchar(max),
    [ProcessingArea] nvarchar(max),
    [ProcessingAreaDescription] nvarchar(max),
    [Profession] nvarchar(max),
    [ProfessionalSituation] nvarchar(max),
    [ProfessionDescription] nvarchar(max),
    [PublicFunctionJoinDate] nvarchar(max),
    [quadro] nvarchar(max),
    [recicleDate] datetime,
    [RemoveLunchHour] int DEFAULT 0,
    [RemoveLunchHourWithoutMoviments] int DEFAULT 0,
    [rhEmployeeNumber] nvarchar(max),
    [showdata] bit DEFAULT 0,
    [socialSecurity] nvarchar(max),
    [syncDatabase] nvarchar(max),
    [taskManagementDifferentValue] bit DEFAULT 0,
    [taskManagementIndexType] int DEFAULT 0,
    [taskManagementIndexValue] int DEFAULT 0,
    [TypeID1] int DEFAULT 0,
    [TypeID2] int DEFAULT 0,
    [typeOfApproval] int DEFAULT 0,
    [updatedAt] datetime,
    [vigilantNumber] int DEFAULT 0,
    [WorkCity] uniqueidentifier,
    [workType] nvarchar(max),
    [YearVacationDays] tinyint DEFAULT 0
)
 GO 
CREATE TABLE [EmployeesAlerts] (
    [idEmployeesAlerts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idAlerts] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [lastProcess] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesAutomaticInsOuts] (
    [idEmployeesAutomaticInsOuts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AccordingToSchedule] int DEFAULT 0,
    [active] int DEFAULT 0,
    [AddBreakMovements] bit DEFAULT 0,
    [AddEntryExitMovements] bit DEFAULT 0,
    [BeginDate] datetime,
    [DaysToRepeat] nvarchar(max),
    [deletedAt] datetime,
    [EndDate] datetime,
    [idEmployee] uniqueidentifier,
    [lastRun] datetime,
    [MovimentType] uniqueidentifier,
    [OnlyAddIfHaveMovements] bit DEFAULT 0,
    [RandomTime] datetime,
    [time] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesBioPhoto] (
    [idEmployeesBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idBioPhoto] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesComplaints] (
    [idEmployeesComplaints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [value] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesContingent] (
    [idEmployeesContingent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CalcValues] int DEFAULT 0,
    [daysOrHours] int DEFAULT 0,
    [deletedAt] datetime,
    [EndDate] datetime,
    [FixedValue] real DEFAULT 0,
    [idContingent] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [Period] int DEFAULT 0,
    [startDate] datetime
)
 GO 
CREATE TABLE [EmployeesContingentValues] (
    [idEmployeesContingentValues] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balanceDays] real DEFAULT 0,
    [balanceHours] real DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idContingent] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idEmployeesContingent] uniqueidentifier,
    [manual] int DEFAULT 0,
    [startDate] datetime,
    [usedDays] float DEFAULT 0,
    [usedHours] float DEFAULT 0
)
 GO 
CREATE TABLE [EmployeesCostCenter] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesCostCenterAllocation] (
    [idEmployeesCostCenterAllocation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [deletedAt] datetime,
    [endDate] datetime,
    [id] uniqueidentifier,
    [idCostCenter] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [manualChange] bit DEFAULT 0,
    [percentage] int DEFAULT 0,
    [startDate] datetime
)
 GO 
CREATE TABLE [EmployeesDataChanged] (
    [idEmployeesDataChanged] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idUsers] uniqueidentifier,
    [name] nvarchar(max),
    [OldValue] nvarchar(max),
    [updatedAt] datetime,
    [value] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesDependencies] (
    [deletedAt] datetime,
    [idEmployeesChild] uniqueidentifier,
    [idEmployeesParent] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesDocumentsType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idDocumentsType] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesFace] (
    [idEmployeesFace] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFace] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesFaceVisibleLight] (
    [idEmployeesFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFaceVisibleLight] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesFingerPrint] (
    [idEmployeesFingerPrint] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFingerPrint] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesInGPRS] (
    [idEmployeesInGPRS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesInMobileDevice] (
    [idEmployeesInMobileDevice] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeSkill] (
    [idEmployeeSkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateEnd] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idSkill] uniqueidentifier,
    [recicleDate] datetime
)
 GO 
CREATE TABLE [EmployeesNotAllowVacations] (
    [idEmployeesNotAllowVacations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [EndDate] datetime,
    [idEmployees] uniqueidentifier,
    [startDate] datetime
)
 GO 
CREATE TABLE [EmployeesPackageHours] (
    [idEmployeesPackageHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime,
    [Value] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesParameters] (
    [idEmployeesParameters] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime,
    [Value] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesPicture] (
    [idEmployeesPicture] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesProofOfLife] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dateNextProofOfLife] datetime,
    [dateProofOfLife] datetime,
    [dateRealProofOfLife] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [Notes] nvarchar(max),
    [valid] bit DEFAULT 0
)
 GO 
CREATE TABLE [EmployeesQRCode] (
    [idEmployeesQRCode] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [generationDate] datetime,
    [idEmployees] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesRfidCards] (
    [idEmployeesRfidCards] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idRfidCards] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesSalary] (
    [idEmployeesSalary] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [documentBytes] varbinary(max),
    [documentName] nvarchar(max),
    [idEmployees] uniqueidentifier,
    [idSalaryType] uniqueidentifier,
    [value] nvarchar(max)
)
 GO 
CREATE TABLE [EmployeesScalesServices] (
    [idEmployeesScalesServices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [percentage] nvarchar(max),
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesTaskManagement] (
    [idEmployeesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeesTaskManagementIndex] (
    [idEmployeesTaskManagementIndex] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [taskManagementIndexType] int DEFAULT 0,
    [taskManagementIndexValue] float DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesToDelete] (
    [idEmployeesToDelete] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [number] int DEFAULT 0
)
 GO 
CREATE TABLE [EmployeesTypeExtraHours] (
    [idEmployeesTypeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [EndTime] datetime,
    [factor] decimal(18, 4) DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [idTypeExtraHours] uniqueidentifier,
    [IsByPeriod] bit DEFAULT 0,
    [numberHours] int DEFAULT 0,
    [StartTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeSuperior] (
    [idEmployeeSuperior] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idEmployeesSuperior] uniqueidentifier,
    [level] int DEFAULT 0,
    [typeOfLevel] nvarchar(max),
    [TypeOfLevelString] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeesZones] (
    [idEmployeesZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idZones] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeTrainingTarget] (
    [idEmployeeTrainingTarget] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [RequiredMinutes] int DEFAULT 0,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [EmployeeVacations] (
    [idEmployeeVacations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idVacations] uniqueidentifier
)
 GO 
CREATE TABLE [EmployeeWarnings] (
    [idEmployeeWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [createdAt] datetime,
    [dateDownload] datetime,
    [dateReaded] datetime,
    [deletedAt] datetime,
    [download] bit DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [idWarnings] uniqueidentifier,
    [idWarningsDocuments] uniqueidentifier,
    [readed] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeWorkCity] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idCity] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [startDate] datetime,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [EmployeeWorkRegime] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EndDate] datetime,
    [IdEmployee] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [NumberDays] int DEFAULT 0,
    [PeriodType] int DEFAULT 0,
    [StartDate] datetime
)
 GO 
CREATE TABLE [EmpWorkFunctions] (
    [idEmpWorkFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [idEmployees] uniqueidentifier,
    [idWorkFunctions] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Exceptions] (
    [idExceptions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] int IDENTITY(1,1),
    [comments] nvarchar(max),
    [createdAt] datetime,
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [exceptionType] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [idException] uniqueidentifier,
    [idMoviment] uniqueidentifier,
    [ignored] bit DEFAULT 0,
    [month] int DEFAULT 0,
    [priority] int DEFAULT 0,
    [trated] bit DEFAULT 0,
    [updatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [ExceptionType] (
    [idExceptionType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [ExpenseApprovals] (
    [idExpenseApprovals] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approvalDate] datetime,
    [ApprovalLevel] int DEFAULT 0,
    [approvalStatus] bit DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [IdExpenses] uniqueidentifier
)
 GO 
CREATE TABLE [ExpenseAttachment] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [FileBytes] varbinary(max),
    [FileName] nvarchar(max),
    [IdExpenses] uniqueidentifier,
    [IsDeleted] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0
)
 GO 
CREATE TABLE [Expenses] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approvalLevel] int DEFAULT 0,
    [approvedValue] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [expectedPaymentDate] datetime,
    [idEmployees] uniqueidentifier,
    [idExpenseTypes] uniqueidentifier,
    [paid] bit DEFAULT 0,
    [requestDate] datetime,
    [requestedValue] decimal(18, 4) DEFAULT 0,
    [status] int DEFAULT 0
)
 GO 
CREATE TABLE [ExpenseTypes] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [ExportFieldCatalog] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dataType] nvarchar(max),
    [deletedAt] datetime,
    [entityType] nvarchar(max),
    [fieldKey] nvarchar(max)
)
 GO 
CREATE TABLE [ExportModel] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [entityType] nvarchar(max),
    [FileNamePattern] nvarchar(max),
    [idExportModelGroup] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [outputFormat] nvarchar(max)
)
 GO 
CREATE TABLE [ExportModelField] (
    [deletedAt] datetime,
    [fieldOrder] int DEFAULT 0,
    [idExportFieldCatalog] uniqueidentifier,
    [idExportModel] uniqueidentifier
,
    [isActive] bit DEFAULT 0
)
 GO 
CREATE TABLE [ExportModelGroup] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Category] nvarchar(max),
    [Description] nvarchar(max),
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [ExtraHours] (
    [idExtraHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [dateOfProccess] datetime,
    [deletedAt] datetime,
    [EffectiveQuantity] decimal(18, 4) DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [idTypeExtraHours] uniqueidentifier,
    [IdTypeExtraHoursByCountry] uniqueidentifier,
    [isManual] bit DEFAULT 0,
    [Quantity] decimal(18, 4) DEFAULT 0,
    [QuantityDouble] float DEFAULT 0
)
 GO 
CREATE TABLE [Face] (
    [idFace] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DATA] nvarchar(max),
    [deletedAt] datetime,
    [tFID] nvarchar(max),
    [tSize] nvarchar(max),
    [tTMP] nvarchar(max),
    [tValid] nvarchar(max)
)
 GO 
CREATE TABLE [FaceVisibleLight] (
    [idFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime
)
 GO 
CREATE TABLE [FingerPrint] (
    [idFingerPrint] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [deletedAt] datetime,
    [index] int DEFAULT 0,
    [password] nvarchar(max),
    [template] nvarchar(max),
    [templateBytes] varbinary(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Functions] (
    [idFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idUsersFunctions] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [FunctionsRoles] (
    [idFunctionsRoles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFunctions] uniqueidentifier,
    [idRoles] uniqueidentifier,
    [system] bit DEFAULT 0
)
 GO 
CREATE TABLE [Gates] (
    [idGates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [entryMinutes] int DEFAULT 0,
    [exitMinutes] int DEFAULT 0,
    [idDeviceOpen] uniqueidentifier,
    [idTimeZones] uniqueidentifier,
    [name] nvarchar(max),
    [openTime] datetime,
    [relayOpen] bit DEFAULT 0
)
 GO 
CREATE TABLE [GatesReaders] (
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idGates] uniqueidentifier
)
 GO 
CREATE TABLE [Groups] (
    [idGroups] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [DaillyEntries] int DEFAULT 0,
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [enable] bit DEFAULT 0,
    [IdResp] uniqueidentifier,
    [name] nvarchar(max),
    [WeekEntries] int DEFAULT 0
)
 GO 
CREATE TABLE [GroupsAccessSchedules] (
    [date] datetime,
    [deletedAt] datetime,
    [idTimeZones] uniqueidentifier
)
 GO 
CREATE TABLE [GroupsEmployees] (
    [idGroupsEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idGroups] uniqueidentifier
)
 GO 
CREATE TABLE [GroupsVisitors] (
    [idGroupsVisitors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idGroups] uniqueidentifier,
    [idVisitors] uniqueidentifier
)
 GO 
CREATE TABLE [Holidays] (
    [idHolidays] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [Date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [fixed] bit DEFAULT 0,
    [halfDay] bit DEFAULT 0,
    [holidayCity] uniqueidentifier,
    [month] int DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [HoursPackage] (
    [idHoursPackage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] real DEFAULT 0,
    [BalanceHoursFormat] nvarchar(max),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [month] int DEFAULT 0,
    [updatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [HoursPackageManualAdjustments] (
    [idHoursPackageManualAdjustments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] int DEFAULT 0,
    [BalanceHoursFormat] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [month] int DEFAULT 0,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [HoursPackageRealTime] (
    [idHoursPackageRealTime] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idType] uniqueidentifier,
    [nMinutes] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [HoursPackageRealTimeResume] (
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idHoursPackageRealResume] uniqueidentifier,
    [idType] uniqueidentifier,
    [month] int DEFAULT 0,
    [Total] decimal(18, 4) DEFAULT 0,
    [updatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [HoursPackageReasonsConfigurations] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idReasons] uniqueidentifier,
    [name] nvarchar(max),
    [numberMinutes] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [HoursPackageResume] (
    [idHoursPackageResume] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idTypeHourPackageReal] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [justificationByEmployee] bit DEFAULT 0,
    [locked] bit DEFAULT 0,
    [manual] bit DEFAULT 0,
    [month] int DEFAULT 0,
    [notesByEmployee] nvarchar(max),
    [Total] real DEFAULT 0,
    [totalManual] real DEFAULT 0,
    [updatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [JustificationLog] (
    [idJustLog] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [changeDate] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idUser] uniqueidentifier,
    [justification] nvarchar(max),
    [type] int DEFAULT 0
)
 GO 
CREATE TABLE [LeaveType] (
    [idLeaveType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Category] nvarchar(max),
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [LprInfoReceived] (
    [idLprInfoReceived] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idMoviments] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max),
    [plate] nvarchar(max)
)
 GO 
CREATE TABLE [Machines] (
    [idMachines] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] int DEFAULT 0,
    [canWorkWithoutEmployee] bit DEFAULT 0,
    [card] nvarchar(max),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [done] bit DEFAULT 0,
    [iconBytes] varbinary(max),
    [iconName] nvarchar(max),
    [idEmployeesThatStarted] uniqueidentifier,
    [idSectors] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [name] nvarchar(max),
    [nameDevice] nvarchar(max),
    [price] nvarchar(max),
    [serialNumber] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [MailBox] (
    [idMailBox] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idEmployeesSuperior] uniqueidentifier,
    [message] nvarchar(max),
    [occurrenceDate] datetime,
    [readed] int DEFAULT 0,
    [typeMailBox] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ManualSMS] (
    [idManualSMS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateConfirmation] datetime,
    [dateSend] datetime,
    [deletedAt] datetime,
    [id] int,
    [idEmployeesWhoReceived] uniqueidentifier,
    [idEmployeesWhoSent] uniqueidentifier,
    [message] nvarchar(max),
    [number] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ManualSMSResponses] (
    [idManualSMSResponses] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateReceived] datetime,
    [deletedAt] datetime,
    [idManualSMS] uniqueidentifier,
    [message] nvarchar(max),
    [number] nvarchar(max)
)
 GO 
CREATE TABLE [MaterialRequest] (
    [idMaterialRequest] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idEmployees] uniqueidentifier,
    [idMaterialRequestOptions] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [quantity] nvarchar(max),
    [size] nvarchar(max),
    [status] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [MaterialRequestFiles] (
    [idMaterialRequestFiles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [fileBytes] varbinary(max),
    [fileName] nvarchar(max),
    [idMaterialRequest] uniqueidentifier
)
 GO 
CREATE TABLE [MaterialRequestMessages] (
    [idMaterialRequestMessages] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idMaterialRequest] uniqueidentifier,
    [message] nvarchar(max)
)
 GO 
CREATE TABLE [MaterialRequestOptions] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [enable] bit DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [MonthSchedules] (
    [idMonthSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [day] int DEFAULT 0,
    [Day1] uniqueidentifier,
    [Day10] uniqueidentifier,
    [Day11] uniqueidentifier,
    [Day12] uniqueidentifier,
    [Day13] uniqueidentifier,
    [Day14] uniqueidentifier,
    [Day15] uniqueidentifier,
    [Day16] uniqueidentifier,
    [Day17] uniqueidentifier,
    [Day18] uniqueidentifier,
    [Day19] uniqueidentifier,
    [Day2] uniqueidentifier,
    [Day20] uniqueidentifier,
    [Day21] uniqueidentifier,
    [Day22] uniqueidentifier,
    [Day23] uniqueidentifier,
    [Day24] uniqueidentifier,
    [Day25] uniqueidentifier,
    [Day26] uniqueidentifier,
    [Day27] uniqueidentifier,
    [Day28] uniqueidentifier,
    [Day29] uniqueidentifier,
    [Day3] uniqueidentifier,
    [Day30] uniqueidentifier,
    [Day31] uniqueidentifier,
    [Day4] uniqueidentifier,
    [Day5] uniqueidentifier,
    [Day6] uniqueidentifier,
    [Day7] uniqueidentifier,
    [Day8] uniqueidentifier,
    [Day9] uniqueidentifier,
    [deletedAt] datetime,
    [Month] int DEFAULT 0,
    [updatedAt] datetime,
    [Year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovementJustification] (
    [idMovementJustification] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [justification] nvarchar(max),
    [type] int DEFAULT 0
)
 GO 
CREATE TABLE [Moviments] (
    [idMoviments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [approvedBySuperior] bit DEFAULT 0,
    [aprovmentLevel] int DEFAULT 0,
    [AutomaticInOut] int DEFAULT 0,
    [AutomaticMoviment] bit DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [DateAdd] datetime,
    [DatePointPt] datetime,
    [DateWithoutSeconds] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [descriptionA] nvarchar(max),
    [descriptionB] nvarchar(max),
    [descriptionC] nvarchar(max),
    [descriptionD] nvarchar(max),
    [descriptionE] nvarchar(max),
    [device] uniqueidentifier,
    [doorID] int DEFAULT 0,
    [driveMovement] bit DEFAULT 0,
    [eventType] int DEFAULT 0,
    [exported] bit DEFAULT 0,
    [idDoor] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [idMovimentsDirection] uniqueidentifier,
    [IdReason] uniqueidentifier,
    [IdTaskManagement] uniqueidentifier,
    [idUser] uniqueidentifier,
    [idUserJust] uniqueidentifier,
    [idZones] uniqueidentifier,
    [ignored] bit DEFAULT 0,
    [IgnoreMove] bit DEFAULT 0,
    [ignoreToBreakTime] bit DEFAULT 0,
    [infoString] nvarchar(max),
    [insertType] int DEFAULT 0,
    [isAccessMoviment] bit DEFAULT 0,
    [isTelework] bit DEFAULT 0,
    [isTimeMoviment] bit DEFAULT 0,
    [justification] nvarchar(max),
    [JustificationObs] nvarchar(max),
    [latitude] float DEFAULT 0,
    [longitude] float DEFAULT 0,
    [manualyClassified] bit DEFAULT 0,
    [month] int DEFAULT 0,
    [movementSource] int DEFAULT 0,
    [movimentType] uniqueidentifier,
    [photo] nvarchar(max),
    [sentToEticadata] bit DEFAULT 0,
    [streetName] nvarchar(max),
    [updatedAt] datetime,
    [workcode] nvarchar(max),
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovimentsDirection] (
    [idMovimentsDirection] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Name] nvarchar(max),
    [nameMovimentsDirection] nvarchar(max)
)
 GO 
CREATE TABLE [MovimentsFromDevice] (
    [idMovimentsFromDevice] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [doorID] nvarchar(max),
    [dwDate] datetime,
    [dwEnrollNumber] nvarchar(max),
    [dwInOUTMode] nvarchar(max),
    [dwVerifyMode] nvarchar(max),
    [dwWorkCode] nvarchar(max),
    [eventType] nvarchar(max),
    [idDevices] nvarchar(max),
    [imported] nvarchar(max),
    [tnaEvent] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [MovimentsFromMobile] (
    [activeDirName] nvarchar(max),
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [device] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [month] int DEFAULT 0,
    [movimentType] uniqueidentifier,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovimentsLogs] (
    [idMovimentsLogs] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [accessMethod] int DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [HOUR] nvarchar(max),
    [idDevice] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [idMovimentsDirection] uniqueidentifier,
    [minute] nvarchar(max),
    [month] int DEFAULT 0,
    [second] nvarchar(max),
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovimentsReasons] (
    [idMovimentsReasons] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [MovimentsType] (
    [idMovimentsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [MovimentSuggested] (
    [idMovimentSuggested] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idException] uniqueidentifier,
    [month] int DEFAULT 0,
    [movimentType] uniqueidentifier,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovimentsVisitors] (
    [idMovimentsVisitors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [cardNumber] nvarchar(max),
    [CreatedAt] datetime,
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [device] uniqueidentifier,
    [doorID] int DEFAULT 0,
    [idDoor] uniqueidentifier,
    [idMovimentsDirection] uniqueidentifier,
    [idMovimentsVisitos] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [ignored] bit DEFAULT 0,
    [infoString] nvarchar(max),
    [month] int DEFAULT 0,
    [movimentType] uniqueidentifier,
    [photo] nvarchar(max),
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovimentVisitorLog] (
    [idMovimentVisitorLog] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Date] datetime,
    [Day] int DEFAULT 0,
    [IdMovimentsLogs] uniqueidentifier,
    [IdVisitors] uniqueidentifier,
    [Month] int DEFAULT 0,
    [Year] int DEFAULT 0
)
 GO 
CREATE TABLE [MovmentsChangeLogs] (
    [changeType] int DEFAULT 0,
    [createdAt] datetime,
    [dateChange] datetime,
    [dateMov] datetime,
    [idEmployeeMov] uniqueidentifier,
    [idUserChange] uniqueidentifier,
    [movType] int DEFAULT 0
)
 GO 
CREATE TABLE [Nationality] (
    [idNationality] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [News] (
    [idNews] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idNewsType] uniqueidentifier,
    [name] nvarchar(max),
    [NewTypeName] nvarchar(max),
    [start] datetime,
    [stop] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [NewsType] (
    [idNewsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [OnboardingCase] (
    [idOnboardingCase] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AdmissionDate] datetime,
    [BirthDate] datetime,
    [CaseType] int DEFAULT 0,
    [CompletedAt] datetime,
    [CreatedAt] datetime,
    [DeadlineDate] datetime,
    [DeletedAt] datetime,
    [EmployeeNumber] int DEFAULT 0,
    [Gender] int DEFAULT 0,
    [IdCareerFunction] uniqueidentifier,
    [IdDepartment] uniqueidentifier,
    [IdEmployee] uniqueidentifier,
    [IdLeaveType] uniqueidentifier,
    [IdProfile] uniqueidentifier,
    [IdRecruitmentCandidate] uniqueidentifier,
    [MaritalStatus] int DEFAULT 0,
    [PersonEmail] nvarchar(max),
    [PersonName] nvarchar(max),
    [Status] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [OnboardingCaseDocument] (
    [idOnboardingCaseDocument] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [ExtractedFieldsJson] nvarchar(max),
    [IdOnboardingCase] uniqueidentifier
)
 GO 
CREATE TABLE [OnboardingCaseTask] (
    [idOnboardingCaseTask] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Description] nvarchar(max),
    [IdDepartment] uniqueidentifier,
    [IdOnboardingCase] uniqueidentifier,
    [IdOnboardingTaskTemplate] uniqueidentifier,
    [IsCompleted] bit DEFAULT 0,
    [IsStarted] bit DEFAULT 0,
    [SortOrder] int DEFAULT 0,
    [Title] nvarchar(max)
)
 GO 
CREATE TABLE [OnboardingTaskTemplate] (
    [idOnboardingTaskTemplate] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CaseType] int DEFAULT 0,
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [Description] nvarchar(max),
    [IdDepartment] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max),
    [SortOrder] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [OnboardingTaskTemplateCareerFunction] (
    [idOnboardingTaskTemplateCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdCareerFunction] uniqueidentifier,
    [IdOnboardingTaskTemplate] uniqueidentifier,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [OnboardingWelcomeAccess] (
    [idOnboardingWelcomeAccess] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdOnboardingCase] uniqueidentifier,
    [TokenHash] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [OnboardingWelcomePage] (
    [idOnboardingWelcomePage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [OperationalRequirements] (
    [idOperationalRequirements] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AddedHour] datetime,
    [AddedUser] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [personnelOperationalRequirementTypeId] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [OperatRequirementsService] (
    [idOperatRequirementsService] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idOperationalRequirements] uniqueidentifier,
    [idService] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Palm] (
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Parameters] (
    [idParameters] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [defaultValue] nvarchar(max),
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime,
    [value] nvarchar(max)
)
 GO 
CREATE TABLE [ParkingLot] (
    [idParkingLot] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [ActualOcupation] int DEFAULT 0,
    [Description] nvarchar(max),
    [IdParkingLots] uniqueidentifier,
    [MaxCapacity] int DEFAULT 0,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [ParkingLotSensors] (
    [idParkingLotSensors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevice] uniqueidentifier,
    [idDoor] uniqueidentifier,
    [idMovimentsDirection] uniqueidentifier,
    [idParkingLots] uniqueidentifier,
    [idSensor1] uniqueidentifier,
    [idSensor2] uniqueidentifier,
    [isOcupationCounter] nvarchar(max),
    [sensorsInterval] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkingLotsPanels] (
    [idParkingLotsPanels] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idPanels] uniqueidentifier,
    [idParkingLots] uniqueidentifier,
    [idParkingLotsStates] uniqueidentifier,
    [idRelay] uniqueidentifier,
    [infoDisplay] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkingTariff] (
    [idParkingTariff] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [ExitToleranceMinutes] int DEFAULT 0
)
 GO 
CREATE TABLE [ParkingTariffSteps] (
    [IdParkingTariffSteps] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Amount] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [FromMinutes] nvarchar(max),
    [IdParkingTariffs] uniqueidentifier,
    [IdParkingTariffTables] uniqueidentifier,
    [IntervalMinutes] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkingTariffTables] (
    [IdParkingTariffTables] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [HolidayOnly] nvarchar(max),
    [IdParkingTariffs] uniqueidentifier,
    [name] nvarchar(max),
    [TimeFromMinutes] nvarchar(max),
    [TimeToMinutes] nvarchar(max),
    [updatedAt] datetime,
    [ValidFromDay] nvarchar(max),
    [ValidFromMonth] nvarchar(max),
    [ValidToDay] nvarchar(max),
    [ValidToMonth] nvarchar(max),
    [Weekdays] nvarchar(max)
)
 GO 
CREATE TABLE [ParkKioskIntercoms] (
    [active] bit DEFAULT 0,
    [deletedAt] datetime,
    [IdParkKiosks] uniqueidentifier,
    [LionKingDeviceId] nvarchar(max)
)
 GO 
CREATE TABLE [ParkKiosks] (
    [IdParkKiosks] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idGates] uniqueidentifier,
    [IdParkingTariffs] uniqueidentifier,
    [IsEntry] bit DEFAULT 0,
    [name] nvarchar(max),
    [TicketTemplate] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkKioskTemplateImages] (
    [idParkKioskTemplateImages] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Bytes] varbinary(max),
    [ContentHash] nvarchar(max),
    [ContentType] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [fileName] nvarchar(max),
    [IdParkKioskTemplates] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkKioskTemplateKiosks] (
    [deletedAt] datetime,
    [IdParkKiosks] uniqueidentifier,
    [IdParkKioskTemplates] uniqueidentifier
)
 GO 
CREATE TABLE [ParkKioskTemplateLayouts] (
    [IdParkKioskTemplateLayouts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [DocumentXml] nvarchar(max),
    [IdParkKioskTemplates] uniqueidentifier,
    [Screen] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkKioskTemplates] (
    [IdParkKioskTemplates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [DocumentJson] nvarchar(max),
    [name] nvarchar(max),
    [Revision] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ParkTickets] (
    [idParkTickets] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlreadyEnter] int DEFAULT 0,
    [alreadyExit] int DEFAULT 0,
    [AmountPaid] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [IdParkingTariffs] uniqueidentifier,
    [IssuedAt] datetime,
    [NPedido] int DEFAULT 0,
    [PaidAt] datetime,
    [PaidDocumentId] nvarchar(max),
    [PosArticleCode] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PatrolEvents] (
    [idPatrolEvents] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [card] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PatrolLogs] (
    [idPatrolLogs] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idPatrolEvents] uniqueidentifier,
    [idPatrolPoints] uniqueidentifier,
    [idPatrolRoute] uniqueidentifier
)
 GO 
CREATE TABLE [PatrolPoints] (
    [idPatrolPoints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [card] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PatrolRoute] (
    [idPatrolRoute] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PatrolRouteEvents] (
    [idPatrolRouteEvents] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idPatrolEvents] uniqueidentifier,
    [idPatrolRoute] uniqueidentifier
)
 GO 
CREATE TABLE [PatrolRoutePoints] (
    [idPatrolRoutePoints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idPatrolPoints] uniqueidentifier,
    [idPatrolRoute] uniqueidentifier
)
 GO 
CREATE TABLE [PerformanceSurvey] (
    [idPerformanceSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [DueDate] datetime,
    [dueDay] int DEFAULT 0,
    [dueDayOfMonth] int DEFAULT 0,
    [dueDayOfWeek] int DEFAULT 0,
    [dueMonth] int DEFAULT 0,
    [endDate] datetime,
    [evaluationCycleType] int DEFAULT 0,
    [isActive] bit DEFAULT 0,
    [name] nvarchar(max),
    [recurrenceType] int DEFAULT 0,
    [startDate] datetime,
    [status] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyAnswer] (
    [idPerformanceSurveyAnswer] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyQuestionSurvey] uniqueidentifier,
    [IdPerformanceSurveySubmission] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyAnswerEvidence] (
    [idPerformanceSurveyAnswerEvidence] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyAnswer] uniqueidentifier,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyAnswerOption] (
    [idPerformanceSurveyAnswerOption] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyAnswer] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyAssignment] (
    [idPerformanceSurveyAssignment] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [assignmentKind] int DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployeesEvaluator] uniqueidentifier,
    [idEmployeesSubject] uniqueidentifier,
    [idPerformanceSurvey] uniqueidentifier,
    [idPerformanceSurveySubmission] uniqueidentifier,
    [periodEnd] datetime,
    [periodStart] datetime,
    [status] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyEmployee] (
    [idPerformanceSurveyEmployee] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployees] uniqueidentifier,
    [IdPerformanceSurvey] uniqueidentifier
)
 GO 
CREATE TABLE [PerformanceSurveyEvaluationGroup] (
    [idPerformanceSurveyEvaluationGroup] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] (
    [idPerformanceSurveyEvaluationGroupEmployeeScore] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CalculatedAt] datetime,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [IdEmployeesSubject] uniqueidentifier,
    [idPerformanceSurveyEvaluationGroup] uniqueidentifier,
    [UpdatedAt] datetime,
    [weightedAverage] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [PerformanceSurveyEvaluationGroupSurvey] (
    [idPerformanceSurveyEvaluationGroupSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idPerformanceSurvey] uniqueidentifier,
    [idPerformanceSurveyEvaluationGroup] uniqueidentifier,
    [Percentage] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyEvaluationType] (
    [idPerformanceSurveyEvaluationType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [PerformanceSurveyEvaluationTypeSurvey] (
    [idPerformanceSurveyEvaluationTypeSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurvey] uniqueidentifier,
    [IdPerformanceSurveyEvaluationType] uniqueidentifier,
    [Percentage] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyPage] (
    [idPerformanceSurveyPage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DisplayOrder] int DEFAULT 0,
    [IdPerformanceSurvey] uniqueidentifier,
    [Name] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyQuestion] (
    [idPerformanceSurveyQuestion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [Description] nvarchar(max),
    [IdPerformanceSurveyEvaluationType] uniqueidentifier,
    [IdPerformanceSurveyRatingScale] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [QuestionText] nvarchar(max),
    [QuestionType] tinyint DEFAULT 0,
    [ShowDescription] bit DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyQuestionOption] (
    [idPerformanceSurveyQuestionOption] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [Description] nvarchar(max),
    [DisplayOrder] nvarchar(max),
    [IdPerformanceSurveyQuestion] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [NumericValue] nvarchar(max),
    [OptionValue] nvarchar(max),
    [Text] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyQuestionSurvey] (
    [idPerformanceSurveyQuestionSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DisplayOrder] int DEFAULT 0,
    [idPerformanceSurvey] uniqueidentifier,
    [IdPerformanceSurveyPage] uniqueidentifier,
    [idPerformanceSurveyQuestion] uniqueidentifier,
    [IdPerformanceSurveyRatingScale] uniqueidentifier,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyQuestionTranslation] (
    [idPerformanceSurveyQuestionTranslation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Culture] nvarchar(max),
    [IdPerformanceSurveyQuestion] uniqueidentifier,
    [QuestionText] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveyRatingScale] (
    [idPerformanceSurveyRatingScale] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [MaxValue] decimal(18, 4) DEFAULT 0,
    [MinValue] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [PerformanceSurveyRatingScaleOption] (
    [idPerformanceSurveyRatingScaleOption] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [DisplayOrder] nvarchar(max),
    [IdPerformanceSurveyRatingScale] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [PerformanceSurveySubmission] (
    [idPerformanceSurveySubmission] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [IdEmployeesEvaluator] uniqueidentifier,
    [idEmployeesSubject] uniqueidentifier,
    [idPerformanceSurvey] uniqueidentifier,
    [Status] smallint DEFAULT 0,
    [submittedAt] datetime,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveySubmissionEvaluationTypeScore] (
    [idPerformanceSurveySubmissionEvaluationTypeScore] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AverageScore] decimal(18, 4) DEFAULT 0,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idPerformanceSurveyEvaluationType] uniqueidentifier,
    [idPerformanceSurveySubmission] uniqueidentifier,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [PerformanceSurveySubmissionScore] (
    [idPerformanceSurveySubmissionScore] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CalculatedAt] datetime,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [FinalCategory] nvarchar(max),
    [idPerformanceSurveySubmission] uniqueidentifier,
    [UpdatedAt] datetime,
    [weightedAverage] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [PerformanceSurveySurveyHtml] (
    [idPerformanceSurveySurveyHtml] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DisplayOrder] int DEFAULT 0,
    [HtmlContent] nvarchar(max),
    [IdPerformanceSurvey] uniqueidentifier,
    [IdPerformanceSurveyPage] uniqueidentifier,
    [Section] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [Plates] (
    [idPlates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployees] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [plate] nvarchar(max)
)
 GO 
CREATE TABLE [ProfessionalCategory] (
    [idProfessionalCategory] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [Profile] (
    [idProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [availableToAllDepartments] bit DEFAULT 0,
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [enabled] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime,
    [workType] nvarchar(max)
)
 GO 
CREATE TABLE [ProfileDepartments] (
    [availableToAllDepartments] bit DEFAULT 0,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idProfile] uniqueidentifier
)
 GO 
CREATE TABLE [ProfileMonthSchedules] (
    [idProfileMonthSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idMonthSchedules] uniqueidentifier,
    [idProfile] uniqueidentifier,
    [month] int DEFAULT 0,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [Reasons] (
    [idReasons] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [abbreviation] nvarchar(max),
    [AbsenceTimeIsAddedToTheEffectiveHoursColumn] bit DEFAULT 0,
    [AddAbsencesOnHolidaysIfHaveSchedule] bit DEFAULT 0,
    [AddToEffectiveHours] int DEFAULT 0,
    [AdjustFixedPeriod] int DEFAULT 0,
    [AlertsWhenMovements] int DEFAULT 0,
    [AllowEditHours] bit DEFAULT 0,
    [AllSuperiorLevels] bit DEFAULT 0,
    [BackColor] nvarchar(max),
    [BackColorAsColor] nvarchar(max),
    [BackColorWhenMovements] nvarchar(max),
    [BackColorWhenMovementsAsColor] nvarchar(max),
    [BackColorYellowExportGerhup] int DEFAULT 0,
    [CalendarDays] int DEFAULT 0,
    [code] nvarchar(max),
    [CountAbsenteeism] int DEFAULT 0,
    [CountAsDayOff] bit DEFAULT 0,
    [CountAsPresence] int DEFAULT 0,
    [CountBalanceReport] bit DEFAULT 0,
    [CountToEffectiveHours] bit DEFAULT 0,
    [CustomApprovalLevels] nvarchar(max),
    [Data] nvarchar(max),
    [deletedAt] datetime,
    [DeleteVacationDay] bit DEFAULT 0,
    [description] nvarchar(max),
    [DifferentColorsWhenMovements] int DEFAULT 0,
    [DiscountBalanceReport] bit DEFAULT 0,
    [DiscountFromCompensatoryBreak] bit DEFAULT 0,
    [DiscountFromExpectedHours] int DEFAULT 0,
    [DiscountFromPackageHours] int DEFAULT 0,
    [DiscountFromSalary] bit DEFAULT 0,
    [DiscountFromVacations] int DEFAULT 0,
    [DiscountFromVacationsNextYear] int DEFAULT 0,
    [DiscountMealAllowance] nvarchar(max),
    [ExportedInDays] bit DEFAULT 0,
    [GroupOnExport] bit DEFAULT 0,
    [IsExported] bit DEFAULT 0,
    [IsUnjustifiedAbsence] bit DEFAULT 0,
    [JustifiedAbsences] bit DEFAULT 0,
    [MandatoryAddJustificationDocument] bit DEFAULT 0,
    [MaxDuration] int DEFAULT 0,
    [MaxDurationMinutes] int DEFAULT 0,
    [MinDuration] int DEFAULT 0,
    [MinDurationMinutes] int DEFAULT 0,
    [name] nvarchar(max),
    [NeedContingent] int DEFAULT 0,
    [NumberOfApprovalsRequired] int DEFAULT 0,
    [SeparateFixedPeriod] int DEFAULT 0,
    [ShowInVacations] int DEFAULT 0,
    [StandardReason] bit DEFAULT 0,
    [TextColor] nvarchar(max),
    [TextColorAsColor] nvarchar(max),
    [TextColorWhenMovements] nvarchar(max),
    [TextColorWhenMovementsAsColor] nvarchar(max),
    [updatedAt] datetime,
    [WorkDays] int DEFAULT 0
)
 GO 
CREATE TABLE [ReasonsContingent] (
    [idReasonsContingent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idContingent] uniqueidentifier,
    [idReasons] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentCandidate] (
    [idRecruitmentCandidate] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CandidateName] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [Email] nvarchar(max),
    [IdRecruitmentPipelineStage] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier,
    [IsDisqualified] bit DEFAULT 0,
    [Notes] nvarchar(max),
    [Phone] nvarchar(max),
    [Source] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentCandidateDocument] (
    [idRecruitmentCandidateDocument] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdRecruitmentCandidate] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentCandidateRanking] (
    [idRecruitmentCandidateRanking] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdRecruitmentCandidate] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier,
    [OverallScore] decimal(18, 4) DEFAULT 0,
    [Rank] nvarchar(max),
    [RankedAt] datetime,
    [Recommendation] nvarchar(max)
)
 GO 
CREATE TABLE [RecruitmentInterviewScore] (
    [idRecruitmentInterviewScore] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdRecruitmentCandidate] uniqueidentifier,
    [IdRecruitmentInterviewSession] uniqueidentifier,
    [IdRecruitmentScorecardCriterion] uniqueidentifier,
    [Notes] nvarchar(max),
    [Score] decimal(18, 4) DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentInterviewSession] (
    [idRecruitmentInterviewSession] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CompletedAt] datetime,
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdInterviewerEmployee] uniqueidentifier,
    [IdRecruitmentCandidate] uniqueidentifier,
    [IdRecruitmentScorecardTemplate] uniqueidentifier,
    [ScheduledAt] datetime,
    [SessionNotes] nvarchar(max),
    [Status] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentKillerQuestion] (
    [idRecruitmentKillerQuestion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [ExpectedAnswer] nvarchar(max),
    [IdRecruitmentVacancy] uniqueidentifier,
    [QuestionText] nvarchar(max),
    [SortOrder] int DEFAULT 0
)
 GO 
CREATE TABLE [RecruitmentKillerQuestionAnswer] (
    [idRecruitmentKillerQuestionAnswer] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AnswerText] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdRecruitmentCandidate] uniqueidentifier,
    [IdRecruitmentKillerQuestion] uniqueidentifier,
    [IsMatch] bit DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentPipelineStage] (
    [idRecruitmentPipelineStage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ChartColor] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [IsDefault] bit DEFAULT 0,
    [Name] nvarchar(max),
    [ShowInFunnelChart] bit DEFAULT 0,
    [SortOrder] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentPlatformCredential] (
    [idRecruitmentPlatformCredential] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ClientId] nvarchar(max),
    [CreatedAt] datetime,
    [PlatformCode] nvarchar(max),
    [SecretProtected] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentPlatformLookupMapping] (
    [idRecruitmentPlatformLookupMapping] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ClientId] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdRecruitmentPlatformLookupValue] uniqueidentifier,
    [InternalSourceId] uniqueidentifier,
    [InternalSourceKey] nvarchar(max),
    [InternalSourceType] int DEFAULT 0,
    [LookupKind] int DEFAULT 0,
    [PlatformCode] nvarchar(max),
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentPlatformLookupValue] (
    [idRecruitmentPlatformLookupValue] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [ExternalCode] nvarchar(max),
    [ExternalLabel] nvarchar(max),
    [IsActive] bit DEFAULT 0,
    [LookupKind] int DEFAULT 0,
    [PlatformCode] nvarchar(max),
    [SortOrder] int DEFAULT 0,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentScorecardCriterion] (
    [idRecruitmentScorecardCriterion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdRecruitmentScorecardTemplate] uniqueidentifier,
    [SortOrder] int DEFAULT 0,
    [Weight] int DEFAULT 0
)
 GO 
CREATE TABLE [RecruitmentScorecardTemplate] (
    [idRecruitmentScorecardTemplate] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [MaxScore] decimal(18, 4) DEFAULT 0,
    [MinScore] decimal(18, 4) DEFAULT 0,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [RecruitmentVacancy] (
    [idRecruitmentVacancy] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CompanyContext] nvarchar(max),
    [CompanyDescription] nvarchar(max),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdCareerFunction] uniqueidentifier,
    [IdCity] uniqueidentifier,
    [IdContract] uniqueidentifier,
    [IdDepartment] uniqueidentifier,
    [JobTitle] nvarchar(max),
    [Language] nvarchar(max),
    [SalaryRange] nvarchar(max),
    [Status] int DEFAULT 0,
    [Tone] nvarchar(max),
    [UpdatedAt] datetime,
    [WorkModel] int DEFAULT 0
)
 GO 
CREATE TABLE [RecruitmentVacancyAd] (
    [idRecruitmentVacancyAd] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [GeneratedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [UpdatedAt] datetime
)
 GO 
CREATE TABLE [RecruitmentVacancyBenefit] (
    [idRecruitmentVacancyBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdBenefit] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentVacancyEducation] (
    [idRecruitmentVacancyEducation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdAcademicDegree] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentVacancyPublication] (
    [idRecruitmentVacancyPublication] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdRecruitmentVacancy] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentVacancyResponsibility] (
    [idRecruitmentVacancyResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [IdResponsibility] uniqueidentifier
)
 GO 
CREATE TABLE [RecruitmentVacancySkill] (
    [idRecruitmentVacancySkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [IdSkill] uniqueidentifier,
    [IsRequired] bit DEFAULT 0
)
 GO 
CREATE TABLE [Reserves] (
    [idReserves] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [endTime] datetime,
    [idRooms] uniqueidentifier,
    [idRoomsPlaces] uniqueidentifier,
    [idSpaces] uniqueidentifier,
    [idSpacesPlaces] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [startDate] datetime,
    [startTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Responsibility] (
    [idResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [RfidCards] (
    [idRfidCards] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [Balance] nvarchar(max),
    [ConversionMode] int DEFAULT 0,
    [CustomID] int DEFAULT 0,
    [deletedAt] datetime,
    [DesfireInput] nvarchar(max),
    [FacilityCode] nvarchar(max),
    [IdCardProfile] uniqueidentifier,
    [IdDevicesType] uniqueidentifier,
    [number] nvarchar(max),
    [NumberIntegration] nvarchar(max),
    [originalNumber] nvarchar(max)
)
 GO 
CREATE TABLE [RH_EmployeeMonthSalary] (
    [idEmployeeMonthSalary] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [basesalary] decimal(18, 4) DEFAULT 0,
    [christmasallowance] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [endDate] datetime,
    [extraHours] datetime,
    [extrahoursreal] decimal(18, 4) DEFAULT 0,
    [faults] int DEFAULT 0,
    [faultsreal] int DEFAULT 0,
    [idEmployee] uniqueidentifier,
    [loan] decimal(18, 4) DEFAULT 0,
    [lock] bit DEFAULT 0,
    [nib] nvarchar(max),
    [paymentmethod] nvarchar(max),
    [startDate] datetime,
    [totaldiscount] decimal(18, 4) DEFAULT 0,
    [totalgross] decimal(18, 4) DEFAULT 0,
    [totalNet] decimal(18, 4) DEFAULT 0,
    [transporteAllowance] decimal(18, 4) DEFAULT 0,
    [updatedAt] datetime,
    [Vacations] int DEFAULT 0,
    [vacationsallowance] decimal(18, 4) DEFAULT 0,
    [vacationsreal] int DEFAULT 0,
    [workingdays] int DEFAULT 0,
    [workingdaysreal] int DEFAULT 0
)
 GO 
CREATE TABLE [RH_EmployeePayroll] (
    [dependents] int DEFAULT 0,
    [grossSalary] decimal(18, 4) DEFAULT 0,
    [holders] nvarchar(max),
    [idEmployee] uniqueidentifier,
    [manageSS] nvarchar(max),
    [payIRT] decimal(18, 4) DEFAULT 0,
    [rateFoodAllowance] decimal(18, 4) DEFAULT 0,
    [rateirs] decimal(18, 4) DEFAULT 0,
    [syndicateRate] decimal(18, 4) DEFAULT 0,
    [valueHour] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [RH_EmployeeSalary] (
    [idEmployeeSalary] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [description] nvarchar(max),
    [endDate] datetime,
    [Formula] nvarchar(max),
    [idEmployee] uniqueidentifier,
    [idPerfilEmployee] uniqueidentifier,
    [Ord] int DEFAULT 0,
    [startDate] datetime,
    [type] int DEFAULT 0
)
 GO 
CREATE TABLE [RH_EmployeeTemplate] (
    [idEmployeeTemplate] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [allowanceValue] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [discountValue] decimal(18, 4) DEFAULT 0,
    [endDate] datetime,
    [idEmployee] uniqueidentifier,
    [idTemplatePayroll] uniqueidentifier,
    [incidence] nvarchar(max),
    [lock] bit DEFAULT 0,
    [percentage] int DEFAULT 0,
    [qtd] int DEFAULT 0,
    [startDate] datetime,
    [unitValue] decimal(18, 4) DEFAULT 0,
    [updatedAt] datetime,
    [visible] bit DEFAULT 0
)
 GO 
CREATE TABLE [RH_ManageIRS] (
    [idManageIRS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [_fixed] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [disabledPerson] bit DEFAULT 0,
    [fixed] bit DEFAULT 0,
    [holders] nvarchar(max),
    [incomeValue] decimal(18, 4) DEFAULT 0,
    [maritalStatus] int DEFAULT 0,
    [Ord] int DEFAULT 0,
    [taxAbove] decimal(18, 4) DEFAULT 0,
    [taxDependent0] decimal(18, 4) DEFAULT 0,
    [taxDependent1] decimal(18, 4) DEFAULT 0,
    [taxDependent2] decimal(18, 4) DEFAULT 0,
    [taxDependent3] decimal(18, 4) DEFAULT 0,
    [taxDependent4] decimal(18, 4) DEFAULT 0,
    [taxDependent5] decimal(18, 4) DEFAULT 0,
    [updatedAt] datetime,
    [zone] nvarchar(max)
)
 GO 
CREATE TABLE [RH_ManageSS] (
    [idManageSS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [companyTax] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [employeeTax] decimal(18, 4) DEFAULT 0,
    [enable] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [RH_TaxGuide] (
    [idTaxGuide] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime
)
 GO 
CREATE TABLE [RH_TemplatePayroll] (
    [idTemplatePayroll] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [description] nvarchar(max),
    [Formula] nvarchar(max),
    [idPerfilEmployee] uniqueidentifier,
    [optional] nvarchar(max),
    [Ord] int DEFAULT 0,
    [type] int DEFAULT 0
)
 GO 
CREATE TABLE [Roles] (
    [idRoles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AccessControl] bit DEFAULT 0,
    [accessRole] int DEFAULT 0,
    [createdAt] datetime,
    [CreatedBy] nvarchar(max),
    [CreatedOn] nvarchar(max),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [Error] nvarchar(max),
    [IdPerson] uniqueidentifier,
    [IdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite] uniqueidentifier,
    [IsAdmin] bit DEFAULT 0,
    [Manager] bit DEFAULT 0,
    [ModifiedBy] nvarchar(max),
    [ModifiedOn] nvarchar(max),
    [name] nvarchar(max),
    [onlyIsData] int DEFAULT 0,
    [OnlyTimeRoles] bit DEFAULT 0,
    [Receive_Email_AccessWithoutAuthorization] bit DEFAULT 0,
    [Receive_Email_AutomaticFormJustification] bit DEFAULT 0,
    [Receive_Email_BimestralTimeBalance] bit DEFAULT 0,
    [Receive_Email_DailyAlertsElapsedTime] bit DEFAULT 0,
    [Receive_Email_DailyAlertsTimeBalance] bit DEFAULT 0,
    [Receive_Email_DRHSchedulesWithUnknownPlanning] bit DEFAULT 0,
    [Receive_Email_EmployeeScheduleHasAssigned] bit DEFAULT 0,
    [Receive_Email_EmployeeScheduleNeedsApproval] bit DEFAULT 0,
    [Receive_Email_EmployeeScheduleWasApproved] bit DEFAULT 0,
    [Receive_Email_EmployeeScheduleWasCancelled] bit DEFAULT 0,
    [Receive_Email_EmployeeScheduleWasMovedToAnotherDate] bit DEFAULT 0,
    [Receive_Email_EmployeeVacationHasAssigned] bit DEFAULT 0,
    [Receive_Email_EmployeeVacationNeedsApproval] bit DEFAULT 0,
    [Receive_Email_EmployeeVacationWasApproved] bit DEFAULT 0,
    [Receive_Email_EmployeeVacationWasCancelled] bit DEFAULT 0,
    [Receive_Email_EmployeeVacationWasMovedToAnotherDate] bit DEFAULT 0,
    [Receive_Email_IllnessCertEmail] bit DEFAULT 0,
    [Receive_Email_IncompleteJustifications] bit DEFAULT 0,
    [Receive_Email_JustificationsWithDocuments] bit DEFAULT 0,
    [Receive_Email_ScheduleRequest] bit DEFAULT 0,
    [Receive_Email_SitesAlerts_RegisterNAccess] bit DEFAULT 0,
    [Receive_Email_SitesAlerts_RegisterNTA] bit DEFAULT 0,
    [Receive_Email_VacationRequest] bit DEFAULT 0,
    [StringEmailsToSendEmail] nvarchar(max),
    [StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite] nvarchar(max),
    [system] bit DEFAULT 0,
    [timeRole] int DEFAULT 0,
    [updatedAt] datetime,
    [UsedInEmailNotifications] bit DEFAULT 0,
    [UseOnlyEmailFromSelectedUser] bit DEFAULT 0,
    [WarnAboutAccessControl_Register] bit DEFAULT 0,
    [WarnAboutAutomaticFormJustification] bit DEFAULT 0,
    [WarnAboutBimestralBalance] bit DEFAULT 0,
    [WarnAboutFlexibleJustification] bit DEFAULT 0,
    [WarnAboutIllnessCertificate] bit DEFAULT 0,
    [WarnAboutIncompleteJustifications] bit DEFAULT 0,
    [WarnAboutJustificationsWithDocuments] bit DEFAULT 0,
    [WarnAboutLatePeersEvaluation] bit DEFAULT 0,
    [WarnAboutMeetingProposal] bit DEFAULT 0,
    [WarnAboutOnlineTrainingStart] bit DEFAULT 0,
    [WarnAboutScheduleRequest] bit DEFAULT 0,
    [WarnAboutSchedulesWithUnknownPlanning] bit DEFAULT 0,
    [WarnAboutSitesAlerts_RegisterNAccess] bit DEFAULT 0,
    [WarnAboutSitesAlerts_RegisterNTA] bit DEFAULT 0,
    [WarnAboutSuggestions] bit DEFAULT 0,
    [WarnAboutTrainingEnd] bit DEFAULT 0,
    [WarnAboutVacationRequest] bit DEFAULT 0,
    [WarnSchedOutsideGuestsVisits] bit DEFAULT 0
)
 GO 
CREATE TABLE [Rooms] (
    [idRooms] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [Code] nvarchar(max),
    [deletedAt] datetime,
    [EndDate] datetime,
    [IdSpaces] uniqueidentifier,
    [MaxDuration] int DEFAULT 0,
    [MinDuration] int DEFAULT 0,
    [name] nvarchar(max),
    [StartDate] datetime
)
 GO 
CREATE TABLE [RoomsPlaces] (
    [idRoomsPlaces] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [SalaryType] (
    [idSalaryType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [Scale] (
    [idScale] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idSchedules] uniqueidentifier
)
 GO 
CREATE TABLE [ScalesRules] (
    [idScalesRules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [ScalesServices] (
    [idScalesServices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [abbreviation] nvarchar(max),
    [characterizationPhysicalSpace] nvarchar(max),
    [clientMail] nvarchar(max),
    [clientName] nvarchar(max),
    [clientPhone] nvarchar(max),
    [code] nvarchar(max),
    [contactPerson] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [deliverReport] bit DEFAULT 0,
    [description] nvarchar(max),
    [endDate] datetime,
    [financeData] nvarchar(max),
    [id_Father] uniqueidentifier,
    [id_ScalesServices] uniqueidentifier,
    [idDepartment] uniqueidentifier,
    [IdService] uniqueidentifier,
    [inspPeriod] nvarchar(max),
    [maxEmpQuant] int DEFAULT 0,
    [minEmpQuant] int DEFAULT 0,
    [name] nvarchar(max),
    [numberOfHoursPerWorkingDay] int DEFAULT 0,
    [observations] nvarchar(max),
    [otherText] nvarchar(max),
    [preferenceTimeLimit] int DEFAULT 0,
    [reportFrequency] int DEFAULT 0,
    [serviceLocal] nvarchar(max),
    [servicePeriod] nvarchar(max),
    [serviceResp] nvarchar(max),
    [servType] int DEFAULT 0,
    [startDate] datetime,
    [switchTimeLimit] int DEFAULT 0,
    [unitary] decimal(18, 4) DEFAULT 0,
    [updatedAt] datetime,
    [UserScales] bit DEFAULT 0,
    [xmlRules] nvarchar(max)
)
 GO 
CREATE TABLE [ScalesServicesRules] (
    [idScalesServicesRules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [backColor] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idScalesRules] uniqueidentifier,
    [idScalesServices] uniqueidentifier,
    [restrictions] nvarchar(max),
    [textColor] nvarchar(max)
)
 GO 
CREATE TABLE [ScalesServicesSchedules] (
    [idScalesServicesSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [aFer] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [dom] bit DEFAULT 0,
    [fer] bit DEFAULT 0,
    [id_ScalesServices] uniqueidentifier,
    [idSchedules] uniqueidentifier,
    [numberOfEmpl] int DEFAULT 0,
    [numberOfHoursCompensation] decimal(18, 4) DEFAULT 0,
    [qua] bit DEFAULT 0,
    [qui] bit DEFAULT 0,
    [sab] bit DEFAULT 0,
    [seg] bit DEFAULT 0,
    [sex] bit DEFAULT 0,
    [ter] bit DEFAULT 0,
    [vFer] nvarchar(max)
)
 GO 
CREATE TABLE [ScalesServicesSkills] (
    [idScalesServicesSkills] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idSkill] uniqueidentifier
)
 GO 
CREATE TABLE [ScalesServicesWarnings] (
    [idScalesServicesWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
 GO 
CREATE TABLE [ScheduleBreak] (
    [idScheduleBreak] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdBreaks] uniqueidentifier,
    [IdSchedules] uniqueidentifier
)
 GO 
CREATE TABLE [Schedules] (
    [idSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [abbreviation] nvarchar(max),
    [AvailableToAllDepartments] bit DEFAULT 0,
    [BackColorAsColor] nvarchar(max),
    [Breaks] nvarchar(max),
    [ChangedSchedule] bit DEFAULT 0,
    [Code] nvarchar(max),
    [color] nvarchar(max),
    [CountAsNightHours] bit DEFAULT 0,
    [Date] datetime,
    [deletedAt] datetime,
    [EmployeeHasSchedule] bit DEFAULT 0,
    [Enabled] bit DEFAULT 0,
    [EndOfDay] datetime,
    [entryHour] datetime,
    [EntryHourDate] datetime,
    [exitHour] datetime,
    [ExitHourDate] datetime,
    [Fixed1] bit DEFAULT 0,
    [Fixed2] bit DEFAULT 0,
    [FixedStart1] datetime,
    [FixedStart1Date] datetime,
    [FixedStart2] datetime,
    [FixedStart2Date] datetime,
    [FixedStop1] datetime,
    [FixedStop1Date] datetime,
    [FixedStop2] datetime,
    [FixedStop2Date] datetime,
    [HourToChangeDay] datetime,
    [IdEmployees] uniqueidentifier,
    [IgnoreBreakHours] bit DEFAULT 0,
    [IsEmpty] bit DEFAULT 0,
    [isento] bit DEFAULT 0,
    [IsentoBreakTime] datetime,
    [maxEmpQuant] int DEFAULT 0,
    [minEmpQuant] int DEFAULT 0,
    [MinMonthWorkHours] datetime,
    [MinutesMinWeekWorkHours] float DEFAULT 0,
    [MinWeekWorkHours] datetime,
    [minWorkHours] datetime,
    [MonthIsento] bit DEFAULT 0,
    [name] nvarchar(max),
    [NotDiscountBreakIfWorkLessThan] datetime,
    [NotDiscountBreakIfWorkLessThanMinutes] int DEFAULT 0,
    [scaleSchedule] nvarchar(max),
    [SchoolSchedule] bit DEFAULT 0,
    [startEntryHour] datetime,
    [StartEntryHourDate] datetime,
    [startExitHour] datetime,
    [StartExitHourDate] datetime,
    [StartOfDay] datetime,
    [StartPreviousDay] bit DEFAULT 0,
    [stopEntryHour] datetime,
    [StopEntryHourDate] datetime,
    [stopExitHour] datetime,
    [StopExitHourDate] datetime,
    [textColor] nvarchar(max),
    [TextColorAsColor] nvarchar(max),
    [ToleranceMonthIsento] datetime,
    [ToleranceWeekIsento] datetime,
    [WeeklyComplementaryBreak] bit DEFAULT 0,
    [WeeklyRequiredBreak] bit DEFAULT 0,
    [WeekSchedule] bit DEFAULT 0
)
 GO 
CREATE TABLE [SchedulesChanges] (
    [idSchedulesChanges] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Comments] nvarchar(max),
    [date] datetime,
    [day] int DEFAULT 0,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idScheduleAfter] uniqueidentifier,
    [idScheduleBefore] uniqueidentifier,
    [IdSchedulesChange] uniqueidentifier,
    [month] int DEFAULT 0,
    [Status] int DEFAULT 0,
    [UpdatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [SchedulesChangesRequests] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployeesRequest] uniqueidentifier,
    [idEmployeesTarget1] uniqueidentifier,
    [idEmployeesTarget2] uniqueidentifier,
    [idSchedulesEmployee1] uniqueidentifier,
    [idSchedulesEmployee2] uniqueidentifier,
    [status] int DEFAULT 0,
    [statusSuperior] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [SchedulesDepartments] (
    [availableToAllDepartments] bit DEFAULT 0,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idSchedules] uniqueidentifier
)
 GO 
CREATE TABLE [ScheduleSequence] (
    [idScheduleSequence] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [Enable] bit DEFAULT 0,
    [Name] nvarchar(max),
    [NumberDays] int DEFAULT 0
)
 GO 
CREATE TABLE [SchedulingTasks] (
    [idSchedulingTasks] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [fridayTasks] nvarchar(max),
    [idDevices] uniqueidentifier,
    [mondayTasks] nvarchar(max),
    [saturdayTasks] nvarchar(max),
    [startDate] datetime,
    [sundayTasks] nvarchar(max),
    [thursdayTasks] nvarchar(max),
    [tuesdayTasks] nvarchar(max),
    [wednesdayTasks] nvarchar(max)
)
 GO 
CREATE TABLE [SchoolSchedules] (
    [idSchoolSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [academicGroup] nvarchar(max),
    [classSection] nvarchar(max),
    [course] nvarchar(max),
    [courseNumber] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endTime] datetime,
    [idCostCenter] uniqueidentifier,
    [matter] nvarchar(max),
    [model] nvarchar(max),
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [startTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [SchoolSchedulesScales] (
    [idSchoolSchedulesScales] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [fridaySchoolSchedules] nvarchar(max),
    [idEmployees] uniqueidentifier,
    [mondaySchoolSchedules] nvarchar(max),
    [saturdaySchoolSchedules] nvarchar(max),
    [startDate] datetime,
    [sundaySchoolSchedules] nvarchar(max),
    [thursdaySchoolSchedules] nvarchar(max),
    [tuesdaySchoolSchedules] nvarchar(max),
    [wednesdaySchoolSchedules] nvarchar(max)
)
 GO 
CREATE TABLE [Sectors] (
    [idSectors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [codeEticadata] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [lastSector] nvarchar(max),
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [SectorsDependent] (
    [idSectorsDependent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSectors] uniqueidentifier,
    [idSectorsMain] uniqueidentifier,
    [idSectorsSecondary] uniqueidentifier
)
 GO 
CREATE TABLE [SectorsMachines] (
    [idSectorsMachines] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idMachines] uniqueidentifier,
    [idSectors] uniqueidentifier
)
 GO 
CREATE TABLE [SecurityToken] (
    [oid] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [action] nvarchar(max),
    [date] datetime,
    [STATE] int DEFAULT 0,
    [token] nvarchar(max),
    [username] nvarchar(max)
)
 GO 
CREATE TABLE [Skill] (
    [idSkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AddedHour] datetime,
    [AddedUser] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [skillDescription] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [SkillsWarnings] (
    [idSkillsWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSkills] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
 GO 
CREATE TABLE [Spaces] (
    [idSpaces] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [Code] nvarchar(max),
    [deletedAt] datetime,
    [EndDate] datetime,
    [MaxDuration] int DEFAULT 0,
    [MinDuration] int DEFAULT 0,
    [name] nvarchar(max),
    [StartDate] datetime
)
 GO 
CREATE TABLE [SpacesPlaces] (
    [idSpacesPlaces] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [SportClasses] (
    [idSportClasses] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [daysWeek] nvarchar(max),
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [enable] bit DEFAULT 0,
    [IdAccessZones] uniqueidentifier,
    [IdEmployees] uniqueidentifier,
    [MaxUsers] int DEFAULT 0,
    [name] nvarchar(max),
    [start] datetime,
    [stop] datetime
)
 GO 
CREATE TABLE [SportTeamClass] (
    [idSportTeamClass] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [Enable] bit DEFAULT 0,
    [IdSportTeamClasses] uniqueidentifier,
    [Name] nvarchar(max)
)
 GO 
CREATE TABLE [SportTeamClassSportClass] (
    [idSportTeamClassesSportClasses] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [fri] uniqueidentifier,
    [idSportTeamClasses] uniqueidentifier,
    [mon] uniqueidentifier,
    [sat] uniqueidentifier,
    [sun] uniqueidentifier,
    [thu] uniqueidentifier,
    [tue] uniqueidentifier,
    [updatedAt] datetime,
    [wed] uniqueidentifier
)
 GO 
CREATE TABLE [SSElement] (
    [idSsElement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idSchedule] uniqueidentifier,
    [idScheduleSequence] uniqueidentifier,
    [number] int DEFAULT 0
)
 GO 
CREATE TABLE [Statistics] (
    [idStatistics] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [connectedDevices] nvarchar(max),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [employeesAbsences] nvarchar(max),
    [employeesExtraHours] nvarchar(max),
    [employeesFault] nvarchar(max),
    [employeesIn] nvarchar(max),
    [employeesLate] nvarchar(max),
    [employeesLateOut] nvarchar(max),
    [employeesOnBreak] nvarchar(max),
    [employeesOthers] nvarchar(max),
    [employeesVacation] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [SyncToServer] (
    [oid] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Query] nvarchar(max),
    [crt_at] datetime,
    [upl_at] datetime,
    [STATE] int DEFAULT 0
)
 GO 
CREATE TABLE [SystemAudit] (
    [idSystemAudit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [app] nvarchar(max),
    [createdAt] datetime,
    [createdBy] uniqueidentifier,
    [date] datetime,
    [deletedAt] datetime,
    [descriptionEN] nvarchar(max),
    [descriptionES] nvarchar(max),
    [descriptionFR] nvarchar(max),
    [descriptionPT] nvarchar(max),
    [idSystemAuditType] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [SystemAuditType] (
    [idSystemAuditType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [resources] nvarchar(max),
    [token] nvarchar(max)
)
 GO 
CREATE TABLE [Tag] (
    [idTag] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdEmployees] uniqueidentifier,
    [Number] nvarchar(max)
)
 GO 
CREATE TABLE [TaskManagement] (
    [idTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] int DEFAULT 0,
    [barcodeNumber] nvarchar(max),
    [card] nvarchar(max),
    [closedOnSgm] bit DEFAULT 0,
    [code] nvarchar(max),
    [CodeAndName] nvarchar(max),
    [codeAuxiliar] nvarchar(max),
    [codExercicio] nvarchar(max),
    [codExercicio_encomenda] nvarchar(max),
    [codSeccao] nvarchar(max),
    [codSeccao_encomenda] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [expectedHours] datetime,
    [iconBytes] varbinary(max),
    [iconName] nvarchar(max),
    [idCostCenter] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idMachine] uniqueidentifier,
    [idParent] uniqueidentifier,
    [idTaskManagementProfile] uniqueidentifier,
    [idTaskManagementUnits] uniqueidentifier,
    [ignoreToSgm] bit DEFAULT 0,
    [maxNumberEmployees] int DEFAULT 0,
    [minNumberEmployees] int DEFAULT 0,
    [name] nvarchar(max),
    [nameDevice] nvarchar(max),
    [numDoc] nvarchar(max),
    [numDoc_encomenda] nvarchar(max),
    [observations] nvarchar(max),
    [sendedEticadata] bit DEFAULT 0,
    [taskManagementIndexType] int DEFAULT 0,
    [taskManagementIndexValue] int DEFAULT 0,
    [tipoDoc] nvarchar(max),
    [tipoDoc_encomenda] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementEmployeesOrMachinesMovements] (
    [idTaskManagementEmployeesOrMachinesMovements] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [breakHours] datetime,
    [createdAt] datetime,
    [deletedAt] datetime,
    [done] bit DEFAULT 0,
    [driveHours] datetime,
    [endDate] datetime,
    [extraHours] datetime,
    [idEmployees] uniqueidentifier,
    [idEmployeesThatFinished] uniqueidentifier,
    [idEmployeesThatStarted] uniqueidentifier,
    [idMachines] uniqueidentifier,
    [idSectors] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [idTaskManagementSectors] uniqueidentifier,
    [normalHours] datetime,
    [observations] nvarchar(max),
    [onBreak] bit DEFAULT 0,
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementMoviments] (
    [idTaskManagementMoviments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [cardNumber] nvarchar(max),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [imported] int DEFAULT 0,
    [ip] nvarchar(max),
    [taskNumber] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementProduction] (
    [idTaskManagementProduction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [average] decimal(18, 4) DEFAULT 0,
    [countToPackageHours] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [idTaskManagementUnits] uniqueidentifier,
    [indexProduction] int DEFAULT 0,
    [numberMinutes] int DEFAULT 0,
    [observations] nvarchar(max),
    [packageHours] decimal(18, 4) DEFAULT 0,
    [quantity] int DEFAULT 0,
    [startDate] datetime,
    [updatedAt] datetime,
    [waste] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [TaskManagementProductionUnfinished] (
    [idTaskManagementProductionUnfinished] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [idTaskManagementUnits] uniqueidentifier,
    [level] int DEFAULT 0,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [orderSequence] int DEFAULT 0,
    [parent] nvarchar(max),
    [pause] nvarchar(max),
    [quantity] int DEFAULT 0,
    [startDate] datetime,
    [taskManagementName] nvarchar(max),
    [units] int DEFAULT 0,
    [updatedAt] datetime,
    [waste] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [TaskManagementProductionUnfinishedTime] (
    [idTaskManagementProductionUnfinishedTime] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [finished] bit DEFAULT 0,
    [idTaskManagementProductionUnfinished] uniqueidentifier,
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementProfile] (
    [idTaskManagementProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AddedHour] datetime,
    [AddedUser] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [taskProfileDescription] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementSectors] (
    [idTaskManagementSectors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [done] bit DEFAULT 0,
    [endDate] datetime,
    [idEmployees] uniqueidentifier,
    [idEmployeesThatFinished] uniqueidentifier,
    [idEmployeesThatStarted] uniqueidentifier,
    [idMachines] uniqueidentifier,
    [idSectors] uniqueidentifier,
    [idSectorsMain] uniqueidentifier,
    [idTaskManagement] uniqueidentifier,
    [idTaskManagementEmployeesOrMachinesMovements] uniqueidentifier,
    [isAvailable] bit DEFAULT 0,
    [onBreak] bit DEFAULT 0,
    [orderSectors] int DEFAULT 0,
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TaskManagementUnits] (
    [idTaskManagementUnits] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TeleworkPictures] (
    [deletedAt] datetime,
    [idMoviments] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max)
)
 GO 
CREATE TABLE [TemperatureRecord] (
    [idTemperatureRecord] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [Mask] int DEFAULT 0,
    [Number] int DEFAULT 0,
    [temperature] float DEFAULT 0,
    [Total] decimal(18, 4) DEFAULT 0
)
 GO 
CREATE TABLE [TimeZones] (
    [idTimeZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [Number] int IDENTITY(1,1)
)
 GO 
CREATE TABLE [TimeZonesEmployeesSchedules] (
    [idTimeZonesEmployeesSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [doorsInBio] int DEFAULT 0,
    [endDate] datetime,
    [floorsInEc16] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idGroups] uniqueidentifier,
    [idTimeZones] uniqueidentifier,
    [idTimeZonesGroupsSchedules] uniqueidentifier,
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TimeZonesGroupsSchedules] (
    [idTimeZonesGroupsSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [doorsInBio] int DEFAULT 0,
    [endDate] datetime,
    [floorsInEc16] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [idGroups] uniqueidentifier,
    [idTimeZones] uniqueidentifier,
    [startDate] datetime
)
 GO 
CREATE TABLE [TimeZonesSchedules] (
    [idTimeZonesSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [fri] uniqueidentifier,
    [hol] uniqueidentifier,
    [idTimeZones] uniqueidentifier,
    [mon] uniqueidentifier,
    [sat] uniqueidentifier,
    [sun] uniqueidentifier,
    [thu] uniqueidentifier,
    [tue] uniqueidentifier,
    [updatedAt] datetime,
    [wed] uniqueidentifier
)
 GO 
CREATE TABLE [TimeZonesVisitorsSchedules] (
    [idTimeZonesVisitorsSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [doorsInBio] int DEFAULT 0,
    [endDate] datetime,
    [floorsInEc16] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [idTimeZones] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [startDate] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TrackingRequests] (
    [idTrackingRequests] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approvedRejected] nvarchar(max),
    [dateApprovedRejected] datetime,
    [dateDeleted] datetime,
    [DateRequest] datetime,
    [deleted] nvarchar(max),
    [idEmployeesApprovedRejected] nvarchar(max),
    [idEmployeesDeleted] nvarchar(max),
    [idEmployeesRequest] uniqueidentifier,
    [idEmployeesWhoMadeTheRequest] uniqueidentifier,
    [idGeneral] uniqueidentifier,
    [typeOfTracking] nvarchar(max)
)
 GO 
CREATE TABLE [Training] (
    [idTraining] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Area] nvarchar(max),
    [Certified] nvarchar(max),
    [CreatedAt] datetime,
    [dateTraining] datetime,
    [deletedAt] datetime,
    [DeliveryType] int DEFAULT 0,
    [Description] nvarchar(max),
    [Efficiency] bit DEFAULT 0,
    [Entity] nvarchar(max),
    [EntityName] nvarchar(max),
    [idEmployee] uniqueidentifier,
    [idTrainingCourse] uniqueidentifier,
    [Initiative] nvarchar(max),
    [name] nvarchar(max),
    [numberOfHours] int DEFAULT 0,
    [Presence] bit DEFAULT 0,
    [ReferencePeriod] nvarchar(max),
    [Schedule] nvarchar(max),
    [Theme] nvarchar(max),
    [ValueTraining] nvarchar(max)
)
 GO 
CREATE TABLE [TrainingAnnexCWorkerCompensation] (
    [idTrainingAnnexCWorkerCompensation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [compensationMinutes] int DEFAULT 0,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [UpdatedAt] datetime,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [TrainingCourse] (
    [idTrainingCourse] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Area] nvarchar(max),
    [Certified] nvarchar(max),
    [DefaultMinutes] int DEFAULT 0,
    [deletedAt] datetime,
    [DeliveryType] int DEFAULT 0,
    [Description] nvarchar(max),
    [Entity] nvarchar(max),
    [EntityName] nvarchar(max),
    [Initiative] nvarchar(max),
    [IsMandatory] bit DEFAULT 0,
    [Name] nvarchar(max),
    [ReferencePeriod] nvarchar(max),
    [Schedule] nvarchar(max),
    [Theme] nvarchar(max),
    [ValueTraining] nvarchar(max)
)
 GO 
CREATE TABLE [TrainingMandatoryPlan] (
    [idTrainingMandatoryPlan] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlertDaysBefore] int DEFAULT 0,
    [Area] nvarchar(max),
    [DeletedAt] datetime,
    [IdTrainingCourse] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max),
    [RequiredMinutes] int DEFAULT 0,
    [ValidityMonths] int DEFAULT 0
)
 GO 
CREATE TABLE [TrainingMandatoryPlanCourse] (
    [idTrainingMandatoryPlanCourse] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdTrainingCourse] uniqueidentifier,
    [IdTrainingMandatoryPlan] uniqueidentifier
)
 GO 
CREATE TABLE [TrainingMandatoryPlanTarget] (
    [idTrainingMandatoryPlanTarget] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdTrainingMandatoryPlan] uniqueidentifier,
    [TargetId] uniqueidentifier,
    [TargetType] int DEFAULT 0
)
 GO 
CREATE TABLE [TruckStation] (
    [idTruckStation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [IdCreatedByEmployee] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [month] int DEFAULT 0,
    [quantity] int DEFAULT 0,
    [saturdayMinutesConsumed] int DEFAULT 0,
    [weekdayMinutesConsumed] int DEFAULT 0,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [TypeExtraHours] (
    [idTypeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [EndTime] datetime,
    [factor] decimal(18, 4) DEFAULT 0,
    [IdTypeExtraHoursByCountry] uniqueidentifier,
    [IsByPeriod] bit DEFAULT 0,
    [numberHours] int DEFAULT 0,
    [StartTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [TypeExtraHoursByCountry] (
    [idTypeExtraHoursByCountry] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [EndTime] datetime,
    [factor] decimal(18, 4) DEFAULT 0,
    [idCountry] uniqueidentifier,
    [idTypeExtraHours] uniqueidentifier,
    [IsByPeriod] bit DEFAULT 0,
    [numberHours] int DEFAULT 0,
    [StartTime] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [Users] (
    [idUsers] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [adminApproval] int DEFAULT 0,
    [AdminApprovalBool] bit DEFAULT 0,
    [allowCloseTasks] bit DEFAULT 0,
    [allReasonsAvailable] bit DEFAULT 0,
    [allScalesAvailable] bit DEFAULT 0,
    [allSectorsAvailable] bit DEFAULT 0,
    [automaticApproval] bit DEFAULT 0,
    [changePasswordNextLogin] bit DEFAULT 0,
    [createdAt] datetime,
    [deletedAt] datetime,
    [email] nvarchar(max),
    [idEmployees] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [name] nvarchar(max),
    [need2FA] bit DEFAULT 0,
    [notAppearOnSectorsAddMovements] bit DEFAULT 0,
    [password] nvarchar(max),
    [phone] nvarchar(max),
    [showAllSectorOnSectorsAddMovements] bit DEFAULT 0,
    [showAllTasks] bit DEFAULT 0,
    [updatedAt] datetime,
    [username] nvarchar(max),
    [usernameAD] nvarchar(max)
)
 GO 
CREATE TABLE [UsersCostCenter] (
    [idUsersCostCenter] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersDepartment] (
    [idUsersDepartment] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersDevices] (
    [idUsersDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersExternal] (
    [date] datetime,
    [key] nvarchar(max),
    [login] nvarchar(max)
)
 GO 
CREATE TABLE [UsersFunctions] (
    [idUsersFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFunctions] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersInDevice] (
    [idUsersInDevice] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [doorsInBio] int DEFAULT 0,
    [HasBiophoto] int DEFAULT 0,
    [HasCard] int DEFAULT 0,
    [HasFace] int DEFAULT 0,
    [HasFaceVisibleLight] int DEFAULT 0,
    [HasFingerPrint] int DEFAULT 0,
    [HasPalm] int DEFAULT 0,
    [HasPassword] int DEFAULT 0,
    [Id_Device] uniqueidentifier,
    [Id_Employees] uniqueidentifier,
    [Id_UsersInDevice] uniqueidentifier
)
 GO 
CREATE TABLE [UsersPasswordRequestChange] (
    [idUsersPasswordRequestChange] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idUsers] uniqueidentifier,
    [passwordChanged] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [UsersReasons] (
    [idUsersReasons] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idReasons] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersRoles] (
    [idUsersRoles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idRoles] uniqueidentifier,
    [idUsers] uniqueidentifier,
    [Users_Id] uniqueidentifier
)
 GO 
CREATE TABLE [UsersScales] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersSectors] (
    [idUsersSectors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSectors] uniqueidentifier,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [UsersToProcess] (
    [idUsersToProcess] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [activeOrDisable] bit DEFAULT 0,
    [card] nvarchar(max),
    [code] nvarchar(max),
    [createdAt] datetime
)
 GO 
CREATE TABLE [UsersVerificationCode] (
    [idUsersVerificationCode] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [idUsers] uniqueidentifier
)
 GO 
CREATE TABLE [VacationEnhancementRule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [FirstYear] int DEFAULT 0,
    [IdPerson] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [MaxAbsences] int DEFAULT 0,
    [NumberDaysToAdd] int DEFAULT 0
)
 GO 
CREATE TABLE [Vacations] (
    [idVacations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approved] bit DEFAULT 0,
    [ApprovedByAdmin] bit DEFAULT 0,
    [approvedBySuperior] bit DEFAULT 0,
    [createdAt] datetime,
    [dateOfProccess] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [EndDay] datetime,
    [idEmployees] uniqueidentifier,
    [IdLicenseTypes] int DEFAULT 0,
    [IdMovementReason] int DEFAULT 0,
    [idVacationsType] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [numberDays] real DEFAULT 0,
    [observations] nvarchar(max),
    [Old] bit DEFAULT 0,
    [startDate] datetime,
    [StartDay] datetime,
    [typeVacation] uniqueidentifier,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [VacationsConfiguration] (
    [idVacationsConfiguration] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlertsWhenMovements] bit DEFAULT 0,
    [AllowEmployeesChangeBackVacations] bit DEFAULT 0,
    [BackColor] nvarchar(max),
    [BackColorWhenMovements] nvarchar(max),
    [Code] nvarchar(max),
    [Color] nvarchar(max),
    [ColorWhenMovements] nvarchar(max),
    [createdAt] datetime,
    [Days] int DEFAULT 0,
    [deletedAt] datetime,
    [DifferentColorsWhenMovements] bit DEFAULT 0,
    [DiscountIfWork] bit DEFAULT 0,
    [firstYear] int DEFAULT 0,
    [IdPerson] uniqueidentifier,
    [lastYear] int DEFAULT 0,
    [numberDaysToAdd] int DEFAULT 0,
    [OneDay] bit DEFAULT 0,
    [oneDayForEachMonthOfWork] bit DEFAULT 0,
    [TwoDay] bit DEFAULT 0,
    [twoDayForEachMonthOfWork] bit DEFAULT 0,
    [updatedAt] datetime,
    [VacationsCantCancelApproved] bit DEFAULT 0,
    [VacationsEnhancementRules] nvarchar(max),
    [VacationsMinConsecutiveDays] int DEFAULT 0,
    [WithoutSchedule] bit DEFAULT 0
)
 GO 
CREATE TABLE [VacationsResume] (
    [idVacationsResume] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Available] real DEFAULT 0,
    [Code] nvarchar(max),
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [ManualyClassified] bit DEFAULT 0,
    [Notes] nvarchar(max),
    [older] real DEFAULT 0,
    [olderApproved] bit DEFAULT 0,
    [Total] real DEFAULT 0,
    [Used] real DEFAULT 0,
    [year] int DEFAULT 0
)
 GO 
CREATE TABLE [VacationsType] (
    [idVacationsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [VacationsDescription] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorAssociation] (
    [AssociationCardNumber] nvarchar(max),
    [deletedAt] datetime,
    [idAssociations] uniqueidentifier,
    [idAssociationVisitor] uniqueidentifier,
    [idVisitorMaster] uniqueidentifier,
    [MasterCardNumber] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorCardRequisition] (
    [idVisitorCardRequisition] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] nvarchar(max),
    [cardNumber] nvarchar(max),
    [cardsInHexa] nvarchar(max),
    [deletedAt] datetime,
    [expiringDate] datetime,
    [idCardProfile] uniqueidentifier,
    [IdDevicesType] uniqueidentifier,
    [idVisitor] uniqueidentifier,
    [originalNumber] nvarchar(max),
    [requisitionDate] datetime,
    [returnDate] datetime
)
 GO 
CREATE TABLE [Visitors] (
    [idVisitors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [address] nvarchar(max),
    [allowAcess] bit DEFAULT 0,
    [allowMasterAssociation] bit DEFAULT 0,
    [allowNegativeBalance] bit DEFAULT 0,
    [annuity] nvarchar(max),
    [cellphone] nvarchar(max),
    [company] nvarchar(max),
    [dateBirth] nvarchar(max),
    [dateRegistration] nvarchar(max),
    [deletedAt] datetime,
    [docNumber] nvarchar(max),
    [email] nvarchar(max),
    [emergencyName] nvarchar(max),
    [emergencyPhone] nvarchar(max),
    [family] nvarchar(max),
    [fiscalNumber] nvarchar(max),
    [gender] int DEFAULT 0,
    [GenerateRandomQrcode] bit DEFAULT 0,
    [goals] nvarchar(max),
    [healthObservations] nvarchar(max),
    [idCardProfile] uniqueidentifier,
    [idDocuments] uniqueidentifier,
    [idUsers] uniqueidentifier,
    [idVisitorCardRequisition] uniqueidentifier,
    [IsNew] bit DEFAULT 0,
    [lastPayment] nvarchar(max),
    [maritalStatus] nvarchar(max),
    [master] int DEFAULT 0,
    [monthlyPayment] nvarchar(max),
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [observations] nvarchar(max),
    [oidClientPos] nvarchar(max),
    [package] nvarchar(max),
    [password] nvarchar(max),
    [personalTrainerName] nvarchar(max),
    [personalTrainerSchedule] nvarchar(max),
    [phone] nvarchar(max),
    [preferences] nvarchar(max),
    [profession] nvarchar(max),
    [protocol] nvarchar(max),
    [registerDate] nvarchar(max),
    [template] nvarchar(max),
    [weight] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorsAlerts] (
    [idVisitorsAlerts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idAlerts] uniqueidentifier,
    [lastProcess] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [VisitorsCardChargeMoviments] (
    [cardNumber] nvarchar(max),
    [date] datetime,
    [deletedAt] datetime,
    [idVisitors] uniqueidentifier,
    [value] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorsInDevice] (
    [idVisitorsInDevice] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [doorsInBio] int DEFAULT 0,
    [enable] bit DEFAULT 0,
    [hasCard] int DEFAULT 0,
    [hasFace] int DEFAULT 0,
    [hasFingerPrint] int DEFAULT 0,
    [hasPalm] int DEFAULT 0,
    [hasPassword] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [number] int DEFAULT 0,
    [privilege] int DEFAULT 0
)
 GO 
CREATE TABLE [VisitorsNotification] (
    [idVisitorsNotification] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [notified] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [VisitorsParkTickets] (
    [idVisitorsParkTickets] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [alreadyExit] int DEFAULT 0,
    [alreadyPaid] bit DEFAULT 0,
    [createdAt] datetime,
    [datePaid] datetime,
    [datePrint] datetime,
    [idVisitors] uniqueidentifier,
    [ticketNumber] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [VisitorSport] (
    [idVisitorSport] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DaillyEntries] int DEFAULT 0,
    [EndDate] datetime,
    [IdVisitors] uniqueidentifier,
    [IdVisitorsSport] uniqueidentifier,
    [StartDate] datetime,
    [WeekEntries] int DEFAULT 0
)
 GO 
CREATE TABLE [VisitorsPrintTickets] (
    [AlreadyEnter] int DEFAULT 0,
    [alreadyExit] int DEFAULT 0,
    [datePrint] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [ticketNumber] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorsPrintTicketsLastNumber] (
    [ticketNumber] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorsQrCode] (
    [deletedAt] datetime,
    [idVisitors] uniqueidentifier,
    [qrcode] nvarchar(max)
)
 GO 
CREATE TABLE [VisitorsSportAccessZones] (
    [idVisitorsSportAccessZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] nvarchar(max),
    [dailyEntries] int DEFAULT 0,
    [deletedAt] datetime,
    [endDate] datetime,
    [idAccessZones] uniqueidentifier,
    [idType] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [monthEntries] int DEFAULT 0,
    [startDate] datetime,
    [type] int DEFAULT 0,
    [weekEntries] int DEFAULT 0
)
 GO 
CREATE TABLE [VisitorsSportClasses] (
    [deletedAt] datetime,
    [idSportClasses] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [start] datetime,
    [stop] datetime
)
 GO 
CREATE TABLE [Warnings] (
    [idWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [entryDate] datetime,
    [idEmployees] uniqueidentifier,
    [publishDate] datetime,
    [title] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [WarningsDepartments] (
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
 GO 
CREATE TABLE [WarningsDocuments] (
    [idWarningsDocuments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [documentBytes] varbinary(max),
    [documentName] nvarchar(max),
    [idWarnings] uniqueidentifier,
    [IsDeleted] bit DEFAULT 0,
    [IsEdited] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0
)
 GO 
CREATE TABLE [WarningsDocumentsEmployees] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateDownload] datetime,
    [dateReaded] datetime,
    [deletedAt] datetime,
    [download] bit DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [idWarningsDocuments] uniqueidentifier,
    [readed] bit DEFAULT 0,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [WorkFunctions] (
    [idWorkFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
 GO 
CREATE TABLE [WorkInformation] (
    [idWorkInformation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
 GO 
CREATE TABLE [WorkResume] (
    [idWorkResume] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AbsenceDescription] nvarchar(max),
    [AbsenceDescriptionCode] nvarchar(max),
    [AbsenceDescriptionDetails] nvarchar(max),
    [AbsenceDescriptionOnlyName] nvarchar(max),
    [AbsenceHours] int DEFAULT 0,
    [AbsenceMinutes] int DEFAULT 0,
    [BackColor] nvarchar(max),
    [BreakHours] datetime,
    [ChangedSchedule] bit DEFAULT 0,
    [closed] bit DEFAULT 0,
    [ClosedToEmployees] bit DEFAULT 0,
    [Comments] nvarchar(max),
    [Compensation] nvarchar(max),
    [CompensatoryBreak] datetime,
    [compensatoryBreakSeconds] int DEFAULT 0,
    [date] datetime,
    [Day] int DEFAULT 0,
    [deletedAt] datetime,
    [DriveHour] bit DEFAULT 0,
    [EfectiveWorkHours] datetime,
    [EfectiveWorkHoursManual] bit DEFAULT 0,
    [EfectiveWorkHoursManualValue] datetime,
    [EndOfDay] datetime,
    [ExpectedBreakHours] datetime,
    [ExtraDiurnal] datetime,
    [ExtraEnd] datetime,
    [extraHours] datetime,
    [ExtraHoursAproved] bit DEFAULT 0,
    [ExtraHoursManual] bit DEFAULT 0,
    [ExtraHoursManualValue] datetime,
    [ExtraHoursOriginalValue] datetime,
    [ExtraHoursToDisplay] nvarchar(max),
    [ExtraNight] datetime,
    [ExtraNightEnd] datetime,
    [ExtraNightStart] datetime,
    [ExtraStart] datetime,
    [Fault] bit DEFAULT 0,
    [FullEfectiveWorkHours] datetime,
    [Fundament] nvarchar(max),
    [HasAbsencesToApprove] bit DEFAULT 0,
    [HasExceptions] int DEFAULT 0,
    [HasHoursPackageToApprove] bit DEFAULT 0,
    [HasMovementsToApprove] bit DEFAULT 0,
    [HasVacationsToApprove] bit DEFAULT 0,
    [HolidayAfter8h] datetime,
    [HolidayUntil8h] datetime,
    [HOUR] nvarchar(max),
    [HoursEfectiveWork] real DEFAULT 0,
    [HoursEfectiveWorkManualValue] real DEFAULT 0,
    [HoursExpectedWork] real DEFAULT 0,
    [HoursExtra] real DEFAULT 0,
    [HoursExtraManual] real DEFAULT 0,
    [HoursExtraOriginal] real DEFAULT 0,
    [HoursLateTime] real DEFAULT 0,
    [idEmployee] uniqueidentifier,
    [idSchedule] uniqueidentifier,
    [idWorkInformation] uniqueidentifier,
    [Isento] bit DEFAULT 0,
    [IsHoliday] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0,
    [IsOnAbsences] bit DEFAULT 0,
    [IsOnVacancies] bit DEFAULT 0,
    [IsPackageHoursDay] int DEFAULT 0,
    [IsTeleworkDay] bit DEFAULT 0,
    [Late] bit DEFAULT 0,
    [LateTime] datetime,
    [M1] datetime,
    [M10] datetime,
    [M2] datetime,
    [M3] datetime,
    [M4] datetime,
    [M5] datetime,
    [M6] datetime,
    [M7] datetime,
    [M8] datetime,
    [M9] datetime,
    [meal] int DEFAULT 0,
    [minute] nvarchar(max),
    [MinWorkHours] datetime,
    [Month] int DEFAULT 0,
    [NightWork] datetime,
    [NotTratedExceptions] bit DEFAULT 0,
    [Observations] nvarchar(max),
    [RemoveBreakHour] bit DEFAULT 0,
    [StartOfDay] datetime,
    [SystemAbsencesDeleted] bit DEFAULT 0,
    [TextColor] nvarchar(max),
    [ValidatedForExport] bit DEFAULT 0,
    [ValidationObs] nvarchar(max),
    [WeeklyComplementaryBreakAfter8h] datetime,
    [WeeklyComplementaryBreakUntil8h] datetime,
    [WeeklyRequiredBreakAfter8h] datetime,
    [WeeklyRequiredBreakUntil8h] datetime,
    [Year] int DEFAULT 0
)
 GO 
CREATE TABLE [WorkResumeExtraHours] (
    [idWorkResumeExtraHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [compensation] nvarchar(max),
    [Date] datetime,
    [deletedAt] datetime,
    [extraEnd] datetime,
    [extraHours] datetime,
    [extraHoursApproved] bit DEFAULT 0,
    [extraStart] datetime,
    [fundament] nvarchar(max),
    [idWorkResume] uniqueidentifier,
    [updatedAt] datetime,
    [validationObs] nvarchar(max)
)
 GO 
CREATE TABLE [Zones] (
    [idZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [active] bit DEFAULT 0,
    [Coordinates] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [endHour] datetime,
    [idEmployees] uniqueidentifier,
    [name] nvarchar(max),
    [Radius] nvarchar(max),
    [startHour] datetime,
    [updatedAt] datetime
)
 GO 
CREATE TABLE [ZonesGeofences] (
    [idZonesGeofences] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [coordinates] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id] uniqueidentifier,
    [idPolygons] uniqueidentifier,
    [idZones] uniqueidentifier,
    [radius] nvarchar(max),
    [type] nvarchar(max)
)
 GO 
CREATE TABLE [ZonesTaskManagement] (
    [idZonesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idTaskManagement] uniqueidentifier,
    [idZones] uniqueidentifier
)
 GO 
CREATE VIEW [DashboardMovements] AS SELECT e.number, e.name, m.* FROM Moviments m INNER JOIN Employees e ON e.idEmployees = m.idEmployee WHERE m.deletedAt IS NULL
 GO 
CREATE VIEW [DashboardZoneMovements] AS SELECT z.name AS zone, e.number, e.name, m.* FROM Moviments m INNER JOIN Zones z ON z.idZones = m.idZones INNER JOIN Employees e ON e.idEmployees = m.idEmployee WHERE m.deletedAt IS NULL
 GO 
CREATE VIEW [DashboardStatistics] AS SELECT * FROM [Statistics] WHERE deletedAt IS NULL
 GO 
CREATE VIEW [DashboardWarnings] AS SELECT e.number, e.name, w.* FROM Warnings w LEFT JOIN Employees e ON e.idEmployees = w.idEmployees WHERE w.deletedAt IS NULL
 GO 
CREATE VIEW [DashboardCommunications] AS SELECT * FROM CommandsDevices WHERE deletedAt IS NULL
 GO 
CREATE VIEW [DashboardOccupationDevice] AS SELECT d.name, CONVERT(date, m.date) AS date, COUNT(DISTINCT m.idEmployee) AS total FROM Moviments m INNER JOIN Devices d ON d.idDevices = m.device WHERE m.deletedAt IS NULL GROUP BY d.name, CONVERT(date, m.date)
 GO 
CREATE VIEW [DashboardOccupationZone] AS SELECT z.name, CONVERT(date, m.date) AS date, COUNT(DISTINCT m.idEmployee) AS total FROM Moviments m INNER JOIN Zones z ON z.idZones = m.idZones WHERE m.deletedAt IS NULL GROUP BY z.name, CONVERT(date, m.date)
 GO 
