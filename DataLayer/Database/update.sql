IF OBJECT_ID(N'Absences') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvedBySuperior' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [approvedBySuperior] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'comments' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [comments] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateOfProccess' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [dateOfProccess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDay' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [EndDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Hours' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [Hours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Justify' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [Justify] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Minutes' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [Minutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberDays' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [NumberDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'reason' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [reason] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SetBySoftware' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [SetBySoftware] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDay' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [StartDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Absences')) ALTER TABLE [Absences] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AbsencesJustification') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAbsences' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [idAbsences] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justificationBytes' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [justificationBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justificationName' AND Object_ID = Object_ID(N'AbsencesJustification')) ALTER TABLE [AbsencesJustification] ADD [justificationName] nvarchar(max)
 GO 
IF OBJECT_ID(N'AcademicDegree') IS NULL
CREATE TABLE [AcademicDegree] (
    [idAcademicDegree] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AcademicDegree')) ALTER TABLE [AcademicDegree] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AcademicDegree')) ALTER TABLE [AcademicDegree] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'AcademicDegree')) ALTER TABLE [AcademicDegree] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'AcademicDegree')) ALTER TABLE [AcademicDegree] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AcademicDegree')) ALTER TABLE [AcademicDegree] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AccessSchedule') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Enable' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdAccessSchedules' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [IdAccessSchedules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Start' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Start] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Stop' AND Object_ID = Object_ID(N'AccessSchedule')) ALTER TABLE [AccessSchedule] ADD [Stop] datetime
 GO 
IF OBJECT_ID(N'AccessZones') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesRelayControl' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [IdDevicesRelayControl] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesRelayControl2' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [IdDevicesRelayControl2] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTimeZones' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [IdTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IgnoreAutomaticClose' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [IgnoreAutomaticClose] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Inverse' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [Inverse] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Inverse2' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [Inverse2] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maxCapacity' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [maxCapacity] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayNumber' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [RelayNumber] int
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayNumber2' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [RelayNumber2] int
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AccessZones')) ALTER TABLE [AccessZones] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AccessZonesCapacityLog') IS NULL
CREATE TABLE [AccessZonesCapacityLog] (
    [actualCapacity] nvarchar(max),
    [actualMaxCapacity] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idAccessZones] uniqueidentifier,
    [status] int DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'actualCapacity' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [actualCapacity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'actualMaxCapacity' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [actualMaxCapacity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAccessZones' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [idAccessZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AccessZonesCapacityLog')) ALTER TABLE [AccessZonesCapacityLog] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AccessZonesDevices') IS NULL
CREATE TABLE [AccessZonesDevices] (
    [idAccessZonesDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idAccessZones] uniqueidentifier,
    [idDevices] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AccessZonesDevices')) ALTER TABLE [AccessZonesDevices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAccessZones' AND Object_ID = Object_ID(N'AccessZonesDevices')) ALTER TABLE [AccessZonesDevices] ADD [idAccessZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'AccessZonesDevices')) ALTER TABLE [AccessZonesDevices] ADD [idDevices] uniqueidentifier
 GO 
IF OBJECT_ID(N'Accounts') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AccountType_id' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [AccountType_id] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Client_id' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [Client_id] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ConnectionString' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [ConnectionString] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expirationDate' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [expirationDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ModuleService' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [ModuleService] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'password' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [password] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'STATE' AND Object_ID = Object_ID(N'Accounts')) ALTER TABLE [Accounts] ADD [STATE] int DEFAULT 0
 GO 
IF OBJECT_ID(N'AiEmployeeAllowedSchedule') IS NULL
CREATE TABLE [AiEmployeeAllowedSchedule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EndDate] datetime,
    [IdEmployee] uniqueidentifier,
    [IdSchedule] uniqueidentifier,
    [IsBaseSchedule] bit DEFAULT 0,
    [StartDate] datetime,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSchedule' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [IdSchedule] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsBaseSchedule' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [IsBaseSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDate' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [StartDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'AiEmployeeAllowedSchedule')) ALTER TABLE [AiEmployeeAllowedSchedule] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'AiEmployeeParameters') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowedDays' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [AllowedDays] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowedDaysString' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [AllowedDaysString] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxConsecutiveOffDays' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [MaxConsecutiveOffDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxConsecutiveWorkDays' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [MaxConsecutiveWorkDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinConsecutiveWorkDays' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [MinConsecutiveWorkDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'AiEmployeeParameters')) ALTER TABLE [AiEmployeeParameters] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'AiSchedule') IS NULL
CREATE TABLE [AiSchedule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Date] datetime,
    [IdEmployee] uniqueidentifier,
    [IdSchedule] uniqueidentifier,
    [IsManual] bit DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSchedule' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [IdSchedule] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsManual' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [IsManual] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'AiSchedule')) ALTER TABLE [AiSchedule] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'Alarm') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allDevices' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [allDevices] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysToRepeat' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [daysToRepeat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'devicesIds' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [devicesIds] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'relay' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [relay] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'repeat' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [repeat] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'secondsToPlay' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [secondsToPlay] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'time' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [time] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeDateTime' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [TimeDateTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Alarm')) ALTER TABLE [Alarm] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Alerts') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'associateWithNewEmployees' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [associateWithNewEmployees] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dayOfMonth' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [dayOfMonth] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysToRepeat' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [daysToRepeat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesBodyTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [employeesBodyTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmployeesSmsBodyTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [EmployeesSmsBodyTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesSubjectTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [employeesSubjectTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAlertType' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [idAlertType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastProcess' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [lastProcess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'mergeEmailsIntoOne' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [mergeEmailsIntoOne] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oneTimePerMonth' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [oneTimePerMonth] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onlySendIfEmployeeHasFingerPrint' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [onlySendIfEmployeeHasFingerPrint] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onlySendOnScheduledTime' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [onlySendOnScheduledTime] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'properties' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [properties] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'repeat' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [repeat] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToEmployees' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToEmployees] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToEmployeesSMS' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToEmployeesSMS] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToSpecificEmail' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToSpecificEmail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToSpecificSMS' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToSpecificSMS] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToSuperior' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToSuperior] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendToSuperiorSMS' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [sendToSuperiorSMS] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'superiorBodyTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [superiorBodyTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SuperiorSmsBodyTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [SuperiorSmsBodyTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'superiorSubjectTemplate' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [superiorSubjectTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'time' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [time] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Alerts')) ALTER TABLE [Alerts] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AlertsEmail') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'attachPath' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [attachPath] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'bodyToSend' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [bodyToSend] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateSend' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [dateSend] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emailsToSend' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [emailsToSend] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesAlerts' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [idEmployeesAlerts] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'subjecToSend' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [subjecToSend] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AlertsEmail')) ALTER TABLE [AlertsEmail] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AlertsEmailTemplates') IS NULL
CREATE TABLE [AlertsEmailTemplates] (
    [idAlertsEmailTemplates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max),
    [Value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AlertsEmailTemplates')) ALTER TABLE [AlertsEmailTemplates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'AlertsEmailTemplates')) ALTER TABLE [AlertsEmailTemplates] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Value' AND Object_ID = Object_ID(N'AlertsEmailTemplates')) ALTER TABLE [AlertsEmailTemplates] ADD [Value] nvarchar(max)
 GO 
IF OBJECT_ID(N'AlertsSMS') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateConfirmation' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [dateConfirmation] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateSend' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [dateSend] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [deletedAt] datetime
IF EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'AlertsSMS') AND system_type_id = 36) ALTER TABLE [AlertsSMS] DROP COLUMN [id]
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [id] int
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesAlerts' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [idEmployeesAlerts] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'messageToSend' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [messageToSend] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberToSend' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [numberToSend] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AlertsSMS')) ALTER TABLE [AlertsSMS] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AlertsType') IS NULL
CREATE TABLE [AlertsType] (
    [idAlertsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [IsTime] bit DEFAULT 0,
    [name] nvarchar(max),
    [ResourceKey] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AlertsType')) ALTER TABLE [AlertsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsTime' AND Object_ID = Object_ID(N'AlertsType')) ALTER TABLE [AlertsType] ADD [IsTime] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'AlertsType')) ALTER TABLE [AlertsType] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ResourceKey' AND Object_ID = Object_ID(N'AlertsType')) ALTER TABLE [AlertsType] ADD [ResourceKey] nvarchar(max)
 GO 
IF OBJECT_ID(N'Approval') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Approved' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [Approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdApprovals' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [IdApprovals] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployeesWhoApproved' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [IdEmployeesWhoApproved] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdGeneral' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [IdGeneral] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LevelOfApproval' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [LevelOfApproval] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberOfApprovals' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [NumberOfApprovals] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TypeOfApproval' AND Object_ID = Object_ID(N'Approval')) ALTER TABLE [Approval] ADD [TypeOfApproval] nvarchar(max)
 GO 
IF OBJECT_ID(N'Approvals') IS NULL
CREATE TABLE [Approvals] (
    [idApprovals] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idGeneral] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Approvals')) ALTER TABLE [Approvals] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Approvals')) ALTER TABLE [Approvals] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGeneral' AND Object_ID = Object_ID(N'Approvals')) ALTER TABLE [Approvals] ADD [idGeneral] uniqueidentifier
 GO 
IF OBJECT_ID(N'AppsVersion') IS NULL
CREATE TABLE [AppsVersion] (
    [idAppsVersion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [app] nvarchar(max),
    [hardwareID] nvarchar(max),
    [ip] nvarchar(max),
    [port] int DEFAULT 0,
    [version] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'app' AND Object_ID = Object_ID(N'AppsVersion')) ALTER TABLE [AppsVersion] ADD [app] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hardwareID' AND Object_ID = Object_ID(N'AppsVersion')) ALTER TABLE [AppsVersion] ADD [hardwareID] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ip' AND Object_ID = Object_ID(N'AppsVersion')) ALTER TABLE [AppsVersion] ADD [ip] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'port' AND Object_ID = Object_ID(N'AppsVersion')) ALTER TABLE [AppsVersion] ADD [port] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'version' AND Object_ID = Object_ID(N'AppsVersion')) ALTER TABLE [AppsVersion] ADD [version] nvarchar(max)
 GO 
IF OBJECT_ID(N'AptitudeExams') IS NULL
CREATE TABLE [AptitudeExams] (
    [idAptitudeExams] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'AptitudeExams')) ALTER TABLE [AptitudeExams] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AptitudeExams')) ALTER TABLE [AptitudeExams] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'AptitudeExams')) ALTER TABLE [AptitudeExams] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'AptitudeExams')) ALTER TABLE [AptitudeExams] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'AptitudeExamsEmployee') IS NULL
CREATE TABLE [AptitudeExamsEmployee] (
    [idAptitudeExamsEmployee] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [exameDate] datetime,
    [expirationDate] datetime,
    [idAptitudeExam] uniqueidentifier,
    [idEmployee] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exameDate' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [exameDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expirationDate' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [expirationDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAptitudeExam' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [idAptitudeExam] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'AptitudeExamsEmployee')) ALTER TABLE [AptitudeExamsEmployee] ADD [idEmployee] uniqueidentifier
 GO 
IF OBJECT_ID(N'AuditLog') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'action' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [action] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'actionDate' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [actionDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'app' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [app] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'browser' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [browser] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'device' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [device] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ipAddress' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [ipAddress] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'newValues' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [newValues] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oldValues' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [oldValues] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'operationResult' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [operationResult] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'operationType' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [operationType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pageName' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [pageName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'recordId' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [recordId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'searchCriteria' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [searchCriteria] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'searchResults' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [searchResults] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tableName' AND Object_ID = Object_ID(N'AuditLog')) ALTER TABLE [AuditLog] ADD [tableName] nvarchar(max)
 GO 
IF OBJECT_ID(N'AuthenticationPath') IS NULL
CREATE TABLE [AuthenticationPath] (
    [idAuthenticationPath] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [MovementsRules] int DEFAULT 0,
    [Name] nvarchar(max),
    [ValidateA1] int DEFAULT 0,
    [ValidateAptitudeExams] int DEFAULT 0,
    [ValidateEnable] int DEFAULT 0,
    [ValidateIdentityTicketDate] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MovementsRules' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [MovementsRules] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidateA1' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [ValidateA1] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidateAptitudeExams' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [ValidateAptitudeExams] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidateEnable' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [ValidateEnable] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidateIdentityTicketDate' AND Object_ID = Object_ID(N'AuthenticationPath')) ALTER TABLE [AuthenticationPath] ADD [ValidateIdentityTicketDate] int DEFAULT 0
 GO 
IF OBJECT_ID(N'AuthenticationPathDevices') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'device' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [device] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DevicesExit' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [DevicesExit] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DevicesPair' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [DevicesPair] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deviceType' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [deviceType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdAuthenticationPath' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IdAuthenticationPath] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesDenied' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IdDevicesDenied] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesExit' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IdDevicesExit] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesGranted' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IdDevicesGranted] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesPair' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IdDevicesPair] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OrderPath' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [OrderPath] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayDenied' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [RelayDenied] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayGranted' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [RelayGranted] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayGrantedExit' AND Object_ID = Object_ID(N'AuthenticationPathDevices')) ALTER TABLE [AuthenticationPathDevices] ADD [RelayGrantedExit] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Benefit') IS NULL
CREATE TABLE [Benefit] (
    [idBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'Benefit')) ALTER TABLE [Benefit] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'Benefit')) ALTER TABLE [Benefit] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'BioPhoto') IS NULL
CREATE TABLE [BioPhoto] (
    [idBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'BioPhoto')) ALTER TABLE [BioPhoto] ADD [deletedAt] datetime
 GO 
IF OBJECT_ID(N'Breaks') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BreakType' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [BreakType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountToRemoveLunchHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [CountToRemoveLunchHour] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Duration' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [Duration] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndOfBreak' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [EndOfBreak] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndOfBreakNextDay' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [EndOfBreakNextDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntryHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [EntryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntryHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [EntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exitHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [exitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExitHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [ExitHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedules' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [idSchedules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsDeleted' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [IsDeleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ProccessTimeAndMovs' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [ProccessTimeAndMovs] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartEntryHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartEntryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartEntryHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartEntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartExitHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartExitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartExitHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartExitHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartOfBreak' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartOfBreak] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartOfBreakNextDay' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StartOfBreakNextDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopEntryHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StopEntryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopEntryHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StopEntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopExitHour' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StopExitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopExitHourDate' AND Object_ID = Object_ID(N'Breaks')) ALTER TABLE [Breaks] ADD [StopExitHourDate] datetime
 GO 
IF OBJECT_ID(N'BreakType') IS NULL
CREATE TABLE [BreakType] (
    [idBreakType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [defaultDuration] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'defaultDuration' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [defaultDuration] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'BreakType')) ALTER TABLE [BreakType] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CanteenMenu') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowSelectIndividualPlates' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [allowSelectIndividualPlates] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dayOfWeekUntilAllowReservation' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [dayOfWeekUntilAllowReservation] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endTime' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [endTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minNumberDaysToMakeReservation' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [minNumberDaysToMakeReservation] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minNumberOfDaysToCancel' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [minNumberOfDaysToCancel] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onlyOnePlateType' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [onlyOnePlateType] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'reservationsNeedToBeInWeekBefore' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [reservationsNeedToBeInWeekBefore] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startTime' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [startTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CanteenMenu')) ALTER TABLE [CanteenMenu] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CanteenMenuPlates') IS NULL
CREATE TABLE [CanteenMenuPlates] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idCanteenMenu] uniqueidentifier,
    [idCanteenPlates] uniqueidentifier,
    [submenuNumber] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCanteenMenu' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [idCanteenMenu] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCanteenPlates' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [idCanteenPlates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'submenuNumber' AND Object_ID = Object_ID(N'CanteenMenuPlates')) ALTER TABLE [CanteenMenuPlates] ADD [submenuNumber] int DEFAULT 0
 GO 
IF OBJECT_ID(N'CanteenMenuReservations') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'canceled' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [canceled] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'checkIn' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [checkIn] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateCancel' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [dateCancel] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateCheckIn' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [dateCheckIn] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateReservation' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [dateReservation] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCanteenMenuPlates' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [idCanteenMenuPlates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendPhc' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [sendPhc] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CanteenMenuReservations')) ALTER TABLE [CanteenMenuReservations] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CanteenMovement') IS NULL
CREATE TABLE [CanteenMovement] (
    [idCanteenMovement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Date] datetime,
    [IdCanteenMovements] uniqueidentifier,
    [IdEmployees] uniqueidentifier,
    [TypeMovement] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'CanteenMovement')) ALTER TABLE [CanteenMovement] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCanteenMovements' AND Object_ID = Object_ID(N'CanteenMovement')) ALTER TABLE [CanteenMovement] ADD [IdCanteenMovements] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'CanteenMovement')) ALTER TABLE [CanteenMovement] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TypeMovement' AND Object_ID = Object_ID(N'CanteenMovement')) ALTER TABLE [CanteenMovement] ADD [TypeMovement] nvarchar(max)
 GO 
IF OBJECT_ID(N'CanteenPlates') IS NULL
CREATE TABLE [CanteenPlates] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCanteenPlatesType] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CanteenPlates')) ALTER TABLE [CanteenPlates] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CanteenPlates')) ALTER TABLE [CanteenPlates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCanteenPlatesType' AND Object_ID = Object_ID(N'CanteenPlates')) ALTER TABLE [CanteenPlates] ADD [idCanteenPlatesType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CanteenPlates')) ALTER TABLE [CanteenPlates] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CanteenPlates')) ALTER TABLE [CanteenPlates] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CanteenPlatesType') IS NULL
CREATE TABLE [CanteenPlatesType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFather] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CanteenPlatesType')) ALTER TABLE [CanteenPlatesType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CanteenPlatesType')) ALTER TABLE [CanteenPlatesType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFather' AND Object_ID = Object_ID(N'CanteenPlatesType')) ALTER TABLE [CanteenPlatesType] ADD [idFather] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CanteenPlatesType')) ALTER TABLE [CanteenPlatesType] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CanteenPlatesType')) ALTER TABLE [CanteenPlatesType] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CardProfile') IS NULL
CREATE TABLE [CardProfile] (
    [idCardProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [description] nvarchar(max),
    [name] nvarchar(max),
    [unitprice] decimal(18, 4) DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'CardProfile')) ALTER TABLE [CardProfile] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'CardProfile')) ALTER TABLE [CardProfile] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CardProfile')) ALTER TABLE [CardProfile] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'unitprice' AND Object_ID = Object_ID(N'CardProfile')) ALTER TABLE [CardProfile] ADD [unitprice] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'CareerFunction') IS NULL
CREATE TABLE [CareerFunction] (
    [idCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'CareerFunction')) ALTER TABLE [CareerFunction] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CareerFunction')) ALTER TABLE [CareerFunction] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CareerFunction')) ALTER TABLE [CareerFunction] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CareerFunction')) ALTER TABLE [CareerFunction] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CareerFunction')) ALTER TABLE [CareerFunction] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ChatAiMessage') IS NULL
CREATE TABLE [ChatAiMessage] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployee] uniqueidentifier,
    [SendDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'ChatAiMessage')) ALTER TABLE [ChatAiMessage] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'ChatAiMessage')) ALTER TABLE [ChatAiMessage] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SendDate' AND Object_ID = Object_ID(N'ChatAiMessage')) ALTER TABLE [ChatAiMessage] ADD [SendDate] datetime
 GO 
IF OBJECT_ID(N'ChatAttachments') IS NULL
CREATE TABLE [ChatAttachments] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [FileBytes] varbinary(max),
    [FileName] nvarchar(max),
    [FileSize] int DEFAULT 0,
    [FileType] nvarchar(max),
    [IdChatMessages] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileBytes' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [FileBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileName' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [FileName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileSize' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [FileSize] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileType' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [FileType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdChatMessages' AND Object_ID = Object_ID(N'ChatAttachments')) ALTER TABLE [ChatAttachments] ADD [IdChatMessages] uniqueidentifier
 GO 
IF OBJECT_ID(N'ChatConversationParticipants') IS NULL
CREATE TABLE [ChatConversationParticipants] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [IdChatConversations] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [IsAdmin] bit DEFAULT 0,
    [JoinDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdChatConversations' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [IdChatConversations] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsAdmin' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [IsAdmin] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'JoinDate' AND Object_ID = Object_ID(N'ChatConversationParticipants')) ALTER TABLE [ChatConversationParticipants] ADD [JoinDate] datetime
 GO 
IF OBJECT_ID(N'ChatConversations') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeeWhoCreated' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [idEmployeeWhoCreated] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsGroup' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [IsGroup] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastMessageAt' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [lastMessageAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'ChatConversations')) ALTER TABLE [ChatConversations] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'ChatMessageReads') IS NULL
CREATE TABLE [ChatMessageReads] (
    [idChatMessageReads] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [id] uniqueidentifier,
    [IdChatMessages] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [ReadAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ChatMessageReads')) ALTER TABLE [ChatMessageReads] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'ChatMessageReads')) ALTER TABLE [ChatMessageReads] ADD [id] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdChatMessages' AND Object_ID = Object_ID(N'ChatMessageReads')) ALTER TABLE [ChatMessageReads] ADD [IdChatMessages] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'ChatMessageReads')) ALTER TABLE [ChatMessageReads] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ReadAt' AND Object_ID = Object_ID(N'ChatMessageReads')) ALTER TABLE [ChatMessageReads] ADD [ReadAt] datetime
 GO 
IF OBJECT_ID(N'ChatMessages') IS NULL
CREATE TABLE [ChatMessages] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Content] nvarchar(max),
    [deletedAt] datetime,
    [IdChatConversations] uniqueidentifier,
    [idEmployeeWhoSent] uniqueidentifier,
    [sendDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Content' AND Object_ID = Object_ID(N'ChatMessages')) ALTER TABLE [ChatMessages] ADD [Content] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ChatMessages')) ALTER TABLE [ChatMessages] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdChatConversations' AND Object_ID = Object_ID(N'ChatMessages')) ALTER TABLE [ChatMessages] ADD [IdChatConversations] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeeWhoSent' AND Object_ID = Object_ID(N'ChatMessages')) ALTER TABLE [ChatMessages] ADD [idEmployeeWhoSent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendDate' AND Object_ID = Object_ID(N'ChatMessages')) ALTER TABLE [ChatMessages] ADD [sendDate] datetime
 GO 
IF OBJECT_ID(N'CHECKINOUT') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CHECKTIME' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [CHECKTIME] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CHECKTYPE' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [CHECKTYPE] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'machine' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [machine] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Memoinfo' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [Memoinfo] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SENSORID' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [SENSORID] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'trated' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [trated] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'USERID' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [USERID] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VERIFYCODE' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [VERIFYCODE] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workcode' AND Object_ID = Object_ID(N'CHECKINOUT')) ALTER TABLE [CHECKINOUT] ADD [workcode] nvarchar(max)
 GO 
IF OBJECT_ID(N'City') IS NULL
CREATE TABLE [City] (
    [idCity] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCareerFunction] uniqueidentifier,
    [idContract] uniqueidentifier,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCareerFunction' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [idCareerFunction] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContract' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [idContract] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'City')) ALTER TABLE [City] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CloudService') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allEmployees' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [allEmployees] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'apiUrl' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [apiUrl] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyCode' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [companyCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dayOfMonth' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [dayOfMonth] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysToRepeat' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [daysToRepeat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fileName' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [fileName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCloudServiceType' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [idCloudServiceType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastRun' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [lastRun] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nextRun' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [nextRun] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberDaysBack' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [numberDaysBack] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oneTimePerMonth' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [oneTimePerMonth] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onlyFromLastExport' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [onlyFromLastExport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'repeat' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [repeat] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'repeatDuration' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [repeatDuration] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RepeatDurationDateTime' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [RepeatDurationDateTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'repeatTime' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [repeatTime] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sqlDatabase' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [sqlDatabase] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sqlInstance' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [sqlInstance] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sqlLogin' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [sqlLogin] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sqlPass' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [sqlPass] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'time' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [time] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeDateTime' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [TimeDateTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'timeToRepeat' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [timeToRepeat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeToRepeatDateTime' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [TimeToRepeatDateTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CloudService')) ALTER TABLE [CloudService] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CloudServiceEmployees') IS NULL
CREATE TABLE [CloudServiceEmployees] (
    [idCloudServiceEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCloudService] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CloudServiceEmployees')) ALTER TABLE [CloudServiceEmployees] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CloudServiceEmployees')) ALTER TABLE [CloudServiceEmployees] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCloudService' AND Object_ID = Object_ID(N'CloudServiceEmployees')) ALTER TABLE [CloudServiceEmployees] ADD [idCloudService] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'CloudServiceEmployees')) ALTER TABLE [CloudServiceEmployees] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'CloudServiceTask') IS NULL
CREATE TABLE [CloudServiceTask] (
    [idCloudServiceTask] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCloudService] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CloudServiceTask')) ALTER TABLE [CloudServiceTask] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CloudServiceTask')) ALTER TABLE [CloudServiceTask] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCloudService' AND Object_ID = Object_ID(N'CloudServiceTask')) ALTER TABLE [CloudServiceTask] ADD [idCloudService] uniqueidentifier
 GO 
IF OBJECT_ID(N'CloudServiceType') IS NULL
CREATE TABLE [CloudServiceType] (
    [idCloudServiceType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CloudServiceType')) ALTER TABLE [CloudServiceType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CloudServiceType')) ALTER TABLE [CloudServiceType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CloudServiceType')) ALTER TABLE [CloudServiceType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'CommandsDevices') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'COMMAND' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [COMMAND] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeviceName' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [DeviceName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'done' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [done] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCommandsDevicesType' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [idCommandsDevicesType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [idUsers] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastMessage' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [lastMessage] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'logMessage' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [logMessage] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CommandsDevices')) ALTER TABLE [CommandsDevices] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CommandsDevicesType') IS NULL
CREATE TABLE [CommandsDevicesType] (
    [idCommandsDevicesType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CommandsDevicesType')) ALTER TABLE [CommandsDevicesType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'CommandsGRPS') IS NULL
CREATE TABLE [CommandsGRPS] (
    [idCommandsGRPS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [COMMAND] nvarchar(max),
    [createdAt] datetime,
    [serialNumber] nvarchar(max),
    [STATE] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'COMMAND' AND Object_ID = Object_ID(N'CommandsGRPS')) ALTER TABLE [CommandsGRPS] ADD [COMMAND] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CommandsGRPS')) ALTER TABLE [CommandsGRPS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'serialNumber' AND Object_ID = Object_ID(N'CommandsGRPS')) ALTER TABLE [CommandsGRPS] ADD [serialNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'STATE' AND Object_ID = Object_ID(N'CommandsGRPS')) ALTER TABLE [CommandsGRPS] ADD [STATE] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCommandsGRPS' AND Object_ID = Object_ID(N'CommandsGRPS')) ALTER TABLE [CommandsGRPS] ADD [idCommandsGRPS] uniqueidentifier DEFAULT NEWID()
 GO 
IF OBJECT_ID(N'CompensatoryBreakManualAdjustments') IS NULL
CREATE TABLE [CompensatoryBreakManualAdjustments] (
    [idcompensatorybreakmanualadjustments] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [balance] decimal(18, 4) DEFAULT 0,
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balance' AND Object_ID = Object_ID(N'CompensatoryBreakManualAdjustments')) ALTER TABLE [CompensatoryBreakManualAdjustments] ADD [balance] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CompensatoryBreakManualAdjustments')) ALTER TABLE [CompensatoryBreakManualAdjustments] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'CompensatoryBreakManualAdjustments')) ALTER TABLE [CompensatoryBreakManualAdjustments] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CompensatoryBreakManualAdjustments')) ALTER TABLE [CompensatoryBreakManualAdjustments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'CompensatoryBreakManualAdjustments')) ALTER TABLE [CompensatoryBreakManualAdjustments] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'ConstructionCostCenter') IS NULL
CREATE TABLE [ConstructionCostCenter] (
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ConstructionCostCenter')) ALTER TABLE [ConstructionCostCenter] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'ConstructionCostCenter')) ALTER TABLE [ConstructionCostCenter] ADD [idCostCenter] uniqueidentifier
 GO 
IF OBJECT_ID(N'ConstructionDevices') IS NULL
CREATE TABLE [ConstructionDevices] (
    [idConstructionDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [beginDate] datetime,
    [createdAt] datetime,
    [deletedAt] datetime,
    [endDate] datetime,
    [idConstructions] uniqueidentifier,
    [idDevices] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'beginDate' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [beginDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idConstructions' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [idConstructions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'ConstructionDevices')) ALTER TABLE [ConstructionDevices] ADD [idDevices] uniqueidentifier
 GO 
IF OBJECT_ID(N'ConstructionEmployees') IS NULL
CREATE TABLE [ConstructionEmployees] (
    [idConstructionEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idConstructions] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ConstructionEmployees')) ALTER TABLE [ConstructionEmployees] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ConstructionEmployees')) ALTER TABLE [ConstructionEmployees] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idConstructions' AND Object_ID = Object_ID(N'ConstructionEmployees')) ALTER TABLE [ConstructionEmployees] ADD [idConstructions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'ConstructionEmployees')) ALTER TABLE [ConstructionEmployees] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'Constructions') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'beginDate' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [beginDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'place' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [place] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Constructions')) ALTER TABLE [Constructions] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Contingent') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'calcValues' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [calcValues] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysOrHours' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [daysOrHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fixedValue' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [fixedValue] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsOfficialHoliday' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [IsOfficialHoliday] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isTravelBreak' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [isTravelBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'period' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [period] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Contingent')) ALTER TABLE [Contingent] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Contracts') IS NULL
CREATE TABLE [Contracts] (
    [idContract] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ContractType] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ContractType' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [ContractType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContract' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [idContract] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Contracts')) ALTER TABLE [Contracts] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CostCenter') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Abbreviation' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [Abbreviation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Centro' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [Centro] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CostCenterParentId' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [CostCenterParentId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FatherId' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [FatherId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idParent' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [idParent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'CostCenter')) ALTER TABLE [CostCenter] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'CountPeople') IS NULL
CREATE TABLE [CountPeople] (
    [idCountPeople] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [entryValue] int DEFAULT 0,
    [exitValue] int DEFAULT 0,
    [idDevices] uniqueidentifier,
    [registerDate] datetime,
    [typeRegister] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entryValue' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [entryValue] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exitValue' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [exitValue] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'registerDate' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [registerDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeRegister' AND Object_ID = Object_ID(N'CountPeople')) ALTER TABLE [CountPeople] ADD [typeRegister] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Country') IS NULL
CREATE TABLE [Country] (
    [idCountry] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Country')) ALTER TABLE [Country] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Country')) ALTER TABLE [Country] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Country')) ALTER TABLE [Country] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Country')) ALTER TABLE [Country] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'DashboardRoleLayout') IS NULL
CREATE TABLE [DashboardRoleLayout] (
    [idDashboardRoleLayout] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AllowUserChange] bit DEFAULT 0,
    [CreatedAt] datetime,
    [DashboardKey] nvarchar(max),
    [IdRoles] uniqueidentifier,
    [LayoutJson] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowUserChange' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [AllowUserChange] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DashboardKey' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [DashboardKey] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRoles' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [IdRoles] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LayoutJson' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [LayoutJson] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'DashboardRoleLayout')) ALTER TABLE [DashboardRoleLayout] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'DBLog') IS NULL
CREATE TABLE [DBLog] (
    [description] nvarchar(max),
    [last_upd] datetime,
    [upd_by] nvarchar(max),
    [version] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'DBLog')) ALTER TABLE [DBLog] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'last_upd' AND Object_ID = Object_ID(N'DBLog')) ALTER TABLE [DBLog] ADD [last_upd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'upd_by' AND Object_ID = Object_ID(N'DBLog')) ALTER TABLE [DBLog] ADD [upd_by] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'version' AND Object_ID = Object_ID(N'DBLog')) ALTER TABLE [DBLog] ADD [version] nvarchar(max)
 GO 
IF OBJECT_ID(N'DBVersion') IS NULL
CREATE TABLE [DBVersion] (
    [version] nvarchar(max),
    [app] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'version' AND Object_ID = Object_ID(N'DBVersion')) ALTER TABLE [DBVersion] ADD [version] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'app' AND Object_ID = Object_ID(N'DBVersion')) ALTER TABLE [DBVersion] ADD [app] nvarchar(max)
 GO 
IF OBJECT_ID(N'Department') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Abbreviation' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [Abbreviation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'css' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [css] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FatherDescription' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [FatherDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FatherId' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [FatherId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCompany' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [IdCompany] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCostCenter' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [IdCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFather' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [idFather] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ParentId' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [ParentId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [Status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdateDate' AND Object_ID = Object_ID(N'Department')) ALTER TABLE [Department] ADD [UpdateDate] datetime
 GO 
IF OBJECT_ID(N'DepartmentHistory') IS NULL
CREATE TABLE [DepartmentHistory] (
    [endDate] datetime,
    [idDepartment] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [startDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'DepartmentHistory')) ALTER TABLE [DepartmentHistory] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'DepartmentHistory')) ALTER TABLE [DepartmentHistory] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'DepartmentHistory')) ALTER TABLE [DepartmentHistory] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'DepartmentHistory')) ALTER TABLE [DepartmentHistory] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'DeviceAlert') IS NULL
CREATE TABLE [DeviceAlert] (
    [date] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idDevice] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'DeviceAlert')) ALTER TABLE [DeviceAlert] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DeviceAlert')) ALTER TABLE [DeviceAlert] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'DeviceAlert')) ALTER TABLE [DeviceAlert] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevice' AND Object_ID = Object_ID(N'DeviceAlert')) ALTER TABLE [DeviceAlert] ADD [idDevice] uniqueidentifier
 GO 
IF OBJECT_ID(N'DeviceEvents') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardNo' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [cardNo] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deviceRecordIndex' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [deviceRecordIndex] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorID' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [doorID] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'eventAddr' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [eventAddr] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'eventCode' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [eventCode] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'eventTime' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [eventTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'inOutStatus' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [inOutStatus] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maskFlag' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [maskFlag] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PIN' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [PIN] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'source' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [source] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'temperature' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [temperature] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'verifyType' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [verifyType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workcode' AND Object_ID = Object_ID(N'DeviceEvents')) ALTER TABLE [DeviceEvents] ADD [workcode] nvarchar(max)
 GO 
IF OBJECT_ID(N'Devices') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddHoursInDaylightSavings' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [AddHoursInDaylightSavings] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllMovsTimeAndAccess' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [AllMovsTimeAndAccess] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AnvizMode' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [AnvizMode] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CommunicationLogin' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [CommunicationLogin] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CommunicationPassword' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [CommunicationPassword] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'defaultTimeZones' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [defaultTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeleteMovimentsAfterImport' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [DeleteMovimentsAfterImport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeviceTimeZone' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [DeviceTimeZone] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Enable' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [Enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Ethernet' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [Ethernet] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExclusiveTaskDevice' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [ExclusiveTaskDevice] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FleetActive' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [FleetActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FleetImei' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [FleetImei] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FleetPassword' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [FleetPassword] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FleetURL' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [FleetURL] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FleetUsername' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [FleetUsername] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'GprsPort' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [GprsPort] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenterAffectation' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [idCostCenterAffectation] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesTypeBrand' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IdDevicesTypeBrand] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesTypeModel' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IdDevicesTypeModel] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ImportFaces' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [ImportFaces] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ImportFingerPrints' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [ImportFingerPrints] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ipAddress' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [ipAddress] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsAccessDevice' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IsAccessDevice] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsAdms' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IsAdms] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsGPRS' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IsGPRS] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsIntegrated' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IsIntegrated] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsTimeDevice' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [IsTimeDevice] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastCommunication' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [lastCommunication] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastEmailSend' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [lastEmailSend] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'location' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [location] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NeedCardConversion' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [NeedCardConversion] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NeedSentTwoCards' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [NeedSentTwoCards] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NodeId' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [NodeId] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberToAddTwoCards' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [NumberToAddTwoCards] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Password' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [Password] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Port' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [Port] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PortNumber' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [PortNumber] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pushVersion' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [pushVersion] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'serialNumber' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [serialNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SupremaMode' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [SupremaMode] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeAndAccessMovementDefinedInDevice' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [TimeAndAccessMovementDefinedInDevice] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimerInterval' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [TimerInterval] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimezonePushDevices' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [TimezonePushDevices] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [type] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UseGroups' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [UseGroups] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValueAddInSummerTime' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [ValueAddInSummerTime] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'versionFingerPrint' AND Object_ID = Object_ID(N'Devices')) ALTER TABLE [Devices] ADD [versionFingerPrint] nvarchar(max)
 GO 
IF OBJECT_ID(N'DevicesEc16FloorConfigurations') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DoorDriverTime' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [DoorDriverTime] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DoorKeepOpenTimeZone' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [DoorKeepOpenTimeZone] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FloorName' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [FloorName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'floorNumber' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [floorNumber] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTimeZones' AND Object_ID = Object_ID(N'DevicesEc16FloorConfigurations')) ALTER TABLE [DevicesEc16FloorConfigurations] ADD [IdTimeZones] uniqueidentifier
 GO 
IF OBJECT_ID(N'DevicesInbioConfigurations') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CloseReverseLock' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [CloseReverseLock] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorName' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [doorName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorNumber' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [doorNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DuressPassword' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [DuressPassword] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmergencyPassword' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [EmergencyPassword] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntryOrExit' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [EntryOrExit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTimeZones' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [IdTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsAccessDoor' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [IsAccessDoor] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsTimeDoor' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [IsTimeDoor] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LockOpenDuration' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [LockOpenDuration] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PunchInterval' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [PunchInterval] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayDevicesEntry' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [RelayDevicesEntry] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RelayDevicesExit' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [RelayDevicesExit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SensorType' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [SensorType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StatusDelay' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [StatusDelay] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VerifyMode' AND Object_ID = Object_ID(N'DevicesInbioConfigurations')) ALTER TABLE [DevicesInbioConfigurations] ADD [VerifyMode] nvarchar(max)
 GO 
IF OBJECT_ID(N'DevicesType') IS NULL
CREATE TABLE [DevicesType] (
    [idDevicesType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'DevicesType')) ALTER TABLE [DevicesType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DevicesType')) ALTER TABLE [DevicesType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'DevicesType')) ALTER TABLE [DevicesType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'DevicesTypeBrand') IS NULL
CREATE TABLE [DevicesTypeBrand] (
    [idDevicesTypeBrand] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'DevicesTypeBrand')) ALTER TABLE [DevicesTypeBrand] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DevicesTypeBrand')) ALTER TABLE [DevicesTypeBrand] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'DevicesTypeBrand')) ALTER TABLE [DevicesTypeBrand] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'DevicesTypeModel') IS NULL
CREATE TABLE [DevicesTypeModel] (
    [idDevicesTypeModel] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [ImageUrl] nvarchar(max),
    [name] nvarchar(max),
    [deviceType] bit DEFAULT 0,
    [idDevicesTypeBrand] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DevicesTypeModel')) ALTER TABLE [DevicesTypeModel] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ImageUrl' AND Object_ID = Object_ID(N'DevicesTypeModel')) ALTER TABLE [DevicesTypeModel] ADD [ImageUrl] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'DevicesTypeModel')) ALTER TABLE [DevicesTypeModel] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deviceType' AND Object_ID = Object_ID(N'DevicesTypeModel')) ALTER TABLE [DevicesTypeModel] ADD [deviceType] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevicesTypeBrand' AND Object_ID = Object_ID(N'DevicesTypeModel')) ALTER TABLE [DevicesTypeModel] ADD [idDevicesTypeBrand] uniqueidentifier
 GO 
IF OBJECT_ID(N'Documents') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DocumentBytes' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [DocumentBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expirationDate' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [expirationDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDocumentsType' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [idDocumentsType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Path' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [Path] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Documents')) ALTER TABLE [Documents] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'DocumentsType') IS NULL
CREATE TABLE [DocumentsType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'DocumentsType')) ALTER TABLE [DocumentsType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'DocumentsType')) ALTER TABLE [DocumentsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'DocumentsType')) ALTER TABLE [DocumentsType] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'DocumentsType')) ALTER TABLE [DocumentsType] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmailTemplates') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BodyHtml' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [BodyHtml] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmailTemplate' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [idEmailTemplate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isActive' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [isActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Subject' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [Subject] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'templateType' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [templateType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmailTemplates')) ALTER TABLE [EmailTemplates] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeAbsences') IS NULL
CREATE TABLE [EmployeeAbsences] (
    [deletedAt] datetime,
    [idAbsences] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeAbsences')) ALTER TABLE [EmployeeAbsences] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAbsences' AND Object_ID = Object_ID(N'EmployeeAbsences')) ALTER TABLE [EmployeeAbsences] ADD [idAbsences] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeAbsences')) ALTER TABLE [EmployeeAbsences] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeAbsences')) ALTER TABLE [EmployeeAbsences] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeBenefit') IS NULL
CREATE TABLE [EmployeeBenefit] (
    [idEmployeeBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdBenefit] uniqueidentifier,
    [IdEmployee] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeeBenefit')) ALTER TABLE [EmployeeBenefit] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdBenefit' AND Object_ID = Object_ID(N'EmployeeBenefit')) ALTER TABLE [EmployeeBenefit] ADD [IdBenefit] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'EmployeeBenefit')) ALTER TABLE [EmployeeBenefit] ADD [IdEmployee] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeCareerFunction') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCareerFunction' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [idCareerFunction] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContract' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [idContract] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsPromotion' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [IsPromotion] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'EmployeeCareerFunction')) ALTER TABLE [EmployeeCareerFunction] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeContract') IS NULL
CREATE TABLE [EmployeeContract] (
    [idEmployeeContract] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [endDate] datetime,
    [idContract] uniqueidentifier,
    [idEmployee] uniqueidentifier,
    [startDate] datetime,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContract' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [idContract] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'EmployeeContract')) ALTER TABLE [EmployeeContract] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeMonthBalance') IS NULL
CREATE TABLE [EmployeeMonthBalance] (
    [idEmployeeMonthBalance] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Balance] int DEFAULT 0,
    [IdEmployees] uniqueidentifier,
    [Month] int DEFAULT 0,
    [Year] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Balance' AND Object_ID = Object_ID(N'EmployeeMonthBalance')) ALTER TABLE [EmployeeMonthBalance] ADD [Balance] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'EmployeeMonthBalance')) ALTER TABLE [EmployeeMonthBalance] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Month' AND Object_ID = Object_ID(N'EmployeeMonthBalance')) ALTER TABLE [EmployeeMonthBalance] ADD [Month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Year' AND Object_ID = Object_ID(N'EmployeeMonthBalance')) ALTER TABLE [EmployeeMonthBalance] ADD [Year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeeOperationalSkill') IS NULL
CREATE TABLE [EmployeeOperationalSkill] (
    [idEmployeeOperationalSkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dateEnd] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idOperationalRequirements] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateEnd' AND Object_ID = Object_ID(N'EmployeeOperationalSkill')) ALTER TABLE [EmployeeOperationalSkill] ADD [dateEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeOperationalSkill')) ALTER TABLE [EmployeeOperationalSkill] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeOperationalSkill')) ALTER TABLE [EmployeeOperationalSkill] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idOperationalRequirements' AND Object_ID = Object_ID(N'EmployeeOperationalSkill')) ALTER TABLE [EmployeeOperationalSkill] ADD [idOperationalRequirements] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeProfile') IS NULL
CREATE TABLE [EmployeeProfile] (
    [idEmployeeProfile] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dataEnd] datetime,
    [dataInit] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idProfile] uniqueidentifier,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dataEnd' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [dataEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dataInit' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [dataInit] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idProfile' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [idProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeeProfile')) ALTER TABLE [EmployeeProfile] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeResponsibility') IS NULL
CREATE TABLE [EmployeeResponsibility] (
    [idEmployeeResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployee] uniqueidentifier,
    [IdResponsibility] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeeResponsibility')) ALTER TABLE [EmployeeResponsibility] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'EmployeeResponsibility')) ALTER TABLE [EmployeeResponsibility] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdResponsibility' AND Object_ID = Object_ID(N'EmployeeResponsibility')) ALTER TABLE [EmployeeResponsibility] ADD [IdResponsibility] uniqueidentifier
 GO 
IF OBJECT_ID(N'Employees') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'A1' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [A1] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'activeDirName' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [activeDirName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'address' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [address] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowAllDocumentsType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [AllowAllDocumentsType] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowAllTasks' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [AllowAllTasks] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowAllZones' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [AllowAllZones] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Auxiliar' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Auxiliar] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'bloodType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [bloodType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'City' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [City] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyEmail' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [companyEmail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyMobilePhone' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [companyMobilePhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompanyName' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [CompanyName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [companyNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyPhone' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [companyPhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Country' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Country] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateBirth' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [dateBirth] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Deficiency' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Deficiency] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deleted' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [deleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dependenceNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [dependenceNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deviceName' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [deviceName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deviceNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [deviceNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'devicePrivilege' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [devicePrivilege] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DifferentPackageHoursConfigurations' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [DifferentPackageHoursConfigurations] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'differentParameters' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [differentParameters] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DifferentTypeExtraHours' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [DifferentTypeExtraHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Dislocated' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Dislocated] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyName1' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [emergencyName1] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyName2' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [emergencyName2] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyPhone1' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [emergencyPhone1] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyPhone2' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [emergencyPhone2] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeeGroup' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [employeeGroup] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeeGroupDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [employeeGroupDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmployeeSubgroup' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [EmployeeSubgroup] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmployeeSubgroupDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [EmployeeSubgroupDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exitDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [exitDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExternalId' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [ExternalId] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fiscalNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [fiscalNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedCostCenter' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [FixedCostCenter] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'gender' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [gender] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'GenerateRandomQrcode' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [GenerateRandomQrcode] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasAccess' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [hasAccess] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursPackage' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [HoursPackage] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HumanResourcesArea' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [HumanResourcesArea] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HumanResourcesAreaDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [HumanResourcesAreaDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HumanResourcesSubarea' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [HumanResourcesSubarea] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HumanResourcesSubareaDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [HumanResourcesSubareaDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAcademicDegree' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [idAcademicDegree] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCompany' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IdCompany] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCostCenter' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IdCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeePreferences' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [idEmployeePreferences] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'identityTicket' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [identityTicket] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'identityTicketCity' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [identityTicketCity] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'identityTicketDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [identityTicketDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdLeaveType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IdLeaveType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idProfile' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [idProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSuperior' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [idSuperior] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IgnoreExtraHours' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IgnoreExtraHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IgnoreHolidays' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [IgnoreHolidays] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imported' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [imported] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'initials' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [initials] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InsuranceCompany' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [InsuranceCompany] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InsuranceEndDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [InsuranceEndDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InsurancePolicy' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [InsurancePolicy] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InsuranceStartDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [InsuranceStartDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InsuranceType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [InsuranceType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isDeceased' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [isDeceased] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isPensioner' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [isPensioner] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'joinDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [joinDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LunchAllowed' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [LunchAllowed] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LunchEntryAllowed' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [LunchEntryAllowed] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maritalStatus' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [maritalStatus] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Measure' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Measure] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MeasureDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [MeasureDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minWeekHours' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [minWeekHours] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Nationality' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Nationality] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nib' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [nib] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Nib2' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Nib2] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Nib3' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Nib3] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Nib4' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Nib4] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Notes' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Notes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberProfessionalSituation' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [NumberProfessionalSituation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oldEmployee' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [oldEmployee] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'passportCountry' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [passportCountry] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'passportNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [passportNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'password' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [password] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personalEmail' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [personalEmail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personalHousePhone' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [personalHousePhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personalMobilePhone' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [personalMobilePhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PharmaceuticalAssociationProfessionalCard' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [PharmaceuticalAssociationProfessionalCard] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PharmaceuticalAssociationRegistrationNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [PharmaceuticalAssociationRegistrationNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'photo' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [photo] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PhotoUrl' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [PhotoUrl] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'position' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [position] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PositionDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [PositionDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'postalCode' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [postalCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'price' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [price] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ProcessingArea' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [ProcessingArea] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ProcessingAreaDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [ProcessingAreaDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Profession' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [Profession] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ProfessionalSituation' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [ProfessionalSituation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ProfessionDescription' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [ProfessionDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PublicFunctionJoinDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [PublicFunctionJoinDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quadro' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [quadro] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'recicleDate' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [recicleDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RemoveLunchHour' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [RemoveLunchHour] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RemoveLunchHourWithoutMoviments' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [RemoveLunchHourWithoutMoviments] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'rhEmployeeNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [rhEmployeeNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'showdata' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [showdata] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'socialSecurity' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [socialSecurity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TypeID1' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [TypeID1] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TypeID2' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [TypeID2] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeOfApproval' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [typeOfApproval] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'vigilantNumber' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [vigilantNumber] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WorkCity' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [WorkCity] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [workType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'YearVacationDays' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [YearVacationDays] tinyint DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'needConfirmData' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [needConfirmData] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'syncDatabase' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [syncDatabase] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementDifferentValue' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [taskManagementDifferentValue] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexType' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [taskManagementIndexType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexValue' AND Object_ID = Object_ID(N'Employees')) ALTER TABLE [Employees] ADD [taskManagementIndexValue] int DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeesAlerts') IS NULL
CREATE TABLE [EmployeesAlerts] (
    [idEmployeesAlerts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idAlerts] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [lastProcess] datetime,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAlerts' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [idAlerts] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastProcess' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [lastProcess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesAlerts')) ALTER TABLE [EmployeesAlerts] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesAutomaticInsOuts') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AccordingToSchedule' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [AccordingToSchedule] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddBreakMovements' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [AddBreakMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddEntryExitMovements' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [AddEntryExitMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BeginDate' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [BeginDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DaysToRepeat' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [DaysToRepeat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastRun' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [lastRun] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MovimentType' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [MovimentType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OnlyAddIfHaveMovements' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [OnlyAddIfHaveMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RandomTime' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [RandomTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'time' AND Object_ID = Object_ID(N'EmployeesAutomaticInsOuts')) ALTER TABLE [EmployeesAutomaticInsOuts] ADD [time] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesBioPhoto') IS NULL
CREATE TABLE [EmployeesBioPhoto] (
    [idEmployeesBioPhoto] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idBioPhoto] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesBioPhoto')) ALTER TABLE [EmployeesBioPhoto] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idBioPhoto' AND Object_ID = Object_ID(N'EmployeesBioPhoto')) ALTER TABLE [EmployeesBioPhoto] ADD [idBioPhoto] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesBioPhoto')) ALTER TABLE [EmployeesBioPhoto] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesComplaints') IS NULL
CREATE TABLE [EmployeesComplaints] (
    [idEmployeesComplaints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesComplaints')) ALTER TABLE [EmployeesComplaints] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'EmployeesComplaints')) ALTER TABLE [EmployeesComplaints] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesComplaints')) ALTER TABLE [EmployeesComplaints] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesComplaints')) ALTER TABLE [EmployeesComplaints] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'value' AND Object_ID = Object_ID(N'EmployeesComplaints')) ALTER TABLE [EmployeesComplaints] ADD [value] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesContingent') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CalcValues' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [CalcValues] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysOrHours' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [daysOrHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedValue' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [FixedValue] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContingent' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [idContingent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Period' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [Period] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeesContingent')) ALTER TABLE [EmployeesContingent] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'EmployeesContingentValues') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balanceDays' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [balanceDays] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balanceHours' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [balanceHours] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContingent' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [idContingent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesContingent' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [idEmployeesContingent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'manual' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [manual] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'usedDays' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [usedDays] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'usedHours' AND Object_ID = Object_ID(N'EmployeesContingentValues')) ALTER TABLE [EmployeesContingentValues] ADD [usedHours] float DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeesCostCenter') IS NULL
CREATE TABLE [EmployeesCostCenter] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'EmployeesCostCenter')) ALTER TABLE [EmployeesCostCenter] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesCostCenter')) ALTER TABLE [EmployeesCostCenter] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'EmployeesCostCenter')) ALTER TABLE [EmployeesCostCenter] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesCostCenter')) ALTER TABLE [EmployeesCostCenter] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesCostCenterAllocation') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [id] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'manualChange' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [manualChange] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'percentage' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [percentage] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeesCostCenterAllocation')) ALTER TABLE [EmployeesCostCenterAllocation] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'EmployeesDataChanged') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [idUsers] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OldValue' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [OldValue] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'value' AND Object_ID = Object_ID(N'EmployeesDataChanged')) ALTER TABLE [EmployeesDataChanged] ADD [value] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesDependencies') IS NULL
CREATE TABLE [EmployeesDependencies] (
    [deletedAt] datetime,
    [idEmployeesChild] uniqueidentifier,
    [idEmployeesParent] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesDependencies')) ALTER TABLE [EmployeesDependencies] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesChild' AND Object_ID = Object_ID(N'EmployeesDependencies')) ALTER TABLE [EmployeesDependencies] ADD [idEmployeesChild] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesParent' AND Object_ID = Object_ID(N'EmployeesDependencies')) ALTER TABLE [EmployeesDependencies] ADD [idEmployeesParent] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesDocumentsType') IS NULL
CREATE TABLE [EmployeesDocumentsType] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idDocumentsType] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesDocumentsType')) ALTER TABLE [EmployeesDocumentsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDocumentsType' AND Object_ID = Object_ID(N'EmployeesDocumentsType')) ALTER TABLE [EmployeesDocumentsType] ADD [idDocumentsType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesDocumentsType')) ALTER TABLE [EmployeesDocumentsType] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesFace') IS NULL
CREATE TABLE [EmployeesFace] (
    [idEmployeesFace] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFace] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesFace')) ALTER TABLE [EmployeesFace] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesFace')) ALTER TABLE [EmployeesFace] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFace' AND Object_ID = Object_ID(N'EmployeesFace')) ALTER TABLE [EmployeesFace] ADD [idFace] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesFaceVisibleLight') IS NULL
CREATE TABLE [EmployeesFaceVisibleLight] (
    [idEmployeesFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFaceVisibleLight] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesFaceVisibleLight')) ALTER TABLE [EmployeesFaceVisibleLight] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesFaceVisibleLight')) ALTER TABLE [EmployeesFaceVisibleLight] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFaceVisibleLight' AND Object_ID = Object_ID(N'EmployeesFaceVisibleLight')) ALTER TABLE [EmployeesFaceVisibleLight] ADD [idFaceVisibleLight] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesFingerPrint') IS NULL
CREATE TABLE [EmployeesFingerPrint] (
    [idEmployeesFingerPrint] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idFingerPrint] uniqueidentifier,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesFingerPrint')) ALTER TABLE [EmployeesFingerPrint] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesFingerPrint')) ALTER TABLE [EmployeesFingerPrint] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFingerPrint' AND Object_ID = Object_ID(N'EmployeesFingerPrint')) ALTER TABLE [EmployeesFingerPrint] ADD [idFingerPrint] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesFingerPrint')) ALTER TABLE [EmployeesFingerPrint] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesInGPRS') IS NULL
CREATE TABLE [EmployeesInGPRS] (
    [idEmployeesInGPRS] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesInGPRS')) ALTER TABLE [EmployeesInGPRS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesInGPRS')) ALTER TABLE [EmployeesInGPRS] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'EmployeesInGPRS')) ALTER TABLE [EmployeesInGPRS] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesInGPRS')) ALTER TABLE [EmployeesInGPRS] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesInMobileDevice') IS NULL
CREATE TABLE [EmployeesInMobileDevice] (
    [idEmployeesInMobileDevice] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idEmployees] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesInMobileDevice')) ALTER TABLE [EmployeesInMobileDevice] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesInMobileDevice')) ALTER TABLE [EmployeesInMobileDevice] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'EmployeesInMobileDevice')) ALTER TABLE [EmployeesInMobileDevice] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesInMobileDevice')) ALTER TABLE [EmployeesInMobileDevice] ADD [idEmployees] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeSkill') IS NULL
CREATE TABLE [EmployeeSkill] (
    [idEmployeeSkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateEnd] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [idSkill] uniqueidentifier,
    [recicleDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateEnd' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [dateEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSkill' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [idSkill] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'recicleDate' AND Object_ID = Object_ID(N'EmployeeSkill')) ALTER TABLE [EmployeeSkill] ADD [recicleDate] datetime
 GO 
IF OBJECT_ID(N'EmployeesNotAllowVacations') IS NULL
CREATE TABLE [EmployeesNotAllowVacations] (
    [idEmployeesNotAllowVacations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [EndDate] datetime,
    [idEmployees] uniqueidentifier,
    [startDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesNotAllowVacations')) ALTER TABLE [EmployeesNotAllowVacations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'EmployeesNotAllowVacations')) ALTER TABLE [EmployeesNotAllowVacations] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesNotAllowVacations')) ALTER TABLE [EmployeesNotAllowVacations] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeesNotAllowVacations')) ALTER TABLE [EmployeesNotAllowVacations] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'EmployeesPackageHours') IS NULL
CREATE TABLE [EmployeesPackageHours] (
    [idEmployeesPackageHours] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime,
    [Value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Value' AND Object_ID = Object_ID(N'EmployeesPackageHours')) ALTER TABLE [EmployeesPackageHours] ADD [Value] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesParameters') IS NULL
CREATE TABLE [EmployeesParameters] (
    [idEmployeesParameters] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime,
    [Value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Value' AND Object_ID = Object_ID(N'EmployeesParameters')) ALTER TABLE [EmployeesParameters] ADD [Value] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesPicture') IS NULL
CREATE TABLE [EmployeesPicture] (
    [idEmployeesPicture] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageBytes' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [imageBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageName' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [imageName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesPicture')) ALTER TABLE [EmployeesPicture] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesProofOfLife') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateNextProofOfLife' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [dateNextProofOfLife] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateProofOfLife' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [dateProofOfLife] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateRealProofOfLife' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [dateRealProofOfLife] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Notes' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [Notes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'valid' AND Object_ID = Object_ID(N'EmployeesProofOfLife')) ALTER TABLE [EmployeesProofOfLife] ADD [valid] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeesQRCode') IS NULL
CREATE TABLE [EmployeesQRCode] (
    [idEmployeesQRCode] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [generationDate] datetime,
    [idEmployees] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'generationDate' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [generationDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageBytes' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [imageBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageName' AND Object_ID = Object_ID(N'EmployeesQRCode')) ALTER TABLE [EmployeesQRCode] ADD [imageName] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesRfidCards') IS NULL
CREATE TABLE [EmployeesRfidCards] (
    [idEmployeesRfidCards] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idRfidCards] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesRfidCards')) ALTER TABLE [EmployeesRfidCards] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesRfidCards')) ALTER TABLE [EmployeesRfidCards] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRfidCards' AND Object_ID = Object_ID(N'EmployeesRfidCards')) ALTER TABLE [EmployeesRfidCards] ADD [idRfidCards] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesSalary') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'documentBytes' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [documentBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'documentName' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [documentName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSalaryType' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [idSalaryType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'value' AND Object_ID = Object_ID(N'EmployeesSalary')) ALTER TABLE [EmployeesSalary] ADD [value] nvarchar(max)
 GO 
IF OBJECT_ID(N'EmployeesScalesServices') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'percentage' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [percentage] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesScalesServices')) ALTER TABLE [EmployeesScalesServices] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesTaskManagement') IS NULL
CREATE TABLE [EmployeesTaskManagement] (
    [idEmployeesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idTaskManagement] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesTaskManagement')) ALTER TABLE [EmployeesTaskManagement] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesTaskManagement')) ALTER TABLE [EmployeesTaskManagement] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'EmployeesTaskManagement')) ALTER TABLE [EmployeesTaskManagement] ADD [idTaskManagement] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeesTaskManagementIndex') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexType' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [taskManagementIndexType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexValue' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [taskManagementIndexValue] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesTaskManagementIndex')) ALTER TABLE [EmployeesTaskManagementIndex] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesToDelete') IS NULL
CREATE TABLE [EmployeesToDelete] (
    [idEmployeesToDelete] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [number] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'EmployeesToDelete')) ALTER TABLE [EmployeesToDelete] ADD [number] int DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeesTypeExtraHours') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndTime' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [EndTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'factor' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [factor] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTypeExtraHours' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [idTypeExtraHours] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsByPeriod' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [IsByPeriod] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberHours' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [numberHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartTime' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [StartTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeesTypeExtraHours')) ALTER TABLE [EmployeesTypeExtraHours] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeSuperior') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesSuperior' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [idEmployeesSuperior] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'level' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [level] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeOfLevel' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [typeOfLevel] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TypeOfLevelString' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [TypeOfLevelString] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeeSuperior')) ALTER TABLE [EmployeeSuperior] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeesZones') IS NULL
CREATE TABLE [EmployeesZones] (
    [idEmployeesZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idZones] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeesZones')) ALTER TABLE [EmployeesZones] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeesZones')) ALTER TABLE [EmployeesZones] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idZones' AND Object_ID = Object_ID(N'EmployeesZones')) ALTER TABLE [EmployeesZones] ADD [idZones] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeTrainingTarget') IS NULL
CREATE TABLE [EmployeeTrainingTarget] (
    [idEmployeeTrainingTarget] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [RequiredMinutes] int DEFAULT 0,
    [year] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeTrainingTarget')) ALTER TABLE [EmployeeTrainingTarget] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'EmployeeTrainingTarget')) ALTER TABLE [EmployeeTrainingTarget] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RequiredMinutes' AND Object_ID = Object_ID(N'EmployeeTrainingTarget')) ALTER TABLE [EmployeeTrainingTarget] ADD [RequiredMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'EmployeeTrainingTarget')) ALTER TABLE [EmployeeTrainingTarget] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'EmployeeVacations') IS NULL
CREATE TABLE [EmployeeVacations] (
    [idEmployeeVacations] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idVacations] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeeVacations')) ALTER TABLE [EmployeeVacations] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeVacations')) ALTER TABLE [EmployeeVacations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeVacations')) ALTER TABLE [EmployeeVacations] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVacations' AND Object_ID = Object_ID(N'EmployeeVacations')) ALTER TABLE [EmployeeVacations] ADD [idVacations] uniqueidentifier
 GO 
IF OBJECT_ID(N'EmployeeWarnings') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateDownload' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [dateDownload] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateReaded' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [dateReaded] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'download' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [download] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarnings' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [idWarnings] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarningsDocuments' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [idWarningsDocuments] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'readed' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [readed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmployeeWarnings')) ALTER TABLE [EmployeeWarnings] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeWorkCity') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCity' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [idCity] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'EmployeeWorkCity')) ALTER TABLE [EmployeeWorkCity] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'EmployeeWorkRegime') IS NULL
CREATE TABLE [EmployeeWorkRegime] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EndDate] datetime,
    [IdEmployee] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [NumberDays] int DEFAULT 0,
    [PeriodType] int DEFAULT 0,
    [StartDate] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberDays' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [NumberDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PeriodType' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [PeriodType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDate' AND Object_ID = Object_ID(N'EmployeeWorkRegime')) ALTER TABLE [EmployeeWorkRegime] ADD [StartDate] datetime
 GO 
IF OBJECT_ID(N'EmpWorkFunctions') IS NULL
CREATE TABLE [EmpWorkFunctions] (
    [idEmpWorkFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [idEmployees] uniqueidentifier,
    [idWorkFunctions] uniqueidentifier,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'EmpWorkFunctions')) ALTER TABLE [EmpWorkFunctions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'EmpWorkFunctions')) ALTER TABLE [EmpWorkFunctions] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWorkFunctions' AND Object_ID = Object_ID(N'EmpWorkFunctions')) ALTER TABLE [EmpWorkFunctions] ADD [idWorkFunctions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'EmpWorkFunctions')) ALTER TABLE [EmpWorkFunctions] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Exceptions') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [code] int IDENTITY(1,1)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'comments' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [comments] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exceptionType' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [exceptionType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idException' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [idException] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMoviment' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [idMoviment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ignored' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [ignored] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'priority' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [priority] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'trated' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [trated] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'Exceptions')) ALTER TABLE [Exceptions] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'ExceptionType') IS NULL
CREATE TABLE [ExceptionType] (
    [idExceptionType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ExceptionType')) ALTER TABLE [ExceptionType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ExceptionType')) ALTER TABLE [ExceptionType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ExceptionType')) ALTER TABLE [ExceptionType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'ExpenseApprovals') IS NULL
CREATE TABLE [ExpenseApprovals] (
    [idExpenseApprovals] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [approvalDate] datetime,
    [ApprovalLevel] int DEFAULT 0,
    [approvalStatus] bit DEFAULT 0,
    [idEmployees] uniqueidentifier,
    [IdExpenses] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvalDate' AND Object_ID = Object_ID(N'ExpenseApprovals')) ALTER TABLE [ExpenseApprovals] ADD [approvalDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ApprovalLevel' AND Object_ID = Object_ID(N'ExpenseApprovals')) ALTER TABLE [ExpenseApprovals] ADD [ApprovalLevel] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvalStatus' AND Object_ID = Object_ID(N'ExpenseApprovals')) ALTER TABLE [ExpenseApprovals] ADD [approvalStatus] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'ExpenseApprovals')) ALTER TABLE [ExpenseApprovals] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdExpenses' AND Object_ID = Object_ID(N'ExpenseApprovals')) ALTER TABLE [ExpenseApprovals] ADD [IdExpenses] uniqueidentifier
 GO 
IF OBJECT_ID(N'ExpenseAttachment') IS NULL
CREATE TABLE [ExpenseAttachment] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [FileBytes] varbinary(max),
    [FileName] nvarchar(max),
    [IdExpenses] uniqueidentifier,
    [IsDeleted] bit DEFAULT 0,
    [IsNew] bit DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileBytes' AND Object_ID = Object_ID(N'ExpenseAttachment')) ALTER TABLE [ExpenseAttachment] ADD [FileBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileName' AND Object_ID = Object_ID(N'ExpenseAttachment')) ALTER TABLE [ExpenseAttachment] ADD [FileName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdExpenses' AND Object_ID = Object_ID(N'ExpenseAttachment')) ALTER TABLE [ExpenseAttachment] ADD [IdExpenses] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsDeleted' AND Object_ID = Object_ID(N'ExpenseAttachment')) ALTER TABLE [ExpenseAttachment] ADD [IsDeleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'ExpenseAttachment')) ALTER TABLE [ExpenseAttachment] ADD [IsNew] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'Expenses') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvalLevel' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [approvalLevel] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvedValue' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [approvedValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expectedPaymentDate' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [expectedPaymentDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idExpenseTypes' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [idExpenseTypes] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'paid' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [paid] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'requestDate' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [requestDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'requestedValue' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [requestedValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'Expenses')) ALTER TABLE [Expenses] ADD [status] int DEFAULT 0
 GO 
IF OBJECT_ID(N'ExpenseTypes') IS NULL
CREATE TABLE [ExpenseTypes] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ExpenseTypes')) ALTER TABLE [ExpenseTypes] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'ExportFieldCatalog') IS NULL
CREATE TABLE [ExportFieldCatalog] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [dataType] nvarchar(max),
    [deletedAt] datetime,
    [entityType] nvarchar(max),
    [fieldKey] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dataType' AND Object_ID = Object_ID(N'ExportFieldCatalog')) ALTER TABLE [ExportFieldCatalog] ADD [dataType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ExportFieldCatalog')) ALTER TABLE [ExportFieldCatalog] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entityType' AND Object_ID = Object_ID(N'ExportFieldCatalog')) ALTER TABLE [ExportFieldCatalog] ADD [entityType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fieldKey' AND Object_ID = Object_ID(N'ExportFieldCatalog')) ALTER TABLE [ExportFieldCatalog] ADD [fieldKey] nvarchar(max)
 GO 
IF OBJECT_ID(N'ExportModel') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entityType' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [entityType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FileNamePattern' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [FileNamePattern] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idExportModelGroup' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [idExportModelGroup] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'outputFormat' AND Object_ID = Object_ID(N'ExportModel')) ALTER TABLE [ExportModel] ADD [outputFormat] nvarchar(max)
 GO 
IF OBJECT_ID(N'ExportModelField') IS NULL
CREATE TABLE [ExportModelField] (
    [deletedAt] datetime,
    [fieldOrder] int DEFAULT 0,
    [idExportFieldCatalog] uniqueidentifier,
    [idExportModel] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ExportModelField')) ALTER TABLE [ExportModelField] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fieldOrder' AND Object_ID = Object_ID(N'ExportModelField')) ALTER TABLE [ExportModelField] ADD [fieldOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idExportFieldCatalog' AND Object_ID = Object_ID(N'ExportModelField')) ALTER TABLE [ExportModelField] ADD [idExportFieldCatalog] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idExportModel' AND Object_ID = Object_ID(N'ExportModelField')) ALTER TABLE [ExportModelField] ADD [idExportModel] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isActive' AND Object_ID = Object_ID(N'ExportModelField')) ALTER TABLE [ExportModelField] ADD [isActive] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'ExportModelGroup') IS NULL
CREATE TABLE [ExportModelGroup] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Category] nvarchar(max),
    [Description] nvarchar(max),
    [IsActive] bit DEFAULT 0,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Category' AND Object_ID = Object_ID(N'ExportModelGroup')) ALTER TABLE [ExportModelGroup] ADD [Category] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'ExportModelGroup')) ALTER TABLE [ExportModelGroup] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'ExportModelGroup')) ALTER TABLE [ExportModelGroup] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'ExportModelGroup')) ALTER TABLE [ExportModelGroup] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'ExtraHours') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateOfProccess' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [dateOfProccess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EffectiveQuantity' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [EffectiveQuantity] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTypeExtraHours' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [idTypeExtraHours] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTypeExtraHoursByCountry' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [IdTypeExtraHoursByCountry] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isManual' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [isManual] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Quantity' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [Quantity] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'QuantityDouble' AND Object_ID = Object_ID(N'ExtraHours')) ALTER TABLE [ExtraHours] ADD [QuantityDouble] float DEFAULT 0
 GO 
IF OBJECT_ID(N'Face') IS NULL
CREATE TABLE [Face] (
    [idFace] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DATA] nvarchar(max),
    [deletedAt] datetime,
    [tFID] nvarchar(max),
    [tSize] nvarchar(max),
    [tTMP] nvarchar(max),
    [tValid] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DATA' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [DATA] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tFID' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [tFID] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tSize' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [tSize] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tTMP' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [tTMP] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tValid' AND Object_ID = Object_ID(N'Face')) ALTER TABLE [Face] ADD [tValid] nvarchar(max)
 GO 
IF OBJECT_ID(N'FaceVisibleLight') IS NULL
CREATE TABLE [FaceVisibleLight] (
    [idFaceVisibleLight] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'FaceVisibleLight')) ALTER TABLE [FaceVisibleLight] ADD [deletedAt] datetime
 GO 
IF OBJECT_ID(N'FingerPrint') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'index' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [index] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'password' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [password] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'template' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [template] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'templateBytes' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [templateBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'FingerPrint')) ALTER TABLE [FingerPrint] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Functions') IS NULL
CREATE TABLE [Functions] (
    [idFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [idUsersFunctions] uniqueidentifier,
    [name] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Functions')) ALTER TABLE [Functions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Functions')) ALTER TABLE [Functions] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsersFunctions' AND Object_ID = Object_ID(N'Functions')) ALTER TABLE [Functions] ADD [idUsersFunctions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Functions')) ALTER TABLE [Functions] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'Functions')) ALTER TABLE [Functions] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'FunctionsRoles') IS NULL
CREATE TABLE [FunctionsRoles] (
    [idFunctionsRoles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFunctions] uniqueidentifier,
    [idRoles] uniqueidentifier,
    [system] bit DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'FunctionsRoles')) ALTER TABLE [FunctionsRoles] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'FunctionsRoles')) ALTER TABLE [FunctionsRoles] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFunctions' AND Object_ID = Object_ID(N'FunctionsRoles')) ALTER TABLE [FunctionsRoles] ADD [idFunctions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRoles' AND Object_ID = Object_ID(N'FunctionsRoles')) ALTER TABLE [FunctionsRoles] ADD [idRoles] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'system' AND Object_ID = Object_ID(N'FunctionsRoles')) ALTER TABLE [FunctionsRoles] ADD [system] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'Gates') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entryMinutes' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [entryMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exitMinutes' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [exitMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDeviceOpen' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [idDeviceOpen] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [idTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'openTime' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [openTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'relayOpen' AND Object_ID = Object_ID(N'Gates')) ALTER TABLE [Gates] ADD [relayOpen] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'GatesReaders') IS NULL
CREATE TABLE [GatesReaders] (
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idGates] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'GatesReaders')) ALTER TABLE [GatesReaders] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'GatesReaders')) ALTER TABLE [GatesReaders] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGates' AND Object_ID = Object_ID(N'GatesReaders')) ALTER TABLE [GatesReaders] ADD [idGates] uniqueidentifier
 GO 
IF OBJECT_ID(N'Groups') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DaillyEntries' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [DaillyEntries] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdResp' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [IdResp] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeekEntries' AND Object_ID = Object_ID(N'Groups')) ALTER TABLE [Groups] ADD [WeekEntries] int DEFAULT 0
 GO 
IF OBJECT_ID(N'GroupsAccessSchedules') IS NULL
CREATE TABLE [GroupsAccessSchedules] (
    [date] datetime,
    [deletedAt] datetime,
    [idTimeZones] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'GroupsAccessSchedules')) ALTER TABLE [GroupsAccessSchedules] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'GroupsAccessSchedules')) ALTER TABLE [GroupsAccessSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'GroupsAccessSchedules')) ALTER TABLE [GroupsAccessSchedules] ADD [idTimeZones] uniqueidentifier
 GO 
IF OBJECT_ID(N'GroupsEmployees') IS NULL
CREATE TABLE [GroupsEmployees] (
    [idGroupsEmployees] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idGroups] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroupsEmployees' AND Object_ID = Object_ID(N'GroupsEmployees')) ALTER TABLE [GroupsEmployees] ADD [idGroupsEmployees] uniqueidentifier NOT NULL DEFAULT NEWID()
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'GroupsEmployees')) ALTER TABLE [GroupsEmployees] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'GroupsEmployees')) ALTER TABLE [GroupsEmployees] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroups' AND Object_ID = Object_ID(N'GroupsEmployees')) ALTER TABLE [GroupsEmployees] ADD [idGroups] uniqueidentifier
 GO 
IF OBJECT_ID(N'GroupsVisitors') IS NULL
CREATE TABLE [GroupsVisitors] (
    [idGroupsVisitors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idGroups] uniqueidentifier,
    [idVisitors] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroupsVisitors' AND Object_ID = Object_ID(N'GroupsVisitors')) ALTER TABLE [GroupsVisitors] ADD [idGroupsVisitors] uniqueidentifier NOT NULL DEFAULT NEWID()
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'GroupsVisitors')) ALTER TABLE [GroupsVisitors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroups' AND Object_ID = Object_ID(N'GroupsVisitors')) ALTER TABLE [GroupsVisitors] ADD [idGroups] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'GroupsVisitors')) ALTER TABLE [GroupsVisitors] ADD [idVisitors] uniqueidentifier
 GO 
IF OBJECT_ID(N'Holidays') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fixed' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [fixed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'halfDay' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [halfDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'holidayCity' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [holidayCity] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'Holidays')) ALTER TABLE [Holidays] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'HoursPackage') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balance' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [balance] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BalanceHoursFormat' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [BalanceHoursFormat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'HoursPackage')) ALTER TABLE [HoursPackage] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'HoursPackageManualAdjustments') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balance' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [balance] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BalanceHoursFormat' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [BalanceHoursFormat] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'HoursPackageManualAdjustments')) ALTER TABLE [HoursPackageManualAdjustments] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'HoursPackageRealTime') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idType' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [idType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nMinutes' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [nMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'HoursPackageRealTime')) ALTER TABLE [HoursPackageRealTime] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'HoursPackageRealTimeResume') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idHoursPackageRealResume' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [idHoursPackageRealResume] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idType' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [idType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Total' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [Total] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'HoursPackageRealTimeResume')) ALTER TABLE [HoursPackageRealTimeResume] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'HoursPackageReasonsConfigurations') IS NULL
CREATE TABLE [HoursPackageReasonsConfigurations] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idReasons] uniqueidentifier,
    [name] nvarchar(max),
    [numberMinutes] int DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idReasons' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [idReasons] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberMinutes' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [numberMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'HoursPackageReasonsConfigurations')) ALTER TABLE [HoursPackageReasonsConfigurations] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'HoursPackageResume') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTypeHourPackageReal' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [idTypeHourPackageReal] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justificationByEmployee' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [justificationByEmployee] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'locked' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [locked] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'manual' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [manual] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'notesByEmployee' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [notesByEmployee] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Total' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [Total] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'totalManual' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [totalManual] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'HoursPackageResume')) ALTER TABLE [HoursPackageResume] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'JustificationLog') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'changeDate' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [changeDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUser' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [idUser] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justification' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [justification] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'JustificationLog')) ALTER TABLE [JustificationLog] ADD [type] int DEFAULT 0
 GO 
IF OBJECT_ID(N'LeaveType') IS NULL
CREATE TABLE [LeaveType] (
    [idLeaveType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Category] nvarchar(max),
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Category' AND Object_ID = Object_ID(N'LeaveType')) ALTER TABLE [LeaveType] ADD [Category] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'LeaveType')) ALTER TABLE [LeaveType] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'LprInfoReceived') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMoviments' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [idMoviments] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageBytes' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [imageBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageName' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [imageName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'plate' AND Object_ID = Object_ID(N'LprInfoReceived')) ALTER TABLE [LprInfoReceived] ADD [plate] nvarchar(max)
 GO 
IF OBJECT_ID(N'Machines') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'canWorkWithoutEmployee' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [canWorkWithoutEmployee] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'card' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [card] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'done' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [done] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'iconBytes' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [iconBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'iconName' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [iconName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesThatStarted' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [idEmployeesThatStarted] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [idSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nameDevice' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [nameDevice] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'price' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [price] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'serialNumber' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [serialNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Machines')) ALTER TABLE [Machines] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'MailBox') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesSuperior' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [idEmployeesSuperior] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'message' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [message] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'occurrenceDate' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [occurrenceDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'readed' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [readed] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeMailBox' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [typeMailBox] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MailBox')) ALTER TABLE [MailBox] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ManualSMS') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateConfirmation' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [dateConfirmation] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateSend' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [dateSend] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [deletedAt] datetime
IF EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'ManualSMS') AND system_type_id = 36) ALTER TABLE [ManualSMS] DROP COLUMN [id]
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [id] int
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesWhoReceived' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [idEmployeesWhoReceived] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesWhoSent' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [idEmployeesWhoSent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'message' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [message] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [number] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ManualSMS')) ALTER TABLE [ManualSMS] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ManualSMSResponses') IS NULL
CREATE TABLE [ManualSMSResponses] (
    [idManualSMSResponses] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [dateReceived] datetime,
    [deletedAt] datetime,
    [idManualSMS] uniqueidentifier,
    [message] nvarchar(max),
    [number] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateReceived' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [dateReceived] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idManualSMS' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [idManualSMS] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'message' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [message] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'ManualSMSResponses')) ALTER TABLE [ManualSMSResponses] ADD [number] nvarchar(max)
 GO 
IF OBJECT_ID(N'MaterialRequest') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMaterialRequestOptions' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [idMaterialRequestOptions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantity' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [quantity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'size' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [size] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MaterialRequest')) ALTER TABLE [MaterialRequest] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'MaterialRequestFiles') IS NULL
CREATE TABLE [MaterialRequestFiles] (
    [idMaterialRequestFiles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [fileBytes] varbinary(max),
    [fileName] nvarchar(max),
    [idMaterialRequest] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MaterialRequestFiles')) ALTER TABLE [MaterialRequestFiles] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MaterialRequestFiles')) ALTER TABLE [MaterialRequestFiles] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fileBytes' AND Object_ID = Object_ID(N'MaterialRequestFiles')) ALTER TABLE [MaterialRequestFiles] ADD [fileBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fileName' AND Object_ID = Object_ID(N'MaterialRequestFiles')) ALTER TABLE [MaterialRequestFiles] ADD [fileName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMaterialRequest' AND Object_ID = Object_ID(N'MaterialRequestFiles')) ALTER TABLE [MaterialRequestFiles] ADD [idMaterialRequest] uniqueidentifier
 GO 
IF OBJECT_ID(N'MaterialRequestMessages') IS NULL
CREATE TABLE [MaterialRequestMessages] (
    [idMaterialRequestMessages] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idMaterialRequest] uniqueidentifier,
    [message] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MaterialRequestMessages')) ALTER TABLE [MaterialRequestMessages] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MaterialRequestMessages')) ALTER TABLE [MaterialRequestMessages] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'MaterialRequestMessages')) ALTER TABLE [MaterialRequestMessages] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMaterialRequest' AND Object_ID = Object_ID(N'MaterialRequestMessages')) ALTER TABLE [MaterialRequestMessages] ADD [idMaterialRequest] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'message' AND Object_ID = Object_ID(N'MaterialRequestMessages')) ALTER TABLE [MaterialRequestMessages] ADD [message] nvarchar(max)
 GO 
IF OBJECT_ID(N'MaterialRequestOptions') IS NULL
CREATE TABLE [MaterialRequestOptions] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [enable] bit DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MaterialRequestOptions')) ALTER TABLE [MaterialRequestOptions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MaterialRequestOptions')) ALTER TABLE [MaterialRequestOptions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'MaterialRequestOptions')) ALTER TABLE [MaterialRequestOptions] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'MaterialRequestOptions')) ALTER TABLE [MaterialRequestOptions] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MaterialRequestOptions')) ALTER TABLE [MaterialRequestOptions] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'MonthSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day1' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day1] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day10' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day10] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day11' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day11] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day12' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day12] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day13' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day13] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day14' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day14] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day15' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day15] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day16' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day16] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day17' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day17] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day18' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day18] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day19' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day19] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day2' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day2] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day20' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day20] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day21' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day21] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day22' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day22] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day23' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day23] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day24' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day24] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day25' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day25] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day26' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day26] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day27' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day27] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day28' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day28] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day29' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day29] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day3' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day3] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day30' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day30] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day31' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day31] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day4' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day4] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day5' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day5] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day6' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day6] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day7' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day7] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day8' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day8] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day9' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Day9] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Month' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Year' AND Object_ID = Object_ID(N'MonthSchedules')) ALTER TABLE [MonthSchedules] ADD [Year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovementJustification') IS NULL
CREATE TABLE [MovementJustification] (
    [idMovementJustification] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [justification] nvarchar(max),
    [type] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'MovementJustification')) ALTER TABLE [MovementJustification] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovementJustification')) ALTER TABLE [MovementJustification] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'MovementJustification')) ALTER TABLE [MovementJustification] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justification' AND Object_ID = Object_ID(N'MovementJustification')) ALTER TABLE [MovementJustification] ADD [justification] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'MovementJustification')) ALTER TABLE [MovementJustification] ADD [type] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Moviments') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvedBySuperior' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [approvedBySuperior] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'aprovmentLevel' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [aprovmentLevel] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AutomaticInOut' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [AutomaticInOut] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AutomaticMoviment' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [AutomaticMoviment] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DateAdd' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [DateAdd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DatePointPt' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [DatePointPt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DateWithoutSeconds' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [DateWithoutSeconds] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionA' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [descriptionA] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionB' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [descriptionB] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionC' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [descriptionC] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionD' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [descriptionD] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionE' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [descriptionE] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'device' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [device] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorID' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [doorID] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'driveMovement' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [driveMovement] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'eventType' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [eventType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exported' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [exported] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDoor' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idDoor] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMovimentsDirection' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idMovimentsDirection] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdReason' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [IdReason] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTaskManagement' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [IdTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUser' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idUser] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUserJust' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idUserJust] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idZones' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [idZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ignored' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [ignored] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IgnoreMove' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [IgnoreMove] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ignoreToBreakTime' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [ignoreToBreakTime] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'infoString' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [infoString] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'insertType' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [insertType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isAccessMoviment' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [isAccessMoviment] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isTelework' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [isTelework] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isTimeMoviment' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [isTimeMoviment] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'justification' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [justification] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'JustificationObs' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [JustificationObs] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'latitude' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [latitude] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'longitude' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [longitude] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'manualyClassified' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [manualyClassified] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movementSource' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [movementSource] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movimentType' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [movimentType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'photo' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [photo] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sentToEticadata' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [sentToEticadata] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'streetName' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [streetName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workcode' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [workcode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'Moviments')) ALTER TABLE [Moviments] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovimentsDirection') IS NULL
CREATE TABLE [MovimentsDirection] (
    [idMovimentsDirection] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Name] nvarchar(max),
    [nameMovimentsDirection] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsDirection')) ALTER TABLE [MovimentsDirection] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'MovimentsDirection')) ALTER TABLE [MovimentsDirection] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nameMovimentsDirection' AND Object_ID = Object_ID(N'MovimentsDirection')) ALTER TABLE [MovimentsDirection] ADD [nameMovimentsDirection] nvarchar(max)
 GO 
IF OBJECT_ID(N'MovimentsFromDevice') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorID' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [doorID] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dwDate' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [dwDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dwEnrollNumber' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [dwEnrollNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dwInOUTMode' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [dwInOUTMode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dwVerifyMode' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [dwVerifyMode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dwWorkCode' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [dwWorkCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'eventType' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [eventType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [idDevices] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imported' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [imported] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tnaEvent' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [tnaEvent] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MovimentsFromDevice')) ALTER TABLE [MovimentsFromDevice] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'MovimentsFromMobile') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'activeDirName' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [activeDirName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'device' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [device] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movimentType' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [movimentType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'MovimentsFromMobile')) ALTER TABLE [MovimentsFromMobile] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovimentsLogs') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'accessMethod' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [accessMethod] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HOUR' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [HOUR] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevice' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [idDevice] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMovimentsDirection' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [idMovimentsDirection] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minute' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [minute] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'second' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [second] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'MovimentsLogs')) ALTER TABLE [MovimentsLogs] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovimentsReasons') IS NULL
CREATE TABLE [MovimentsReasons] (
    [idMovimentsReasons] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MovimentsReasons')) ALTER TABLE [MovimentsReasons] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsReasons')) ALTER TABLE [MovimentsReasons] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'MovimentsReasons')) ALTER TABLE [MovimentsReasons] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'MovimentsReasons')) ALTER TABLE [MovimentsReasons] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'MovimentsType') IS NULL
CREATE TABLE [MovimentsType] (
    [idMovimentsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsType')) ALTER TABLE [MovimentsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'MovimentsType')) ALTER TABLE [MovimentsType] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'MovimentsType')) ALTER TABLE [MovimentsType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'MovimentSuggested') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idException' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [idException] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movimentType' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [movimentType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'MovimentSuggested')) ALTER TABLE [MovimentSuggested] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovimentsVisitors') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardNumber' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [cardNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'device' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [device] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorID' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [doorID] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDoor' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [idDoor] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMovimentsDirection' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [idMovimentsDirection] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMovimentsVisitos' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [idMovimentsVisitos] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ignored' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [ignored] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'infoString' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [infoString] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movimentType' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [movimentType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'photo' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [photo] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'MovimentsVisitors')) ALTER TABLE [MovimentsVisitors] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovimentVisitorLog') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [Day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdMovimentsLogs' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [IdMovimentsLogs] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdVisitors' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [IdVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Month' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [Month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Year' AND Object_ID = Object_ID(N'MovimentVisitorLog')) ALTER TABLE [MovimentVisitorLog] ADD [Year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'MovmentsChangeLogs') IS NULL
CREATE TABLE [MovmentsChangeLogs] (
    [changeType] int DEFAULT 0,
    [createdAt] datetime,
    [dateChange] datetime,
    [dateMov] datetime,
    [idEmployeeMov] uniqueidentifier,
    [idUserChange] uniqueidentifier,
    [movType] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'changeType' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [changeType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateChange' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [dateChange] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateMov' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [dateMov] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeeMov' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [idEmployeeMov] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUserChange' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [idUserChange] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'movType' AND Object_ID = Object_ID(N'MovmentsChangeLogs')) ALTER TABLE [MovmentsChangeLogs] ADD [movType] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Nationality') IS NULL
CREATE TABLE [Nationality] (
    [idNationality] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Nationality')) ALTER TABLE [Nationality] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Nationality')) ALTER TABLE [Nationality] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Nationality')) ALTER TABLE [Nationality] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Nationality')) ALTER TABLE [Nationality] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'News') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idNewsType' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [idNewsType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NewTypeName' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [NewTypeName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'start' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [start] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'stop' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [stop] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'News')) ALTER TABLE [News] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'NewsType') IS NULL
CREATE TABLE [NewsType] (
    [idNewsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'NewsType')) ALTER TABLE [NewsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'NewsType')) ALTER TABLE [NewsType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'OnboardingCase') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AdmissionDate' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [AdmissionDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BirthDate' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [BirthDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CaseType' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [CaseType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompletedAt' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [CompletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeadlineDate' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [DeadlineDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmployeeNumber' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [EmployeeNumber] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Gender' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [Gender] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCareerFunction' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdCareerFunction] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDepartment' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployee' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdLeaveType' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdLeaveType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdProfile' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [IdRecruitmentCandidate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaritalStatus' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [MaritalStatus] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PersonEmail' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [PersonEmail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PersonName' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [PersonName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [Status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'OnboardingCase')) ALTER TABLE [OnboardingCase] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'OnboardingCaseDocument') IS NULL
CREATE TABLE [OnboardingCaseDocument] (
    [idOnboardingCaseDocument] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [ExtractedFieldsJson] nvarchar(max),
    [IdOnboardingCase] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingCaseDocument')) ALTER TABLE [OnboardingCaseDocument] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtractedFieldsJson' AND Object_ID = Object_ID(N'OnboardingCaseDocument')) ALTER TABLE [OnboardingCaseDocument] ADD [ExtractedFieldsJson] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdOnboardingCase' AND Object_ID = Object_ID(N'OnboardingCaseDocument')) ALTER TABLE [OnboardingCaseDocument] ADD [IdOnboardingCase] uniqueidentifier
 GO 
IF OBJECT_ID(N'OnboardingCaseTask') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDepartment' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [IdDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdOnboardingCase' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [IdOnboardingCase] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdOnboardingTaskTemplate' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [IdOnboardingTaskTemplate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsCompleted' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [IsCompleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsStarted' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [IsStarted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [SortOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Title' AND Object_ID = Object_ID(N'OnboardingCaseTask')) ALTER TABLE [OnboardingCaseTask] ADD [Title] nvarchar(max)
 GO 
IF OBJECT_ID(N'OnboardingTaskTemplate') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CaseType' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [CaseType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDepartment' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [IdDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [SortOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplate')) ALTER TABLE [OnboardingTaskTemplate] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'OnboardingTaskTemplateCareerFunction') IS NULL
CREATE TABLE [OnboardingTaskTemplateCareerFunction] (
    [idOnboardingTaskTemplateCareerFunction] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdCareerFunction] uniqueidentifier,
    [IdOnboardingTaskTemplate] uniqueidentifier,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplateCareerFunction')) ALTER TABLE [OnboardingTaskTemplateCareerFunction] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplateCareerFunction')) ALTER TABLE [OnboardingTaskTemplateCareerFunction] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCareerFunction' AND Object_ID = Object_ID(N'OnboardingTaskTemplateCareerFunction')) ALTER TABLE [OnboardingTaskTemplateCareerFunction] ADD [IdCareerFunction] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdOnboardingTaskTemplate' AND Object_ID = Object_ID(N'OnboardingTaskTemplateCareerFunction')) ALTER TABLE [OnboardingTaskTemplateCareerFunction] ADD [IdOnboardingTaskTemplate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'OnboardingTaskTemplateCareerFunction')) ALTER TABLE [OnboardingTaskTemplateCareerFunction] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'OnboardingWelcomeAccess') IS NULL
CREATE TABLE [OnboardingWelcomeAccess] (
    [idOnboardingWelcomeAccess] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdOnboardingCase] uniqueidentifier,
    [TokenHash] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingWelcomeAccess')) ALTER TABLE [OnboardingWelcomeAccess] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'OnboardingWelcomeAccess')) ALTER TABLE [OnboardingWelcomeAccess] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdOnboardingCase' AND Object_ID = Object_ID(N'OnboardingWelcomeAccess')) ALTER TABLE [OnboardingWelcomeAccess] ADD [IdOnboardingCase] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TokenHash' AND Object_ID = Object_ID(N'OnboardingWelcomeAccess')) ALTER TABLE [OnboardingWelcomeAccess] ADD [TokenHash] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'OnboardingWelcomeAccess')) ALTER TABLE [OnboardingWelcomeAccess] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'OnboardingWelcomePage') IS NULL
CREATE TABLE [OnboardingWelcomePage] (
    [idOnboardingWelcomePage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'OnboardingWelcomePage')) ALTER TABLE [OnboardingWelcomePage] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'OnboardingWelcomePage')) ALTER TABLE [OnboardingWelcomePage] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'OnboardingWelcomePage')) ALTER TABLE [OnboardingWelcomePage] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'OperationalRequirements') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedHour' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [AddedHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedUser' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [AddedUser] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personnelOperationalRequirementTypeId' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [personnelOperationalRequirementTypeId] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'OperationalRequirements')) ALTER TABLE [OperationalRequirements] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'OperatRequirementsService') IS NULL
CREATE TABLE [OperatRequirementsService] (
    [idOperatRequirementsService] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idOperationalRequirements] uniqueidentifier,
    [idService] uniqueidentifier,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'OperatRequirementsService')) ALTER TABLE [OperatRequirementsService] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'OperatRequirementsService')) ALTER TABLE [OperatRequirementsService] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idOperationalRequirements' AND Object_ID = Object_ID(N'OperatRequirementsService')) ALTER TABLE [OperatRequirementsService] ADD [idOperationalRequirements] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idService' AND Object_ID = Object_ID(N'OperatRequirementsService')) ALTER TABLE [OperatRequirementsService] ADD [idService] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'OperatRequirementsService')) ALTER TABLE [OperatRequirementsService] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Palm') IS NULL
CREATE TABLE [Palm] (
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Palm')) ALTER TABLE [Palm] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Palm')) ALTER TABLE [Palm] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Palm')) ALTER TABLE [Palm] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Parameters') IS NULL
CREATE TABLE [Parameters] (
    [idParameters] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [defaultValue] nvarchar(max),
    [deletedAt] datetime,
    [name] nvarchar(max),
    [updatedAt] datetime,
    [value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'defaultValue' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [defaultValue] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'value' AND Object_ID = Object_ID(N'Parameters')) ALTER TABLE [Parameters] ADD [value] nvarchar(max)
 GO 
IF OBJECT_ID(N'ParkingLot') IS NULL
CREATE TABLE [ParkingLot] (
    [idParkingLot] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [ActualOcupation] int DEFAULT 0,
    [Description] nvarchar(max),
    [IdParkingLots] uniqueidentifier,
    [MaxCapacity] int DEFAULT 0,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Active' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [Active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ActualOcupation' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [ActualOcupation] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingLots' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [IdParkingLots] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxCapacity' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [MaxCapacity] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'ParkingLot')) ALTER TABLE [ParkingLot] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'ParkingLotSensors') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevice' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idDevice] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDoor' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idDoor] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMovimentsDirection' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idMovimentsDirection] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idParkingLots' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idParkingLots] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSensor1' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idSensor1] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSensor2' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [idSensor2] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isOcupationCounter' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [isOcupationCounter] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sensorsInterval' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [sensorsInterval] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkingLotSensors')) ALTER TABLE [ParkingLotSensors] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkingLotsPanels') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPanels' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [idPanels] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idParkingLots' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [idParkingLots] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idParkingLotsStates' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [idParkingLotsStates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRelay' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [idRelay] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'infoDisplay' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [infoDisplay] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkingLotsPanels')) ALTER TABLE [ParkingLotsPanels] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkingTariff') IS NULL
CREATE TABLE [ParkingTariff] (
    [idParkingTariff] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [ExitToleranceMinutes] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'ParkingTariff')) ALTER TABLE [ParkingTariff] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExitToleranceMinutes' AND Object_ID = Object_ID(N'ParkingTariff')) ALTER TABLE [ParkingTariff] ADD [ExitToleranceMinutes] int DEFAULT 0
 GO 
IF OBJECT_ID(N'ParkingTariffSteps') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Amount' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [Amount] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FromMinutes' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [FromMinutes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingTariffs' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [IdParkingTariffs] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingTariffTables' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [IdParkingTariffTables] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IntervalMinutes' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [IntervalMinutes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkingTariffSteps')) ALTER TABLE [ParkingTariffSteps] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkingTariffTables') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HolidayOnly' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [HolidayOnly] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingTariffs' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [IdParkingTariffs] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeFromMinutes' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [TimeFromMinutes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TimeToMinutes' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [TimeToMinutes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidFromDay' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [ValidFromDay] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidFromMonth' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [ValidFromMonth] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidToDay' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [ValidToDay] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidToMonth' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [ValidToMonth] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Weekdays' AND Object_ID = Object_ID(N'ParkingTariffTables')) ALTER TABLE [ParkingTariffTables] ADD [Weekdays] nvarchar(max)
 GO 
IF OBJECT_ID(N'ParkKioskIntercoms') IS NULL
CREATE TABLE [ParkKioskIntercoms] (
    [active] bit DEFAULT 0,
    [deletedAt] datetime,
    [IdParkKiosks] uniqueidentifier,
    [LionKingDeviceId] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'ParkKioskIntercoms')) ALTER TABLE [ParkKioskIntercoms] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKioskIntercoms')) ALTER TABLE [ParkKioskIntercoms] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkKiosks' AND Object_ID = Object_ID(N'ParkKioskIntercoms')) ALTER TABLE [ParkKioskIntercoms] ADD [IdParkKiosks] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LionKingDeviceId' AND Object_ID = Object_ID(N'ParkKioskIntercoms')) ALTER TABLE [ParkKioskIntercoms] ADD [LionKingDeviceId] nvarchar(max)
 GO 
IF OBJECT_ID(N'ParkKiosks') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGates' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [idGates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingTariffs' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [IdParkingTariffs] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsEntry' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [IsEntry] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TicketTemplate' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [TicketTemplate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkKiosks')) ALTER TABLE [ParkKiosks] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkKioskTemplateImages') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Bytes' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [Bytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ContentHash' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [ContentHash] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ContentType' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [ContentType] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fileName' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [fileName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkKioskTemplates' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [IdParkKioskTemplates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkKioskTemplateImages')) ALTER TABLE [ParkKioskTemplateImages] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkKioskTemplateKiosks') IS NULL
CREATE TABLE [ParkKioskTemplateKiosks] (
    [deletedAt] datetime,
    [IdParkKiosks] uniqueidentifier,
    [IdParkKioskTemplates] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKioskTemplateKiosks')) ALTER TABLE [ParkKioskTemplateKiosks] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkKiosks' AND Object_ID = Object_ID(N'ParkKioskTemplateKiosks')) ALTER TABLE [ParkKioskTemplateKiosks] ADD [IdParkKiosks] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkKioskTemplates' AND Object_ID = Object_ID(N'ParkKioskTemplateKiosks')) ALTER TABLE [ParkKioskTemplateKiosks] ADD [IdParkKioskTemplates] uniqueidentifier
 GO 
IF OBJECT_ID(N'ParkKioskTemplateLayouts') IS NULL
CREATE TABLE [ParkKioskTemplateLayouts] (
    [IdParkKioskTemplateLayouts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [DocumentXml] nvarchar(max),
    [IdParkKioskTemplates] uniqueidentifier,
    [Screen] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DocumentXml' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [DocumentXml] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkKioskTemplates' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [IdParkKioskTemplates] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Screen' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [Screen] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkKioskTemplateLayouts')) ALTER TABLE [ParkKioskTemplateLayouts] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkKioskTemplates') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DocumentJson' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [DocumentJson] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Revision' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [Revision] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkKioskTemplates')) ALTER TABLE [ParkKioskTemplates] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ParkTickets') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AlreadyEnter' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [AlreadyEnter] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'alreadyExit' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [alreadyExit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AmountPaid' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [AmountPaid] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdParkingTariffs' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [IdParkingTariffs] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IssuedAt' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [IssuedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NPedido' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [NPedido] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PaidAt' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [PaidAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PaidDocumentId' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [PaidDocumentId] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PosArticleCode' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [PosArticleCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ParkTickets')) ALTER TABLE [ParkTickets] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PatrolEvents') IS NULL
CREATE TABLE [PatrolEvents] (
    [idPatrolEvents] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [card] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'card' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [card] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'PatrolEvents')) ALTER TABLE [PatrolEvents] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PatrolLogs') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolEvents' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [idPatrolEvents] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolPoints' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [idPatrolPoints] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolRoute' AND Object_ID = Object_ID(N'PatrolLogs')) ALTER TABLE [PatrolLogs] ADD [idPatrolRoute] uniqueidentifier
 GO 
IF OBJECT_ID(N'PatrolPoints') IS NULL
CREATE TABLE [PatrolPoints] (
    [idPatrolPoints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [card] nvarchar(max),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'card' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [card] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'PatrolPoints')) ALTER TABLE [PatrolPoints] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PatrolRoute') IS NULL
CREATE TABLE [PatrolRoute] (
    [idPatrolRoute] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [number] int DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolRoute')) ALTER TABLE [PatrolRoute] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolRoute')) ALTER TABLE [PatrolRoute] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'PatrolRoute')) ALTER TABLE [PatrolRoute] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'PatrolRoute')) ALTER TABLE [PatrolRoute] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'PatrolRoute')) ALTER TABLE [PatrolRoute] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PatrolRouteEvents') IS NULL
CREATE TABLE [PatrolRouteEvents] (
    [idPatrolRouteEvents] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idPatrolEvents] uniqueidentifier,
    [idPatrolRoute] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolRouteEvents')) ALTER TABLE [PatrolRouteEvents] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolRouteEvents')) ALTER TABLE [PatrolRouteEvents] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolEvents' AND Object_ID = Object_ID(N'PatrolRouteEvents')) ALTER TABLE [PatrolRouteEvents] ADD [idPatrolEvents] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolRoute' AND Object_ID = Object_ID(N'PatrolRouteEvents')) ALTER TABLE [PatrolRouteEvents] ADD [idPatrolRoute] uniqueidentifier
 GO 
IF OBJECT_ID(N'PatrolRoutePoints') IS NULL
CREATE TABLE [PatrolRoutePoints] (
    [idPatrolRoutePoints] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idPatrolPoints] uniqueidentifier,
    [idPatrolRoute] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PatrolRoutePoints')) ALTER TABLE [PatrolRoutePoints] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PatrolRoutePoints')) ALTER TABLE [PatrolRoutePoints] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolPoints' AND Object_ID = Object_ID(N'PatrolRoutePoints')) ALTER TABLE [PatrolRoutePoints] ADD [idPatrolPoints] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPatrolRoute' AND Object_ID = Object_ID(N'PatrolRoutePoints')) ALTER TABLE [PatrolRoutePoints] ADD [idPatrolRoute] uniqueidentifier
 GO 
IF OBJECT_ID(N'PerformanceSurvey') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DueDate' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [DueDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dueDay' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [dueDay] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dueDayOfMonth' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [dueDayOfMonth] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dueDayOfWeek' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [dueDayOfWeek] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dueMonth' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [dueMonth] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'evaluationCycleType' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [evaluationCycleType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isActive' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [isActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'recurrenceType' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [recurrenceType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'PerformanceSurvey')) ALTER TABLE [PerformanceSurvey] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyAnswer') IS NULL
CREATE TABLE [PerformanceSurveyAnswer] (
    [idPerformanceSurveyAnswer] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyQuestionSurvey] uniqueidentifier,
    [IdPerformanceSurveySubmission] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyQuestionSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [IdPerformanceSurveyQuestionSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveySubmission' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [IdPerformanceSurveySubmission] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumericValue' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [NumericValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswer')) ALTER TABLE [PerformanceSurveyAnswer] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyAnswerEvidence') IS NULL
CREATE TABLE [PerformanceSurveyAnswerEvidence] (
    [idPerformanceSurveyAnswerEvidence] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyAnswer] uniqueidentifier,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerEvidence')) ALTER TABLE [PerformanceSurveyAnswerEvidence] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerEvidence')) ALTER TABLE [PerformanceSurveyAnswerEvidence] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyAnswer' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerEvidence')) ALTER TABLE [PerformanceSurveyAnswerEvidence] ADD [IdPerformanceSurveyAnswer] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerEvidence')) ALTER TABLE [PerformanceSurveyAnswerEvidence] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyAnswerOption') IS NULL
CREATE TABLE [PerformanceSurveyAnswerOption] (
    [idPerformanceSurveyAnswerOption] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurveyAnswer] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerOption')) ALTER TABLE [PerformanceSurveyAnswerOption] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerOption')) ALTER TABLE [PerformanceSurveyAnswerOption] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyAnswer' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerOption')) ALTER TABLE [PerformanceSurveyAnswerOption] ADD [IdPerformanceSurveyAnswer] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumericValue' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerOption')) ALTER TABLE [PerformanceSurveyAnswerOption] ADD [NumericValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAnswerOption')) ALTER TABLE [PerformanceSurveyAnswerOption] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyAssignment') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'assignmentKind' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [assignmentKind] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesEvaluator' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [idEmployeesEvaluator] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesSubject' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [idEmployeesSubject] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [idPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveySubmission' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [idPerformanceSurveySubmission] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'periodEnd' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [periodEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'periodStart' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [periodStart] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyAssignment')) ALTER TABLE [PerformanceSurveyAssignment] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyEmployee') IS NULL
CREATE TABLE [PerformanceSurveyEmployee] (
    [idPerformanceSurveyEmployee] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployees] uniqueidentifier,
    [IdPerformanceSurvey] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEmployee')) ALTER TABLE [PerformanceSurveyEmployee] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'PerformanceSurveyEmployee')) ALTER TABLE [PerformanceSurveyEmployee] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyEmployee')) ALTER TABLE [PerformanceSurveyEmployee] ADD [IdPerformanceSurvey] uniqueidentifier
 GO 
IF OBJECT_ID(N'PerformanceSurveyEvaluationGroup') IS NULL
CREATE TABLE [PerformanceSurveyEvaluationGroup] (
    [idPerformanceSurveyEvaluationGroup] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroup')) ALTER TABLE [PerformanceSurveyEvaluationGroup] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroup')) ALTER TABLE [PerformanceSurveyEvaluationGroup] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CalculatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [CalculatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployeesSubject' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [IdEmployeesSubject] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveyEvaluationGroup' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [idPerformanceSurveyEvaluationGroup] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'weightedAverage' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupEmployeeScore')) ALTER TABLE [PerformanceSurveyEvaluationGroupEmployeeScore] ADD [weightedAverage] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'PerformanceSurveyEvaluationGroupSurvey') IS NULL
CREATE TABLE [PerformanceSurveyEvaluationGroupSurvey] (
    [idPerformanceSurveyEvaluationGroupSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idPerformanceSurvey] uniqueidentifier,
    [idPerformanceSurveyEvaluationGroup] uniqueidentifier,
    [Percentage] int DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [idPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveyEvaluationGroup' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [idPerformanceSurveyEvaluationGroup] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Percentage' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [Percentage] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationGroupSurvey')) ALTER TABLE [PerformanceSurveyEvaluationGroupSurvey] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyEvaluationType') IS NULL
CREATE TABLE [PerformanceSurveyEvaluationType] (
    [idPerformanceSurveyEvaluationType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationType')) ALTER TABLE [PerformanceSurveyEvaluationType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationType')) ALTER TABLE [PerformanceSurveyEvaluationType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'PerformanceSurveyEvaluationTypeSurvey') IS NULL
CREATE TABLE [PerformanceSurveyEvaluationTypeSurvey] (
    [idPerformanceSurveyEvaluationTypeSurvey] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [IdPerformanceSurvey] uniqueidentifier,
    [IdPerformanceSurveyEvaluationType] uniqueidentifier,
    [Percentage] int DEFAULT 0,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [IdPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyEvaluationType' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [IdPerformanceSurveyEvaluationType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Percentage' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [Percentage] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyEvaluationTypeSurvey')) ALTER TABLE [PerformanceSurveyEvaluationTypeSurvey] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyPage') IS NULL
CREATE TABLE [PerformanceSurveyPage] (
    [idPerformanceSurveyPage] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DisplayOrder] int DEFAULT 0,
    [IdPerformanceSurvey] uniqueidentifier,
    [Name] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyPage')) ALTER TABLE [PerformanceSurveyPage] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DisplayOrder' AND Object_ID = Object_ID(N'PerformanceSurveyPage')) ALTER TABLE [PerformanceSurveyPage] ADD [DisplayOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyPage')) ALTER TABLE [PerformanceSurveyPage] ADD [IdPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'PerformanceSurveyPage')) ALTER TABLE [PerformanceSurveyPage] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyPage')) ALTER TABLE [PerformanceSurveyPage] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyQuestion') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyEvaluationType' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [IdPerformanceSurveyEvaluationType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyRatingScale' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [IdPerformanceSurveyRatingScale] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'QuestionText' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [QuestionText] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'QuestionType' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [QuestionType] tinyint DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ShowDescription' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [ShowDescription] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestion')) ALTER TABLE [PerformanceSurveyQuestion] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyQuestionOption') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DisplayOrder' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [DisplayOrder] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyQuestion' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [IdPerformanceSurveyQuestion] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumericValue' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [NumericValue] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OptionValue' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [OptionValue] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Text' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [Text] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionOption')) ALTER TABLE [PerformanceSurveyQuestionOption] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyQuestionSurvey') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DisplayOrder' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [DisplayOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [idPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyPage' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [IdPerformanceSurveyPage] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveyQuestion' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [idPerformanceSurveyQuestion] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyRatingScale' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [IdPerformanceSurveyRatingScale] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionSurvey')) ALTER TABLE [PerformanceSurveyQuestionSurvey] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyQuestionTranslation') IS NULL
CREATE TABLE [PerformanceSurveyQuestionTranslation] (
    [idPerformanceSurveyQuestionTranslation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [Culture] nvarchar(max),
    [IdPerformanceSurveyQuestion] uniqueidentifier,
    [QuestionText] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionTranslation')) ALTER TABLE [PerformanceSurveyQuestionTranslation] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Culture' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionTranslation')) ALTER TABLE [PerformanceSurveyQuestionTranslation] ADD [Culture] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyQuestion' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionTranslation')) ALTER TABLE [PerformanceSurveyQuestionTranslation] ADD [IdPerformanceSurveyQuestion] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'QuestionText' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionTranslation')) ALTER TABLE [PerformanceSurveyQuestionTranslation] ADD [QuestionText] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveyQuestionTranslation')) ALTER TABLE [PerformanceSurveyQuestionTranslation] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveyRatingScale') IS NULL
CREATE TABLE [PerformanceSurveyRatingScale] (
    [idPerformanceSurveyRatingScale] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [MaxValue] decimal(18, 4) DEFAULT 0,
    [MinValue] decimal(18, 4) DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScale')) ALTER TABLE [PerformanceSurveyRatingScale] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxValue' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScale')) ALTER TABLE [PerformanceSurveyRatingScale] ADD [MaxValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinValue' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScale')) ALTER TABLE [PerformanceSurveyRatingScale] ADD [MinValue] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'PerformanceSurveyRatingScaleOption') IS NULL
CREATE TABLE [PerformanceSurveyRatingScaleOption] (
    [idPerformanceSurveyRatingScaleOption] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [DisplayOrder] nvarchar(max),
    [IdPerformanceSurveyRatingScale] uniqueidentifier,
    [NumericValue] decimal(18, 4) DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScaleOption')) ALTER TABLE [PerformanceSurveyRatingScaleOption] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DisplayOrder' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScaleOption')) ALTER TABLE [PerformanceSurveyRatingScaleOption] ADD [DisplayOrder] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyRatingScale' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScaleOption')) ALTER TABLE [PerformanceSurveyRatingScaleOption] ADD [IdPerformanceSurveyRatingScale] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumericValue' AND Object_ID = Object_ID(N'PerformanceSurveyRatingScaleOption')) ALTER TABLE [PerformanceSurveyRatingScaleOption] ADD [NumericValue] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'PerformanceSurveySubmission') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployeesEvaluator' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [IdEmployeesEvaluator] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesSubject' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [idEmployeesSubject] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [idPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [Status] smallint DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'submittedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [submittedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmission')) ALTER TABLE [PerformanceSurveySubmission] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveySubmissionEvaluationTypeScore') IS NULL
CREATE TABLE [PerformanceSurveySubmissionEvaluationTypeScore] (
    [idPerformanceSurveySubmissionEvaluationTypeScore] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AverageScore] decimal(18, 4) DEFAULT 0,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idPerformanceSurveyEvaluationType] uniqueidentifier,
    [idPerformanceSurveySubmission] uniqueidentifier,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AverageScore' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [AverageScore] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveyEvaluationType' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [idPerformanceSurveyEvaluationType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveySubmission' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [idPerformanceSurveySubmission] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionEvaluationTypeScore')) ALTER TABLE [PerformanceSurveySubmissionEvaluationTypeScore] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'PerformanceSurveySubmissionScore') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CalculatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [CalculatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FinalCategory' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [FinalCategory] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerformanceSurveySubmission' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [idPerformanceSurveySubmission] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'weightedAverage' AND Object_ID = Object_ID(N'PerformanceSurveySubmissionScore')) ALTER TABLE [PerformanceSurveySubmissionScore] ADD [weightedAverage] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'PerformanceSurveySurveyHtml') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DisplayOrder' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [DisplayOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HtmlContent' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [HtmlContent] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurvey' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [IdPerformanceSurvey] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerformanceSurveyPage' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [IdPerformanceSurveyPage] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Section' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [Section] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'PerformanceSurveySurveyHtml')) ALTER TABLE [PerformanceSurveySurveyHtml] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'Plates') IS NULL
CREATE TABLE [Plates] (
    [idPlates] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdEmployees] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [plate] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'Plates')) ALTER TABLE [Plates] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'Plates')) ALTER TABLE [Plates] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'Plates')) ALTER TABLE [Plates] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'plate' AND Object_ID = Object_ID(N'Plates')) ALTER TABLE [Plates] ADD [plate] nvarchar(max)
 GO 
IF OBJECT_ID(N'ProfessionalCategory') IS NULL
CREATE TABLE [ProfessionalCategory] (
    [idProfessionalCategory] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ProfessionalCategory')) ALTER TABLE [ProfessionalCategory] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ProfessionalCategory')) ALTER TABLE [ProfessionalCategory] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ProfessionalCategory')) ALTER TABLE [ProfessionalCategory] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'Profile') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'availableToAllDepartments' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [availableToAllDepartments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enabled' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [enabled] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workType' AND Object_ID = Object_ID(N'Profile')) ALTER TABLE [Profile] ADD [workType] nvarchar(max)
 GO 
IF OBJECT_ID(N'ProfileDepartments') IS NULL
CREATE TABLE [ProfileDepartments] (
    [availableToAllDepartments] bit DEFAULT 0,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idProfile] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'availableToAllDepartments' AND Object_ID = Object_ID(N'ProfileDepartments')) ALTER TABLE [ProfileDepartments] ADD [availableToAllDepartments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ProfileDepartments')) ALTER TABLE [ProfileDepartments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'ProfileDepartments')) ALTER TABLE [ProfileDepartments] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idProfile' AND Object_ID = Object_ID(N'ProfileDepartments')) ALTER TABLE [ProfileDepartments] ADD [idProfile] uniqueidentifier
 GO 
IF OBJECT_ID(N'ProfileMonthSchedules') IS NULL
CREATE TABLE [ProfileMonthSchedules] (
    [idProfileMonthSchedules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idMonthSchedules] uniqueidentifier,
    [idProfile] uniqueidentifier,
    [month] int DEFAULT 0,
    [year] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ProfileMonthSchedules')) ALTER TABLE [ProfileMonthSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMonthSchedules' AND Object_ID = Object_ID(N'ProfileMonthSchedules')) ALTER TABLE [ProfileMonthSchedules] ADD [idMonthSchedules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idProfile' AND Object_ID = Object_ID(N'ProfileMonthSchedules')) ALTER TABLE [ProfileMonthSchedules] ADD [idProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'ProfileMonthSchedules')) ALTER TABLE [ProfileMonthSchedules] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'ProfileMonthSchedules')) ALTER TABLE [ProfileMonthSchedules] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Reasons') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'abbreviation' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [abbreviation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceTimeIsAddedToTheEffectiveHoursColumn' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AbsenceTimeIsAddedToTheEffectiveHoursColumn] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddAbsencesOnHolidaysIfHaveSchedule' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AddAbsencesOnHolidaysIfHaveSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddToEffectiveHours' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AddToEffectiveHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AdjustFixedPeriod' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AdjustFixedPeriod] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AlertsWhenMovements' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AlertsWhenMovements] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowEditHours' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AllowEditHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllSuperiorLevels' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [AllSuperiorLevels] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [BackColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorAsColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [BackColorAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorWhenMovements' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [BackColorWhenMovements] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorWhenMovementsAsColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [BackColorWhenMovementsAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorYellowExportGerhup' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [BackColorYellowExportGerhup] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CalendarDays' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CalendarDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountAbsenteeism' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CountAbsenteeism] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountAsDayOff' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CountAsDayOff] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountAsPresence' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CountAsPresence] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountBalanceReport' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CountBalanceReport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountToEffectiveHours' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CountToEffectiveHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CustomApprovalLevels' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [CustomApprovalLevels] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Data' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [Data] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeleteVacationDay' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DeleteVacationDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DifferentColorsWhenMovements' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DifferentColorsWhenMovements] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountBalanceReport' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountBalanceReport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromCompensatoryBreak' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromCompensatoryBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromExpectedHours' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromExpectedHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromPackageHours' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromPackageHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromSalary' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromSalary] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromVacations' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromVacations] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountFromVacationsNextYear' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountFromVacationsNextYear] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountMealAllowance' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [DiscountMealAllowance] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExportedInDays' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [ExportedInDays] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'GroupOnExport' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [GroupOnExport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsExported' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [IsExported] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsUnjustifiedAbsence' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [IsUnjustifiedAbsence] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'JustifiedAbsences' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [JustifiedAbsences] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MandatoryAddJustificationDocument' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [MandatoryAddJustificationDocument] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxDuration' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [MaxDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxDurationMinutes' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [MaxDurationMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinDuration' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [MinDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinDurationMinutes' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [MinDurationMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NeedContingent' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [NeedContingent] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberOfApprovalsRequired' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [NumberOfApprovalsRequired] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SeparateFixedPeriod' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [SeparateFixedPeriod] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ShowInVacations' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [ShowInVacations] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StandardReason' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [StandardReason] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [TextColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColorAsColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [TextColorAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColorWhenMovements' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [TextColorWhenMovements] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColorWhenMovementsAsColor' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [TextColorWhenMovementsAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WorkDays' AND Object_ID = Object_ID(N'Reasons')) ALTER TABLE [Reasons] ADD [WorkDays] int DEFAULT 0
 GO 
IF OBJECT_ID(N'ReasonsContingent') IS NULL
CREATE TABLE [ReasonsContingent] (
    [idReasonsContingent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idContingent] uniqueidentifier,
    [idReasons] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ReasonsContingent')) ALTER TABLE [ReasonsContingent] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ReasonsContingent')) ALTER TABLE [ReasonsContingent] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idContingent' AND Object_ID = Object_ID(N'ReasonsContingent')) ALTER TABLE [ReasonsContingent] ADD [idContingent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idReasons' AND Object_ID = Object_ID(N'ReasonsContingent')) ALTER TABLE [ReasonsContingent] ADD [idReasons] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentCandidate') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CandidateName' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [CandidateName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Email' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [Email] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentPipelineStage' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [IdRecruitmentPipelineStage] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsDisqualified' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [IsDisqualified] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Notes' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [Notes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Phone' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [Phone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Source' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [Source] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentCandidate')) ALTER TABLE [RecruitmentCandidate] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentCandidateDocument') IS NULL
CREATE TABLE [RecruitmentCandidateDocument] (
    [idRecruitmentCandidateDocument] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdRecruitmentCandidate] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'RecruitmentCandidateDocument')) ALTER TABLE [RecruitmentCandidateDocument] ADD [IdRecruitmentCandidate] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentCandidateRanking') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [IdRecruitmentCandidate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OverallScore' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [OverallScore] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Rank' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [Rank] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RankedAt' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [RankedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Recommendation' AND Object_ID = Object_ID(N'RecruitmentCandidateRanking')) ALTER TABLE [RecruitmentCandidateRanking] ADD [Recommendation] nvarchar(max)
 GO 
IF OBJECT_ID(N'RecruitmentInterviewScore') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [IdRecruitmentCandidate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentInterviewSession' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [IdRecruitmentInterviewSession] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentScorecardCriterion' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [IdRecruitmentScorecardCriterion] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Notes' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [Notes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Score' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [Score] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewScore')) ALTER TABLE [RecruitmentInterviewScore] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentInterviewSession') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompletedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [CompletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdInterviewerEmployee' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [IdInterviewerEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [IdRecruitmentCandidate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentScorecardTemplate' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [IdRecruitmentScorecardTemplate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ScheduledAt' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [ScheduledAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SessionNotes' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [SessionNotes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [Status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentInterviewSession')) ALTER TABLE [RecruitmentInterviewSession] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentKillerQuestion') IS NULL
CREATE TABLE [RecruitmentKillerQuestion] (
    [idRecruitmentKillerQuestion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [DeletedAt] datetime,
    [ExpectedAnswer] nvarchar(max),
    [IdRecruitmentVacancy] uniqueidentifier,
    [QuestionText] nvarchar(max),
    [SortOrder] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExpectedAnswer' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [ExpectedAnswer] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'QuestionText' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [QuestionText] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'RecruitmentKillerQuestion')) ALTER TABLE [RecruitmentKillerQuestion] ADD [SortOrder] int DEFAULT 0
 GO 
IF OBJECT_ID(N'RecruitmentKillerQuestionAnswer') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AnswerText' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [AnswerText] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentCandidate' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [IdRecruitmentCandidate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentKillerQuestion' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [IdRecruitmentKillerQuestion] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsMatch' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [IsMatch] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentKillerQuestionAnswer')) ALTER TABLE [RecruitmentKillerQuestionAnswer] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentPipelineStage') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ChartColor' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [ChartColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsDefault' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [IsDefault] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ShowInFunnelChart' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [ShowInFunnelChart] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [SortOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentPipelineStage')) ALTER TABLE [RecruitmentPipelineStage] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentPlatformCredential') IS NULL
CREATE TABLE [RecruitmentPlatformCredential] (
    [idRecruitmentPlatformCredential] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ClientId] nvarchar(max),
    [CreatedAt] datetime,
    [PlatformCode] nvarchar(max),
    [SecretProtected] nvarchar(max),
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ClientId' AND Object_ID = Object_ID(N'RecruitmentPlatformCredential')) ALTER TABLE [RecruitmentPlatformCredential] ADD [ClientId] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformCredential')) ALTER TABLE [RecruitmentPlatformCredential] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PlatformCode' AND Object_ID = Object_ID(N'RecruitmentPlatformCredential')) ALTER TABLE [RecruitmentPlatformCredential] ADD [PlatformCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SecretProtected' AND Object_ID = Object_ID(N'RecruitmentPlatformCredential')) ALTER TABLE [RecruitmentPlatformCredential] ADD [SecretProtected] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformCredential')) ALTER TABLE [RecruitmentPlatformCredential] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentPlatformLookupMapping') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ClientId' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [ClientId] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentPlatformLookupValue' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [IdRecruitmentPlatformLookupValue] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InternalSourceId' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [InternalSourceId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InternalSourceKey' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [InternalSourceKey] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'InternalSourceType' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [InternalSourceType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LookupKind' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [LookupKind] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PlatformCode' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [PlatformCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupMapping')) ALTER TABLE [RecruitmentPlatformLookupMapping] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentPlatformLookupValue') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExternalCode' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [ExternalCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExternalLabel' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [ExternalLabel] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LookupKind' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [LookupKind] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'PlatformCode' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [PlatformCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [SortOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentPlatformLookupValue')) ALTER TABLE [RecruitmentPlatformLookupValue] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentScorecardCriterion') IS NULL
CREATE TABLE [RecruitmentScorecardCriterion] (
    [idRecruitmentScorecardCriterion] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdRecruitmentScorecardTemplate] uniqueidentifier,
    [SortOrder] int DEFAULT 0,
    [Weight] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentScorecardCriterion')) ALTER TABLE [RecruitmentScorecardCriterion] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentScorecardTemplate' AND Object_ID = Object_ID(N'RecruitmentScorecardCriterion')) ALTER TABLE [RecruitmentScorecardCriterion] ADD [IdRecruitmentScorecardTemplate] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SortOrder' AND Object_ID = Object_ID(N'RecruitmentScorecardCriterion')) ALTER TABLE [RecruitmentScorecardCriterion] ADD [SortOrder] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Weight' AND Object_ID = Object_ID(N'RecruitmentScorecardCriterion')) ALTER TABLE [RecruitmentScorecardCriterion] ADD [Weight] int DEFAULT 0
 GO 
IF OBJECT_ID(N'RecruitmentScorecardTemplate') IS NULL
CREATE TABLE [RecruitmentScorecardTemplate] (
    [idRecruitmentScorecardTemplate] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [MaxScore] decimal(18, 4) DEFAULT 0,
    [MinScore] decimal(18, 4) DEFAULT 0,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentScorecardTemplate')) ALTER TABLE [RecruitmentScorecardTemplate] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'RecruitmentScorecardTemplate')) ALTER TABLE [RecruitmentScorecardTemplate] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxScore' AND Object_ID = Object_ID(N'RecruitmentScorecardTemplate')) ALTER TABLE [RecruitmentScorecardTemplate] ADD [MaxScore] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinScore' AND Object_ID = Object_ID(N'RecruitmentScorecardTemplate')) ALTER TABLE [RecruitmentScorecardTemplate] ADD [MinScore] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'RecruitmentScorecardTemplate')) ALTER TABLE [RecruitmentScorecardTemplate] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'RecruitmentVacancy') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompanyContext' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [CompanyContext] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompanyDescription' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [CompanyDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCareerFunction' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [IdCareerFunction] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCity' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [IdCity] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdContract' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [IdContract] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDepartment' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [IdDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'JobTitle' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [JobTitle] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Language' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [Language] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SalaryRange' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [SalaryRange] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [Status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Tone' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [Tone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WorkModel' AND Object_ID = Object_ID(N'RecruitmentVacancy')) ALTER TABLE [RecruitmentVacancy] ADD [WorkModel] int DEFAULT 0
 GO 
IF OBJECT_ID(N'RecruitmentVacancyAd') IS NULL
CREATE TABLE [RecruitmentVacancyAd] (
    [idRecruitmentVacancyAd] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [GeneratedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [UpdatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyAd')) ALTER TABLE [RecruitmentVacancyAd] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'GeneratedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyAd')) ALTER TABLE [RecruitmentVacancyAd] ADD [GeneratedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancyAd')) ALTER TABLE [RecruitmentVacancyAd] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyAd')) ALTER TABLE [RecruitmentVacancyAd] ADD [UpdatedAt] datetime
 GO 
IF OBJECT_ID(N'RecruitmentVacancyBenefit') IS NULL
CREATE TABLE [RecruitmentVacancyBenefit] (
    [idRecruitmentVacancyBenefit] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdBenefit] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyBenefit')) ALTER TABLE [RecruitmentVacancyBenefit] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdBenefit' AND Object_ID = Object_ID(N'RecruitmentVacancyBenefit')) ALTER TABLE [RecruitmentVacancyBenefit] ADD [IdBenefit] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancyBenefit')) ALTER TABLE [RecruitmentVacancyBenefit] ADD [IdRecruitmentVacancy] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentVacancyEducation') IS NULL
CREATE TABLE [RecruitmentVacancyEducation] (
    [idRecruitmentVacancyEducation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdAcademicDegree] uniqueidentifier,
    [IdRecruitmentVacancy] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyEducation')) ALTER TABLE [RecruitmentVacancyEducation] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdAcademicDegree' AND Object_ID = Object_ID(N'RecruitmentVacancyEducation')) ALTER TABLE [RecruitmentVacancyEducation] ADD [IdAcademicDegree] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancyEducation')) ALTER TABLE [RecruitmentVacancyEducation] ADD [IdRecruitmentVacancy] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentVacancyPublication') IS NULL
CREATE TABLE [RecruitmentVacancyPublication] (
    [idRecruitmentVacancyPublication] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdRecruitmentVacancy] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancyPublication')) ALTER TABLE [RecruitmentVacancyPublication] ADD [IdRecruitmentVacancy] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentVacancyResponsibility') IS NULL
CREATE TABLE [RecruitmentVacancyResponsibility] (
    [idRecruitmentVacancyResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [IdResponsibility] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancyResponsibility')) ALTER TABLE [RecruitmentVacancyResponsibility] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancyResponsibility')) ALTER TABLE [RecruitmentVacancyResponsibility] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdResponsibility' AND Object_ID = Object_ID(N'RecruitmentVacancyResponsibility')) ALTER TABLE [RecruitmentVacancyResponsibility] ADD [IdResponsibility] uniqueidentifier
 GO 
IF OBJECT_ID(N'RecruitmentVacancySkill') IS NULL
CREATE TABLE [RecruitmentVacancySkill] (
    [idRecruitmentVacancySkill] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [IdRecruitmentVacancy] uniqueidentifier,
    [IdSkill] uniqueidentifier,
    [IsRequired] bit DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'RecruitmentVacancySkill')) ALTER TABLE [RecruitmentVacancySkill] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdRecruitmentVacancy' AND Object_ID = Object_ID(N'RecruitmentVacancySkill')) ALTER TABLE [RecruitmentVacancySkill] ADD [IdRecruitmentVacancy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSkill' AND Object_ID = Object_ID(N'RecruitmentVacancySkill')) ALTER TABLE [RecruitmentVacancySkill] ADD [IdSkill] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsRequired' AND Object_ID = Object_ID(N'RecruitmentVacancySkill')) ALTER TABLE [RecruitmentVacancySkill] ADD [IsRequired] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'Reserves') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endTime' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [endTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRooms' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [idRooms] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRoomsPlaces' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [idRoomsPlaces] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSpaces' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [idSpaces] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSpacesPlaces' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [idSpacesPlaces] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startTime' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [startTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Reserves')) ALTER TABLE [Reserves] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Responsibility') IS NULL
CREATE TABLE [Responsibility] (
    [idResponsibility] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'Responsibility')) ALTER TABLE [Responsibility] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'RfidCards') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Balance' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [Balance] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ConversionMode' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [ConversionMode] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CustomID' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [CustomID] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DesfireInput' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [DesfireInput] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FacilityCode' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [FacilityCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCardProfile' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [IdCardProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesType' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [IdDevicesType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [number] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberIntegration' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [NumberIntegration] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'originalNumber' AND Object_ID = Object_ID(N'RfidCards')) ALTER TABLE [RfidCards] ADD [originalNumber] nvarchar(max)
 GO 
IF OBJECT_ID(N'RH_EmployeeMonthSalary') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'basesalary' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [basesalary] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'christmasallowance' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [christmasallowance] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraHours' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [extraHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extrahoursreal' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [extrahoursreal] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'faults' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [faults] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'faultsreal' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [faultsreal] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'loan' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [loan] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lock' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [lock] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nib' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [nib] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'paymentmethod' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [paymentmethod] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'totaldiscount' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [totaldiscount] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'totalgross' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [totalgross] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'totalNet' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [totalNet] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'transporteAllowance' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [transporteAllowance] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Vacations' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [Vacations] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'vacationsallowance' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [vacationsallowance] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'vacationsreal' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [vacationsreal] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workingdays' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [workingdays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'workingdaysreal' AND Object_ID = Object_ID(N'RH_EmployeeMonthSalary')) ALTER TABLE [RH_EmployeeMonthSalary] ADD [workingdaysreal] int DEFAULT 0
 GO 
IF OBJECT_ID(N'RH_EmployeePayroll') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dependents' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [dependents] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'grossSalary' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [grossSalary] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'holders' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [holders] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'manageSS' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [manageSS] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'payIRT' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [payIRT] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'rateFoodAllowance' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [rateFoodAllowance] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'rateirs' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [rateirs] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'syndicateRate' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [syndicateRate] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'valueHour' AND Object_ID = Object_ID(N'RH_EmployeePayroll')) ALTER TABLE [RH_EmployeePayroll] ADD [valueHour] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'RH_EmployeeSalary') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Formula' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [Formula] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerfilEmployee' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [idPerfilEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Ord' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [Ord] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'RH_EmployeeSalary')) ALTER TABLE [RH_EmployeeSalary] ADD [type] int DEFAULT 0
 GO 
IF OBJECT_ID(N'RH_EmployeeTemplate') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowanceValue' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [allowanceValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'discountValue' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [discountValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTemplatePayroll' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [idTemplatePayroll] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'incidence' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [incidence] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lock' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [lock] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'percentage' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [percentage] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'qtd' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [qtd] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'unitValue' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [unitValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'visible' AND Object_ID = Object_ID(N'RH_EmployeeTemplate')) ALTER TABLE [RH_EmployeeTemplate] ADD [visible] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'RH_ManageIRS') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'_fixed' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [_fixed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'disabledPerson' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [disabledPerson] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fixed' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [fixed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'holders' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [holders] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'incomeValue' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [incomeValue] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maritalStatus' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [maritalStatus] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Ord' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [Ord] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxAbove' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxAbove] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent0' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent0] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent1' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent1] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent2' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent2] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent3' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent3] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent4' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent4] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taxDependent5' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [taxDependent5] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'zone' AND Object_ID = Object_ID(N'RH_ManageIRS')) ALTER TABLE [RH_ManageIRS] ADD [zone] nvarchar(max)
 GO 
IF OBJECT_ID(N'RH_ManageSS') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'companyTax' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [companyTax] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeeTax' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [employeeTax] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'RH_ManageSS')) ALTER TABLE [RH_ManageSS] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'RH_TaxGuide') IS NULL
CREATE TABLE [RH_TaxGuide] (
    [idTaxGuide] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'RH_TaxGuide')) ALTER TABLE [RH_TaxGuide] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'RH_TaxGuide')) ALTER TABLE [RH_TaxGuide] ADD [deletedAt] datetime
 GO 
IF OBJECT_ID(N'RH_TemplatePayroll') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Formula' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [Formula] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPerfilEmployee' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [idPerfilEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'optional' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [optional] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Ord' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [Ord] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'RH_TemplatePayroll')) ALTER TABLE [RH_TemplatePayroll] ADD [type] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Roles') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AccessControl' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [AccessControl] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'accessRole' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [accessRole] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedBy' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [CreatedBy] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedOn' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [CreatedOn] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Error' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Error] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerson' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [IdPerson] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [IdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsAdmin' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [IsAdmin] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Manager' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Manager] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ModifiedBy' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [ModifiedBy] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ModifiedOn' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [ModifiedOn] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onlyIsData' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [onlyIsData] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OnlyTimeRoles' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [OnlyTimeRoles] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_AccessWithoutAuthorization' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_AccessWithoutAuthorization] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_AutomaticFormJustification' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_AutomaticFormJustification] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_BimestralTimeBalance' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_BimestralTimeBalance] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_DailyAlertsElapsedTime' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_DailyAlertsElapsedTime] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_DailyAlertsTimeBalance' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_DailyAlertsTimeBalance] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_DRHSchedulesWithUnknownPlanning' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_DRHSchedulesWithUnknownPlanning] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeScheduleHasAssigned' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeScheduleHasAssigned] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeScheduleNeedsApproval' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeScheduleNeedsApproval] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeScheduleWasApproved' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeScheduleWasApproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeScheduleWasCancelled' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeScheduleWasCancelled] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeScheduleWasMovedToAnotherDate' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeScheduleWasMovedToAnotherDate] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeVacationHasAssigned' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeVacationHasAssigned] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeVacationNeedsApproval' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeVacationNeedsApproval] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeVacationWasApproved' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeVacationWasApproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeVacationWasCancelled' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeVacationWasCancelled] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_EmployeeVacationWasMovedToAnotherDate' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_EmployeeVacationWasMovedToAnotherDate] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_IllnessCertEmail' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_IllnessCertEmail] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_IncompleteJustifications' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_IncompleteJustifications] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_JustificationsWithDocuments' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_JustificationsWithDocuments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_ScheduleRequest' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_ScheduleRequest] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_SitesAlerts_RegisterNAccess' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_SitesAlerts_RegisterNAccess] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_SitesAlerts_RegisterNTA' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_SitesAlerts_RegisterNTA] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Receive_Email_VacationRequest' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [Receive_Email_VacationRequest] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StringEmailsToSendEmail' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [StringEmailsToSendEmail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'system' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [system] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'timeRole' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [timeRole] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UsedInEmailNotifications' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [UsedInEmailNotifications] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UseOnlyEmailFromSelectedUser' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [UseOnlyEmailFromSelectedUser] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutAccessControl_Register' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutAccessControl_Register] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutAutomaticFormJustification' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutAutomaticFormJustification] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutBimestralBalance' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutBimestralBalance] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutFlexibleJustification' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutFlexibleJustification] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutIllnessCertificate' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutIllnessCertificate] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutIncompleteJustifications' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutIncompleteJustifications] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutJustificationsWithDocuments' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutJustificationsWithDocuments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutLatePeersEvaluation' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutLatePeersEvaluation] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutMeetingProposal' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutMeetingProposal] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutOnlineTrainingStart' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutOnlineTrainingStart] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutScheduleRequest' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutScheduleRequest] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutSchedulesWithUnknownPlanning' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutSchedulesWithUnknownPlanning] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutSitesAlerts_RegisterNAccess' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutSitesAlerts_RegisterNAccess] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutSitesAlerts_RegisterNTA' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutSitesAlerts_RegisterNTA] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutSuggestions' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutSuggestions] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutTrainingEnd' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutTrainingEnd] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnAboutVacationRequest' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnAboutVacationRequest] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WarnSchedOutsideGuestsVisits' AND Object_ID = Object_ID(N'Roles')) ALTER TABLE [Roles] ADD [WarnSchedOutsideGuestsVisits] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'Rooms') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Active' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [Active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSpaces' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [IdSpaces] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxDuration' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [MaxDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinDuration' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [MinDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDate' AND Object_ID = Object_ID(N'Rooms')) ALTER TABLE [Rooms] ADD [StartDate] datetime
 GO 
IF OBJECT_ID(N'RoomsPlaces') IS NULL
CREATE TABLE [RoomsPlaces] (
    [idRoomsPlaces] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'RoomsPlaces')) ALTER TABLE [RoomsPlaces] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'RoomsPlaces')) ALTER TABLE [RoomsPlaces] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'SalaryType') IS NULL
CREATE TABLE [SalaryType] (
    [idSalaryType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SalaryType')) ALTER TABLE [SalaryType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'SalaryType')) ALTER TABLE [SalaryType] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'Scale') IS NULL
CREATE TABLE [Scale] (
    [idScale] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [date] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idEmployees] uniqueidentifier,
    [idSchedules] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Scale')) ALTER TABLE [Scale] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Scale')) ALTER TABLE [Scale] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'Scale')) ALTER TABLE [Scale] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Scale')) ALTER TABLE [Scale] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedules' AND Object_ID = Object_ID(N'Scale')) ALTER TABLE [Scale] ADD [idSchedules] uniqueidentifier
 GO 
IF OBJECT_ID(N'ScalesRules') IS NULL
CREATE TABLE [ScalesRules] (
    [idScalesRules] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [Description] nvarchar(max),
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesRules')) ALTER TABLE [ScalesRules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'ScalesRules')) ALTER TABLE [ScalesRules] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ScalesRules')) ALTER TABLE [ScalesRules] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'ScalesServices') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'abbreviation' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [abbreviation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'characterizationPhysicalSpace' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [characterizationPhysicalSpace] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'clientMail' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [clientMail] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'clientName' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [clientName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'clientPhone' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [clientPhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'contactPerson' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [contactPerson] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deliverReport' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [deliverReport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'financeData' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [financeData] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_Father' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [id_Father] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdService' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [IdService] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'inspPeriod' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [inspPeriod] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maxEmpQuant' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [maxEmpQuant] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minEmpQuant' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [minEmpQuant] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberOfHoursPerWorkingDay' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [numberOfHoursPerWorkingDay] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'otherText' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [otherText] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'preferenceTimeLimit' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [preferenceTimeLimit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'reportFrequency' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [reportFrequency] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'serviceLocal' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [serviceLocal] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'servicePeriod' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [servicePeriod] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'serviceResp' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [serviceResp] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'servType' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [servType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'switchTimeLimit' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [switchTimeLimit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'unitary' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [unitary] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UserScales' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [UserScales] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'xmlRules' AND Object_ID = Object_ID(N'ScalesServices')) ALTER TABLE [ScalesServices] ADD [xmlRules] nvarchar(max)
 GO 
IF OBJECT_ID(N'ScalesServicesRules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'backColor' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [backColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idScalesRules' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [idScalesRules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idScalesServices' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [idScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'restrictions' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [restrictions] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'textColor' AND Object_ID = Object_ID(N'ScalesServicesRules')) ALTER TABLE [ScalesServicesRules] ADD [textColor] nvarchar(max)
 GO 
IF OBJECT_ID(N'ScalesServicesSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'aFer' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [aFer] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dom' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [dom] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fer' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [fer] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedules' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [idSchedules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberOfEmpl' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [numberOfEmpl] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberOfHoursCompensation' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [numberOfHoursCompensation] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'qua' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [qua] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'qui' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [qui] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sab' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [sab] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'seg' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [seg] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sex' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [sex] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ter' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [ter] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'vFer' AND Object_ID = Object_ID(N'ScalesServicesSchedules')) ALTER TABLE [ScalesServicesSchedules] ADD [vFer] nvarchar(max)
 GO 
IF OBJECT_ID(N'ScalesServicesSkills') IS NULL
CREATE TABLE [ScalesServicesSkills] (
    [idScalesServicesSkills] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idSkill] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ScalesServicesSkills')) ALTER TABLE [ScalesServicesSkills] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesServicesSkills')) ALTER TABLE [ScalesServicesSkills] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'ScalesServicesSkills')) ALTER TABLE [ScalesServicesSkills] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSkill' AND Object_ID = Object_ID(N'ScalesServicesSkills')) ALTER TABLE [ScalesServicesSkills] ADD [idSkill] uniqueidentifier
 GO 
IF OBJECT_ID(N'ScalesServicesWarnings') IS NULL
CREATE TABLE [ScalesServicesWarnings] (
    [idScalesServicesWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ScalesServicesWarnings')) ALTER TABLE [ScalesServicesWarnings] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ScalesServicesWarnings')) ALTER TABLE [ScalesServicesWarnings] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'ScalesServicesWarnings')) ALTER TABLE [ScalesServicesWarnings] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarnings' AND Object_ID = Object_ID(N'ScalesServicesWarnings')) ALTER TABLE [ScalesServicesWarnings] ADD [idWarnings] uniqueidentifier
 GO 
IF OBJECT_ID(N'ScheduleBreak') IS NULL
CREATE TABLE [ScheduleBreak] (
    [idScheduleBreak] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdBreaks] uniqueidentifier,
    [IdSchedules] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdBreaks' AND Object_ID = Object_ID(N'ScheduleBreak')) ALTER TABLE [ScheduleBreak] ADD [IdBreaks] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSchedules' AND Object_ID = Object_ID(N'ScheduleBreak')) ALTER TABLE [ScheduleBreak] ADD [IdSchedules] uniqueidentifier
 GO 
IF OBJECT_ID(N'Schedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'abbreviation' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [abbreviation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AvailableToAllDepartments' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [AvailableToAllDepartments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorAsColor' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [BackColorAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Breaks' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Breaks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ChangedSchedule' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [ChangedSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'color' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [color] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CountAsNightHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [CountAsNightHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EmployeeHasSchedule' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [EmployeeHasSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Enabled' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Enabled] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndOfDay' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [EndOfDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entryHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [entryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntryHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [EntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exitHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [exitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExitHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [ExitHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Fixed1' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Fixed1] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Fixed2' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [Fixed2] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStart1' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStart1] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStart1Date' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStart1Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStart2' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStart2] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStart2Date' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStart2Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStop1' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStop1] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStop1Date' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStop1Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStop2' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStop2] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FixedStop2Date' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [FixedStop2Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HourToChangeDay' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [HourToChangeDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IgnoreBreakHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [IgnoreBreakHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsEmpty' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [IsEmpty] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isento' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [isento] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsentoBreakTime' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [IsentoBreakTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maxEmpQuant' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [maxEmpQuant] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minEmpQuant' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [minEmpQuant] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinMonthWorkHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [MinMonthWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinutesMinWeekWorkHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [MinutesMinWeekWorkHours] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinWeekWorkHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [MinWeekWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minWorkHours' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [minWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MonthIsento' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [MonthIsento] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NotDiscountBreakIfWorkLessThan' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [NotDiscountBreakIfWorkLessThan] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NotDiscountBreakIfWorkLessThanMinutes' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [NotDiscountBreakIfWorkLessThanMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'scaleSchedule' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [scaleSchedule] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SchoolSchedule' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [SchoolSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startEntryHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [startEntryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartEntryHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StartEntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startExitHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [startExitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartExitHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StartExitHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartOfDay' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StartOfDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartPreviousDay' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StartPreviousDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'stopEntryHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [stopEntryHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopEntryHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StopEntryHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'stopExitHour' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [stopExitHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StopExitHourDate' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [StopExitHourDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'textColor' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [textColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColorAsColor' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [TextColorAsColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ToleranceMonthIsento' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [ToleranceMonthIsento] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ToleranceWeekIsento' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [ToleranceWeekIsento] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyComplementaryBreak' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [WeeklyComplementaryBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyRequiredBreak' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [WeeklyRequiredBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeekSchedule' AND Object_ID = Object_ID(N'Schedules')) ALTER TABLE [Schedules] ADD [WeekSchedule] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'SchedulesChanges') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Comments' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [Comments] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'day' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idScheduleAfter' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [idScheduleAfter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idScheduleBefore' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [idScheduleBefore] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSchedulesChange' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [IdSchedulesChange] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Status' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [Status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'SchedulesChanges')) ALTER TABLE [SchedulesChanges] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'SchedulesChangesRequests') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesRequest' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [idEmployeesRequest] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesTarget1' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [idEmployeesTarget1] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesTarget2' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [idEmployeesTarget2] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedulesEmployee1' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [idSchedulesEmployee1] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedulesEmployee2' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [idSchedulesEmployee2] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'status' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [status] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'statusSuperior' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [statusSuperior] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'SchedulesChangesRequests')) ALTER TABLE [SchedulesChangesRequests] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'SchedulesDepartments') IS NULL
CREATE TABLE [SchedulesDepartments] (
    [availableToAllDepartments] bit DEFAULT 0,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idSchedules] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'availableToAllDepartments' AND Object_ID = Object_ID(N'SchedulesDepartments')) ALTER TABLE [SchedulesDepartments] ADD [availableToAllDepartments] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchedulesDepartments')) ALTER TABLE [SchedulesDepartments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'SchedulesDepartments')) ALTER TABLE [SchedulesDepartments] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedules' AND Object_ID = Object_ID(N'SchedulesDepartments')) ALTER TABLE [SchedulesDepartments] ADD [idSchedules] uniqueidentifier
 GO 
IF OBJECT_ID(N'ScheduleSequence') IS NULL
CREATE TABLE [ScheduleSequence] (
    [idScheduleSequence] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [Enable] bit DEFAULT 0,
    [Name] nvarchar(max),
    [NumberDays] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'ScheduleSequence')) ALTER TABLE [ScheduleSequence] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Enable' AND Object_ID = Object_ID(N'ScheduleSequence')) ALTER TABLE [ScheduleSequence] ADD [Enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'ScheduleSequence')) ALTER TABLE [ScheduleSequence] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberDays' AND Object_ID = Object_ID(N'ScheduleSequence')) ALTER TABLE [ScheduleSequence] ADD [NumberDays] int DEFAULT 0
 GO 
IF OBJECT_ID(N'SchedulingTasks') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fridayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [fridayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'mondayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [mondayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'saturdayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [saturdayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sundayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [sundayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'thursdayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [thursdayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tuesdayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [tuesdayTasks] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'wednesdayTasks' AND Object_ID = Object_ID(N'SchedulingTasks')) ALTER TABLE [SchedulingTasks] ADD [wednesdayTasks] nvarchar(max)
 GO 
IF OBJECT_ID(N'SchoolSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'academicGroup' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [academicGroup] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'classSection' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [classSection] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'course' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [course] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'courseNumber' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [courseNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endTime' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [endTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'matter' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [matter] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'model' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [model] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startTime' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [startTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'SchoolSchedules')) ALTER TABLE [SchoolSchedules] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'SchoolSchedulesScales') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fridaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [fridaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'mondaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [mondaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'saturdaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [saturdaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sundaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [sundaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'thursdaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [thursdaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tuesdaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [tuesdaySchoolSchedules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'wednesdaySchoolSchedules' AND Object_ID = Object_ID(N'SchoolSchedulesScales')) ALTER TABLE [SchoolSchedulesScales] ADD [wednesdaySchoolSchedules] nvarchar(max)
 GO 
IF OBJECT_ID(N'Sectors') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codeEticadata' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [codeEticadata] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastSector' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [lastSector] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Sectors')) ALTER TABLE [Sectors] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'SectorsDependent') IS NULL
CREATE TABLE [SectorsDependent] (
    [idSectorsDependent] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSectors] uniqueidentifier,
    [idSectorsMain] uniqueidentifier,
    [idSectorsSecondary] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SectorsDependent')) ALTER TABLE [SectorsDependent] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SectorsDependent')) ALTER TABLE [SectorsDependent] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'SectorsDependent')) ALTER TABLE [SectorsDependent] ADD [idSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectorsMain' AND Object_ID = Object_ID(N'SectorsDependent')) ALTER TABLE [SectorsDependent] ADD [idSectorsMain] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectorsSecondary' AND Object_ID = Object_ID(N'SectorsDependent')) ALTER TABLE [SectorsDependent] ADD [idSectorsSecondary] uniqueidentifier
 GO 
IF OBJECT_ID(N'SectorsMachines') IS NULL
CREATE TABLE [SectorsMachines] (
    [idSectorsMachines] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idMachines] uniqueidentifier,
    [idSectors] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SectorsMachines')) ALTER TABLE [SectorsMachines] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SectorsMachines')) ALTER TABLE [SectorsMachines] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMachines' AND Object_ID = Object_ID(N'SectorsMachines')) ALTER TABLE [SectorsMachines] ADD [idMachines] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'SectorsMachines')) ALTER TABLE [SectorsMachines] ADD [idSectors] uniqueidentifier
 GO 
IF OBJECT_ID(N'SecurityToken') IS NULL
CREATE TABLE [SecurityToken] (
    [oid] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [action] nvarchar(max),
    [date] datetime,
    [STATE] int DEFAULT 0,
    [token] nvarchar(max),
    [username] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'action' AND Object_ID = Object_ID(N'SecurityToken')) ALTER TABLE [SecurityToken] ADD [action] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'SecurityToken')) ALTER TABLE [SecurityToken] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'STATE' AND Object_ID = Object_ID(N'SecurityToken')) ALTER TABLE [SecurityToken] ADD [STATE] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'token' AND Object_ID = Object_ID(N'SecurityToken')) ALTER TABLE [SecurityToken] ADD [token] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'username' AND Object_ID = Object_ID(N'SecurityToken')) ALTER TABLE [SecurityToken] ADD [username] nvarchar(max)
 GO 
IF OBJECT_ID(N'Skill') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedHour' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [AddedHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedUser' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [AddedUser] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'skillDescription' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [skillDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Skill')) ALTER TABLE [Skill] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'SkillsWarnings') IS NULL
CREATE TABLE [SkillsWarnings] (
    [idSkillsWarnings] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSkills] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SkillsWarnings')) ALTER TABLE [SkillsWarnings] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SkillsWarnings')) ALTER TABLE [SkillsWarnings] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSkills' AND Object_ID = Object_ID(N'SkillsWarnings')) ALTER TABLE [SkillsWarnings] ADD [idSkills] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarnings' AND Object_ID = Object_ID(N'SkillsWarnings')) ALTER TABLE [SkillsWarnings] ADD [idWarnings] uniqueidentifier
 GO 
IF OBJECT_ID(N'Spaces') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Active' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [Active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxDuration' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [MaxDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinDuration' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [MinDuration] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDate' AND Object_ID = Object_ID(N'Spaces')) ALTER TABLE [Spaces] ADD [StartDate] datetime
 GO 
IF OBJECT_ID(N'SpacesPlaces') IS NULL
CREATE TABLE [SpacesPlaces] (
    [idSpacesPlaces] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SpacesPlaces')) ALTER TABLE [SpacesPlaces] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'SpacesPlaces')) ALTER TABLE [SpacesPlaces] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'SportClasses') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'daysWeek' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [daysWeek] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdAccessZones' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [IdAccessZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxUsers' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [MaxUsers] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'start' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [start] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'stop' AND Object_ID = Object_ID(N'SportClasses')) ALTER TABLE [SportClasses] ADD [stop] datetime
 GO 
IF OBJECT_ID(N'SportTeamClass') IS NULL
CREATE TABLE [SportTeamClass] (
    [idSportTeamClass] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Code] nvarchar(max),
    [Enable] bit DEFAULT 0,
    [IdSportTeamClasses] uniqueidentifier,
    [Name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'SportTeamClass')) ALTER TABLE [SportTeamClass] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Enable' AND Object_ID = Object_ID(N'SportTeamClass')) ALTER TABLE [SportTeamClass] ADD [Enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdSportTeamClasses' AND Object_ID = Object_ID(N'SportTeamClass')) ALTER TABLE [SportTeamClass] ADD [IdSportTeamClasses] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'SportTeamClass')) ALTER TABLE [SportTeamClass] ADD [Name] nvarchar(max)
 GO 
IF OBJECT_ID(N'SportTeamClassSportClass') IS NULL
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
IF OBJECT_ID(N'SSElement') IS NULL
CREATE TABLE [SSElement] (
    [idSsElement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idSchedule] uniqueidentifier,
    [idScheduleSequence] uniqueidentifier,
    [number] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSsElement' AND Object_ID = Object_ID(N'SSElement')) ALTER TABLE [SSElement] ADD [idSsElement] uniqueidentifier NOT NULL DEFAULT NEWID()
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SSElement')) ALTER TABLE [SSElement] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedule' AND Object_ID = Object_ID(N'SSElement')) ALTER TABLE [SSElement] ADD [idSchedule] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idScheduleSequence' AND Object_ID = Object_ID(N'SSElement')) ALTER TABLE [SSElement] ADD [idScheduleSequence] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'SSElement')) ALTER TABLE [SSElement] ADD [number] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Statistics') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'connectedDevices' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [connectedDevices] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesAbsences' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesAbsences] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesExtraHours' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesExtraHours] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesFault' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesFault] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesIn' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesIn] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesLate' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesLate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesLateOut' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesLateOut] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesOnBreak' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesOnBreak] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesOthers' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesOthers] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'employeesVacation' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [employeesVacation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Statistics')) ALTER TABLE [Statistics] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'SyncToServer') IS NULL
CREATE TABLE [SyncToServer] (
    [oid] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Query] nvarchar(max),
    [crt_at] datetime,
    [upl_at] datetime,
    [STATE] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Query' AND Object_ID = Object_ID(N'SyncToServer')) ALTER TABLE [SyncToServer] ADD [Query] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'crt_at' AND Object_ID = Object_ID(N'SyncToServer')) ALTER TABLE [SyncToServer] ADD [crt_at] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'upl_at' AND Object_ID = Object_ID(N'SyncToServer')) ALTER TABLE [SyncToServer] ADD [upl_at] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'STATE' AND Object_ID = Object_ID(N'SyncToServer')) ALTER TABLE [SyncToServer] ADD [STATE] int DEFAULT 0
 GO 
IF OBJECT_ID(N'SystemAudit') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'app' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [app] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdBy' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [createdBy] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionEN' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [descriptionEN] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionES' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [descriptionES] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionFR' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [descriptionFR] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descriptionPT' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [descriptionPT] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSystemAuditType' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [idSystemAuditType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'SystemAudit')) ALTER TABLE [SystemAudit] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'SystemAuditType') IS NULL
CREATE TABLE [SystemAuditType] (
    [idSystemAuditType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [description] nvarchar(max),
    [resources] nvarchar(max),
    [token] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'SystemAuditType')) ALTER TABLE [SystemAuditType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'SystemAuditType')) ALTER TABLE [SystemAuditType] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'resources' AND Object_ID = Object_ID(N'SystemAuditType')) ALTER TABLE [SystemAuditType] ADD [resources] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'token' AND Object_ID = Object_ID(N'SystemAuditType')) ALTER TABLE [SystemAuditType] ADD [token] nvarchar(max)
 GO 
IF OBJECT_ID(N'Tag') IS NULL
CREATE TABLE [Tag] (
    [idTag] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [IdEmployees] uniqueidentifier,
    [Number] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdEmployees' AND Object_ID = Object_ID(N'Tag')) ALTER TABLE [Tag] ADD [IdEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Number' AND Object_ID = Object_ID(N'Tag')) ALTER TABLE [Tag] ADD [Number] nvarchar(max)
 GO 
IF OBJECT_ID(N'TaskManagement') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [active] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'barcodeNumber' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [barcodeNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'card' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [card] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'closedOnSgm' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [closedOnSgm] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CodeAndName' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [CodeAndName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codeAuxiliar' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [codeAuxiliar] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codExercicio' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [codExercicio] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codExercicio_encomenda' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [codExercicio_encomenda] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codSeccao' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [codSeccao] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'codSeccao_encomenda' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [codSeccao_encomenda] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expectedHours' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [expectedHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'iconBytes' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [iconBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'iconName' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [iconName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMachine' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idMachine] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idParent' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idParent] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementProfile' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idTaskManagementProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementUnits' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [idTaskManagementUnits] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ignoreToSgm' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [ignoreToSgm] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maxNumberEmployees' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [maxNumberEmployees] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minNumberEmployees' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [minNumberEmployees] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'nameDevice' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [nameDevice] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numDoc' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [numDoc] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numDoc_encomenda' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [numDoc_encomenda] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sendedEticadata' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [sendedEticadata] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexType' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [taskManagementIndexType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementIndexValue' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [taskManagementIndexValue] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tipoDoc' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [tipoDoc] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tipoDoc_encomenda' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [tipoDoc_encomenda] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagement')) ALTER TABLE [TaskManagement] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementEmployeesOrMachinesMovements') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'breakHours' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [breakHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'done' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [done] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'driveHours' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [driveHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraHours' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [extraHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesThatFinished' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idEmployeesThatFinished] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesThatStarted' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idEmployeesThatStarted] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMachines' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idMachines] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementSectors' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [idTaskManagementSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'normalHours' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [normalHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onBreak' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [onBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementEmployeesOrMachinesMovements')) ALTER TABLE [TaskManagementEmployeesOrMachinesMovements] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementMoviments') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardNumber' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [cardNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imported' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [imported] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ip' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [ip] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskNumber' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [taskNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementMoviments')) ALTER TABLE [TaskManagementMoviments] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementProduction') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'average' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [average] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'countToPackageHours' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [countToPackageHours] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementUnits' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [idTaskManagementUnits] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'indexProduction' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [indexProduction] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberMinutes' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [numberMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'packageHours' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [packageHours] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantity' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [quantity] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'waste' AND Object_ID = Object_ID(N'TaskManagementProduction')) ALTER TABLE [TaskManagementProduction] ADD [waste] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'TaskManagementProductionUnfinished') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementUnits' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [idTaskManagementUnits] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'level' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [level] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'orderSequence' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [orderSequence] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'parent' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [parent] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pause' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [pause] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantity' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [quantity] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskManagementName' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [taskManagementName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'units' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [units] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'waste' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinished')) ALTER TABLE [TaskManagementProductionUnfinished] ADD [waste] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'TaskManagementProductionUnfinishedTime') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'finished' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [finished] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementProductionUnfinished' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [idTaskManagementProductionUnfinished] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementProductionUnfinishedTime')) ALTER TABLE [TaskManagementProductionUnfinishedTime] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementProfile') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedHour' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [AddedHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AddedUser' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [AddedUser] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'taskProfileDescription' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [taskProfileDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementProfile')) ALTER TABLE [TaskManagementProfile] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementSectors') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'done' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [done] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesThatFinished' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idEmployeesThatFinished] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesThatStarted' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idEmployeesThatStarted] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMachines' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idMachines] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectorsMain' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idSectorsMain] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagementEmployeesOrMachinesMovements' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [idTaskManagementEmployeesOrMachinesMovements] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'isAvailable' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [isAvailable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'onBreak' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [onBreak] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'orderSectors' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [orderSectors] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementSectors')) ALTER TABLE [TaskManagementSectors] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TaskManagementUnits') IS NULL
CREATE TABLE [TaskManagementUnits] (
    [idTaskManagementUnits] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [IsActive] bit DEFAULT 0,
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TaskManagementUnits')) ALTER TABLE [TaskManagementUnits] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TaskManagementUnits')) ALTER TABLE [TaskManagementUnits] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'TaskManagementUnits')) ALTER TABLE [TaskManagementUnits] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'TaskManagementUnits')) ALTER TABLE [TaskManagementUnits] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TaskManagementUnits')) ALTER TABLE [TaskManagementUnits] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TeleworkPictures') IS NULL
CREATE TABLE [TeleworkPictures] (
    [deletedAt] datetime,
    [idMoviments] uniqueidentifier,
    [imageBytes] varbinary(max),
    [imageName] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TeleworkPictures')) ALTER TABLE [TeleworkPictures] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idMoviments' AND Object_ID = Object_ID(N'TeleworkPictures')) ALTER TABLE [TeleworkPictures] ADD [idMoviments] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageBytes' AND Object_ID = Object_ID(N'TeleworkPictures')) ALTER TABLE [TeleworkPictures] ADD [imageBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imageName' AND Object_ID = Object_ID(N'TeleworkPictures')) ALTER TABLE [TeleworkPictures] ADD [imageName] nvarchar(max)
 GO 
IF OBJECT_ID(N'TemperatureRecord') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Mask' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [Mask] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Number' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [Number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'temperature' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [temperature] float DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Total' AND Object_ID = Object_ID(N'TemperatureRecord')) ALTER TABLE [TemperatureRecord] ADD [Total] decimal(18, 4) DEFAULT 0
 GO 
IF OBJECT_ID(N'TimeZones') IS NULL
CREATE TABLE [TimeZones] (
    [idTimeZones] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Active] bit DEFAULT 0,
    [deletedAt] datetime,
    [name] nvarchar(max),
    [Number] int IDENTITY(1,1)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Active' AND Object_ID = Object_ID(N'TimeZones')) ALTER TABLE [TimeZones] ADD [Active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TimeZones')) ALTER TABLE [TimeZones] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'TimeZones')) ALTER TABLE [TimeZones] ADD [name] nvarchar(max)
IF EXISTS (SELECT * FROM sys.columns WHERE Name = N'Number' AND Object_ID = Object_ID(N'TimeZones') AND is_identity = 0)
BEGIN
DECLARE @TimeZonesNumberDefault nvarchar(128) = (SELECT name FROM sys.default_constraints WHERE parent_object_id = Object_ID(N'TimeZones') AND parent_column_id = (SELECT column_id FROM sys.columns WHERE Name = N'Number' AND Object_ID = Object_ID(N'TimeZones')))
IF @TimeZonesNumberDefault IS NOT NULL EXEC (N'ALTER TABLE [TimeZones] DROP CONSTRAINT [' + @TimeZonesNumberDefault + N']')
ALTER TABLE [TimeZones] DROP COLUMN [Number]
END
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Number' AND Object_ID = Object_ID(N'TimeZones')) ALTER TABLE [TimeZones] ADD [Number] int IDENTITY(1,1)
 GO 
IF OBJECT_ID(N'TimeZonesEmployeesSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorsInBio' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [doorsInBio] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'floorsInEc16' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [floorsInEc16] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroups' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [idGroups] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [idTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZonesGroupsSchedules' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [idTimeZonesGroupsSchedules] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TimeZonesEmployeesSchedules')) ALTER TABLE [TimeZonesEmployeesSchedules] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TimeZonesGroupsSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorsInBio' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [doorsInBio] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'floorsInEc16' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [floorsInEc16] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGroups' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [idGroups] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [idTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TimeZonesGroupsSchedules')) ALTER TABLE [TimeZonesGroupsSchedules] ADD [startDate] datetime
 GO 
IF OBJECT_ID(N'TimeZonesSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fri' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [fri] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hol' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [hol] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [idTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'mon' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [mon] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sat' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [sat] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'sun' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [sun] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'thu' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [thu] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tue' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [tue] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'wed' AND Object_ID = Object_ID(N'TimeZonesSchedules')) ALTER TABLE [TimeZonesSchedules] ADD [wed] uniqueidentifier
 GO 
IF OBJECT_ID(N'TimeZonesVisitorsSchedules') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorsInBio' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [doorsInBio] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'floorsInEc16' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [floorsInEc16] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTimeZones' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [idTimeZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TimeZonesVisitorsSchedules')) ALTER TABLE [TimeZonesVisitorsSchedules] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TrackingRequests') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvedRejected' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [approvedRejected] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateApprovedRejected' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [dateApprovedRejected] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateDeleted' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [dateDeleted] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DateRequest' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [DateRequest] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deleted' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [deleted] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesApprovedRejected' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [idEmployeesApprovedRejected] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesDeleted' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [idEmployeesDeleted] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesRequest' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [idEmployeesRequest] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployeesWhoMadeTheRequest' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [idEmployeesWhoMadeTheRequest] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idGeneral' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [idGeneral] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeOfTracking' AND Object_ID = Object_ID(N'TrackingRequests')) ALTER TABLE [TrackingRequests] ADD [typeOfTracking] nvarchar(max)
 GO 
IF OBJECT_ID(N'Training') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Area' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Area] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Certified' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Certified] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateTraining' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [dateTraining] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeliveryType' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [DeliveryType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Efficiency' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Efficiency] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Entity' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Entity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntityName' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [EntityName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTrainingCourse' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [idTrainingCourse] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Initiative' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Initiative] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberOfHours' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [numberOfHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Presence' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Presence] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ReferencePeriod' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [ReferencePeriod] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Schedule' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Schedule] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Theme' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [Theme] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValueTraining' AND Object_ID = Object_ID(N'Training')) ALTER TABLE [Training] ADD [ValueTraining] nvarchar(max)
 GO 
IF OBJECT_ID(N'TrainingAnnexCWorkerCompensation') IS NULL
CREATE TABLE [TrainingAnnexCWorkerCompensation] (
    [idTrainingAnnexCWorkerCompensation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [compensationMinutes] int DEFAULT 0,
    [CreatedAt] datetime,
    [deletedAt] datetime,
    [idEmployee] uniqueidentifier,
    [UpdatedAt] datetime,
    [year] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'compensationMinutes' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [compensationMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'UpdatedAt' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [UpdatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'TrainingAnnexCWorkerCompensation')) ALTER TABLE [TrainingAnnexCWorkerCompensation] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'TrainingCourse') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Area' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Area] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Certified' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Certified] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DefaultMinutes' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [DefaultMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeliveryType' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [DeliveryType] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Description' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Entity' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Entity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EntityName' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [EntityName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Initiative' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Initiative] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsMandatory' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [IsMandatory] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ReferencePeriod' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [ReferencePeriod] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Schedule' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Schedule] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Theme' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [Theme] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValueTraining' AND Object_ID = Object_ID(N'TrainingCourse')) ALTER TABLE [TrainingCourse] ADD [ValueTraining] nvarchar(max)
 GO 
IF OBJECT_ID(N'TrainingMandatoryPlan') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AlertDaysBefore' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [AlertDaysBefore] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Area' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [Area] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTrainingCourse' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [IdTrainingCourse] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Name' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [Name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RequiredMinutes' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [RequiredMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidityMonths' AND Object_ID = Object_ID(N'TrainingMandatoryPlan')) ALTER TABLE [TrainingMandatoryPlan] ADD [ValidityMonths] int DEFAULT 0
 GO 
IF OBJECT_ID(N'TrainingMandatoryPlanCourse') IS NULL
CREATE TABLE [TrainingMandatoryPlanCourse] (
    [idTrainingMandatoryPlanCourse] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdTrainingCourse] uniqueidentifier,
    [IdTrainingMandatoryPlan] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'TrainingMandatoryPlanCourse')) ALTER TABLE [TrainingMandatoryPlanCourse] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTrainingCourse' AND Object_ID = Object_ID(N'TrainingMandatoryPlanCourse')) ALTER TABLE [TrainingMandatoryPlanCourse] ADD [IdTrainingCourse] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTrainingMandatoryPlan' AND Object_ID = Object_ID(N'TrainingMandatoryPlanCourse')) ALTER TABLE [TrainingMandatoryPlanCourse] ADD [IdTrainingMandatoryPlan] uniqueidentifier
 GO 
IF OBJECT_ID(N'TrainingMandatoryPlanTarget') IS NULL
CREATE TABLE [TrainingMandatoryPlanTarget] (
    [idTrainingMandatoryPlanTarget] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DeletedAt] datetime,
    [IdTrainingMandatoryPlan] uniqueidentifier,
    [TargetId] uniqueidentifier,
    [TargetType] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DeletedAt' AND Object_ID = Object_ID(N'TrainingMandatoryPlanTarget')) ALTER TABLE [TrainingMandatoryPlanTarget] ADD [DeletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTrainingMandatoryPlan' AND Object_ID = Object_ID(N'TrainingMandatoryPlanTarget')) ALTER TABLE [TrainingMandatoryPlanTarget] ADD [IdTrainingMandatoryPlan] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TargetId' AND Object_ID = Object_ID(N'TrainingMandatoryPlanTarget')) ALTER TABLE [TrainingMandatoryPlanTarget] ADD [TargetId] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TargetType' AND Object_ID = Object_ID(N'TrainingMandatoryPlanTarget')) ALTER TABLE [TrainingMandatoryPlanTarget] ADD [TargetType] int DEFAULT 0
 GO 
IF OBJECT_ID(N'TruckStation') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdCreatedByEmployee' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [IdCreatedByEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'month' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantity' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [quantity] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'saturdayMinutesConsumed' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [saturdayMinutesConsumed] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'weekdayMinutesConsumed' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [weekdayMinutesConsumed] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'TruckStation')) ALTER TABLE [TruckStation] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'TypeExtraHours') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndTime' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [EndTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'factor' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [factor] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdTypeExtraHoursByCountry' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [IdTypeExtraHoursByCountry] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsByPeriod' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [IsByPeriod] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberHours' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [numberHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartTime' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [StartTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TypeExtraHours')) ALTER TABLE [TypeExtraHours] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'TypeExtraHoursByCountry') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndTime' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [EndTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'factor' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [factor] decimal(18, 4) DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCountry' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [idCountry] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTypeExtraHours' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [idTypeExtraHours] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsByPeriod' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [IsByPeriod] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberHours' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [numberHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartTime' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [StartTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'TypeExtraHoursByCountry')) ALTER TABLE [TypeExtraHoursByCountry] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'Users') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'adminApproval' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [adminApproval] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AdminApprovalBool' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [AdminApprovalBool] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowCloseTasks' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [allowCloseTasks] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allReasonsAvailable' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [allReasonsAvailable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allScalesAvailable' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [allScalesAvailable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allSectorsAvailable' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [allSectorsAvailable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'automaticApproval' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [automaticApproval] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'changePasswordNextLogin' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [changePasswordNextLogin] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'email' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [email] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'need2FA' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [need2FA] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'notAppearOnSectorsAddMovements' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [notAppearOnSectorsAddMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'password' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [password] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'phone' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [phone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'showAllSectorOnSectorsAddMovements' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [showAllSectorOnSectorsAddMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'showAllTasks' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [showAllTasks] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'username' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [username] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'usernameAD' AND Object_ID = Object_ID(N'Users')) ALTER TABLE [Users] ADD [usernameAD] nvarchar(max)
 GO 
IF OBJECT_ID(N'UsersCostCenter') IS NULL
CREATE TABLE [UsersCostCenter] (
    [idUsersCostCenter] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idCostCenter] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersCostCenter')) ALTER TABLE [UsersCostCenter] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersCostCenter')) ALTER TABLE [UsersCostCenter] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCostCenter' AND Object_ID = Object_ID(N'UsersCostCenter')) ALTER TABLE [UsersCostCenter] ADD [idCostCenter] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersCostCenter')) ALTER TABLE [UsersCostCenter] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersDepartment') IS NULL
CREATE TABLE [UsersDepartment] (
    [idUsersDepartment] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersDepartment')) ALTER TABLE [UsersDepartment] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersDepartment')) ALTER TABLE [UsersDepartment] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'UsersDepartment')) ALTER TABLE [UsersDepartment] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersDepartment')) ALTER TABLE [UsersDepartment] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersDevices') IS NULL
CREATE TABLE [UsersDevices] (
    [idUsersDevices] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersDevices')) ALTER TABLE [UsersDevices] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersDevices')) ALTER TABLE [UsersDevices] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'UsersDevices')) ALTER TABLE [UsersDevices] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersDevices')) ALTER TABLE [UsersDevices] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersExternal') IS NULL
CREATE TABLE [UsersExternal] (
    [date] datetime,
    [key] nvarchar(max),
    [login] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'UsersExternal')) ALTER TABLE [UsersExternal] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'key' AND Object_ID = Object_ID(N'UsersExternal')) ALTER TABLE [UsersExternal] ADD [key] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'login' AND Object_ID = Object_ID(N'UsersExternal')) ALTER TABLE [UsersExternal] ADD [login] nvarchar(max)
 GO 
IF OBJECT_ID(N'UsersFunctions') IS NULL
CREATE TABLE [UsersFunctions] (
    [idUsersFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idFunctions] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersFunctions')) ALTER TABLE [UsersFunctions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersFunctions')) ALTER TABLE [UsersFunctions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idFunctions' AND Object_ID = Object_ID(N'UsersFunctions')) ALTER TABLE [UsersFunctions] ADD [idFunctions] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersFunctions')) ALTER TABLE [UsersFunctions] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersInDevice') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorsInBio' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [doorsInBio] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasBiophoto' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasBiophoto] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasCard' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasCard] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasFace' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasFace] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasFaceVisibleLight' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasFaceVisibleLight] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasFingerPrint' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasFingerPrint] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasPalm' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasPalm] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasPassword' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [HasPassword] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Id_Device' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [Id_Device] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Id_Employees' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [Id_Employees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Id_UsersInDevice' AND Object_ID = Object_ID(N'UsersInDevice')) ALTER TABLE [UsersInDevice] ADD [Id_UsersInDevice] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersPasswordRequestChange') IS NULL
CREATE TABLE [UsersPasswordRequestChange] (
    [idUsersPasswordRequestChange] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idUsers] uniqueidentifier,
    [passwordChanged] bit DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersPasswordRequestChange')) ALTER TABLE [UsersPasswordRequestChange] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersPasswordRequestChange')) ALTER TABLE [UsersPasswordRequestChange] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersPasswordRequestChange')) ALTER TABLE [UsersPasswordRequestChange] ADD [idUsers] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'passwordChanged' AND Object_ID = Object_ID(N'UsersPasswordRequestChange')) ALTER TABLE [UsersPasswordRequestChange] ADD [passwordChanged] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'UsersPasswordRequestChange')) ALTER TABLE [UsersPasswordRequestChange] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'UsersReasons') IS NULL
CREATE TABLE [UsersReasons] (
    [idUsersReasons] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idReasons] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersReasons')) ALTER TABLE [UsersReasons] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersReasons')) ALTER TABLE [UsersReasons] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idReasons' AND Object_ID = Object_ID(N'UsersReasons')) ALTER TABLE [UsersReasons] ADD [idReasons] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersReasons')) ALTER TABLE [UsersReasons] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersRoles') IS NULL
CREATE TABLE [UsersRoles] (
    [idUsersRoles] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idRoles] uniqueidentifier,
    [idUsers] uniqueidentifier,
    [Users_Id] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersRoles')) ALTER TABLE [UsersRoles] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersRoles')) ALTER TABLE [UsersRoles] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idRoles' AND Object_ID = Object_ID(N'UsersRoles')) ALTER TABLE [UsersRoles] ADD [idRoles] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersRoles')) ALTER TABLE [UsersRoles] ADD [idUsers] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Users_Id' AND Object_ID = Object_ID(N'UsersRoles')) ALTER TABLE [UsersRoles] ADD [Users_Id] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersScales') IS NULL
CREATE TABLE [UsersScales] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [id_ScalesServices] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersScales')) ALTER TABLE [UsersScales] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersScales')) ALTER TABLE [UsersScales] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_ScalesServices' AND Object_ID = Object_ID(N'UsersScales')) ALTER TABLE [UsersScales] ADD [id_ScalesServices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersScales')) ALTER TABLE [UsersScales] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersSectors') IS NULL
CREATE TABLE [UsersSectors] (
    [idUsersSectors] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idSectors] uniqueidentifier,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersSectors')) ALTER TABLE [UsersSectors] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'UsersSectors')) ALTER TABLE [UsersSectors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSectors' AND Object_ID = Object_ID(N'UsersSectors')) ALTER TABLE [UsersSectors] ADD [idSectors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersSectors')) ALTER TABLE [UsersSectors] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'UsersToProcess') IS NULL
CREATE TABLE [UsersToProcess] (
    [idUsersToProcess] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [activeOrDisable] bit DEFAULT 0,
    [card] nvarchar(max),
    [code] nvarchar(max),
    [createdAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'activeOrDisable' AND Object_ID = Object_ID(N'UsersToProcess')) ALTER TABLE [UsersToProcess] ADD [activeOrDisable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'card' AND Object_ID = Object_ID(N'UsersToProcess')) ALTER TABLE [UsersToProcess] ADD [card] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'UsersToProcess')) ALTER TABLE [UsersToProcess] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersToProcess')) ALTER TABLE [UsersToProcess] ADD [createdAt] datetime
 GO 
IF OBJECT_ID(N'UsersVerificationCode') IS NULL
CREATE TABLE [UsersVerificationCode] (
    [idUsersVerificationCode] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [code] nvarchar(max),
    [createdAt] datetime,
    [idUsers] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'code' AND Object_ID = Object_ID(N'UsersVerificationCode')) ALTER TABLE [UsersVerificationCode] ADD [code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'UsersVerificationCode')) ALTER TABLE [UsersVerificationCode] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'UsersVerificationCode')) ALTER TABLE [UsersVerificationCode] ADD [idUsers] uniqueidentifier
 GO 
IF OBJECT_ID(N'VacationEnhancementRule') IS NULL
CREATE TABLE [VacationEnhancementRule] (
    [id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [CreatedAt] datetime,
    [FirstYear] int DEFAULT 0,
    [IdPerson] uniqueidentifier,
    [IsActive] bit DEFAULT 0,
    [MaxAbsences] int DEFAULT 0,
    [NumberDaysToAdd] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CreatedAt' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [CreatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FirstYear' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [FirstYear] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerson' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [IdPerson] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsActive' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [IsActive] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MaxAbsences' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [MaxAbsences] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NumberDaysToAdd' AND Object_ID = Object_ID(N'VacationEnhancementRule')) ALTER TABLE [VacationEnhancementRule] ADD [NumberDaysToAdd] int DEFAULT 0
 GO 
IF OBJECT_ID(N'Vacations') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approved' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [approved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ApprovedByAdmin' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [ApprovedByAdmin] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'approvedBySuperior' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [approvedBySuperior] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateOfProccess' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [dateOfProccess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDay' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [EndDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdLicenseTypes' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [IdLicenseTypes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdMovementReason' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [IdMovementReason] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVacationsType' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [idVacationsType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberDays' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [numberDays] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Old' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [Old] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDay' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [StartDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'typeVacation' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [typeVacation] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Vacations')) ALTER TABLE [Vacations] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'VacationsConfiguration') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AlertsWhenMovements' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [AlertsWhenMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AllowEmployeesChangeBackVacations' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [AllowEmployeesChangeBackVacations] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColor' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [BackColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColorWhenMovements' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [BackColorWhenMovements] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Color' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [Color] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ColorWhenMovements' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [ColorWhenMovements] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Days' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [Days] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DifferentColorsWhenMovements' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [DifferentColorsWhenMovements] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DiscountIfWork' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [DiscountIfWork] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'firstYear' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [firstYear] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdPerson' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [IdPerson] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastYear' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [lastYear] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numberDaysToAdd' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [numberDaysToAdd] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'OneDay' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [OneDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oneDayForEachMonthOfWork' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [oneDayForEachMonthOfWork] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TwoDay' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [TwoDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'twoDayForEachMonthOfWork' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [twoDayForEachMonthOfWork] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VacationsCantCancelApproved' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [VacationsCantCancelApproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VacationsEnhancementRules' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [VacationsEnhancementRules] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VacationsMinConsecutiveDays' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [VacationsMinConsecutiveDays] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WithoutSchedule' AND Object_ID = Object_ID(N'VacationsConfiguration')) ALTER TABLE [VacationsConfiguration] ADD [WithoutSchedule] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'VacationsResume') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Available' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [Available] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Code' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [Code] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ManualyClassified' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [ManualyClassified] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Notes' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [Notes] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'older' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [older] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'olderApproved' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [olderApproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Total' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [Total] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Used' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [Used] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'year' AND Object_ID = Object_ID(N'VacationsResume')) ALTER TABLE [VacationsResume] ADD [year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'VacationsType') IS NULL
CREATE TABLE [VacationsType] (
    [idVacationsType] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [VacationsDescription] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'VacationsType')) ALTER TABLE [VacationsType] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VacationsType')) ALTER TABLE [VacationsType] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'VacationsDescription' AND Object_ID = Object_ID(N'VacationsType')) ALTER TABLE [VacationsType] ADD [VacationsDescription] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorAssociation') IS NULL
CREATE TABLE [VisitorAssociation] (
    [AssociationCardNumber] nvarchar(max),
    [deletedAt] datetime,
    [idAssociations] uniqueidentifier,
    [idAssociationVisitor] uniqueidentifier,
    [idVisitorMaster] uniqueidentifier,
    [MasterCardNumber] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AssociationCardNumber' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [AssociationCardNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAssociations' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [idAssociations] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAssociationVisitor' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [idAssociationVisitor] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitorMaster' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [idVisitorMaster] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MasterCardNumber' AND Object_ID = Object_ID(N'VisitorAssociation')) ALTER TABLE [VisitorAssociation] ADD [MasterCardNumber] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorCardRequisition') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balance' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [balance] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardNumber' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [cardNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardsInHexa' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [cardsInHexa] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'expiringDate' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [expiringDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCardProfile' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [idCardProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdDevicesType' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [IdDevicesType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitor' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [idVisitor] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'originalNumber' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [originalNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'requisitionDate' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [requisitionDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'returnDate' AND Object_ID = Object_ID(N'VisitorCardRequisition')) ALTER TABLE [VisitorCardRequisition] ADD [returnDate] datetime
 GO 
IF OBJECT_ID(N'Visitors') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'address' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [address] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowAcess' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [allowAcess] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowMasterAssociation' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [allowMasterAssociation] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'allowNegativeBalance' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [allowNegativeBalance] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'annuity' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [annuity] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cellphone' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [cellphone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'company' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [company] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateBirth' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [dateBirth] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateRegistration' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [dateRegistration] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'docNumber' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [docNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'email' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [email] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyName' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [emergencyName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'emergencyPhone' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [emergencyPhone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'family' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [family] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fiscalNumber' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [fiscalNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'gender' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [gender] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'GenerateRandomQrcode' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [GenerateRandomQrcode] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'goals' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [goals] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'healthObservations' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [healthObservations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idCardProfile' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [idCardProfile] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDocuments' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [idDocuments] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idUsers' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [idUsers] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitorCardRequisition' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [idVisitorCardRequisition] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastPayment' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [lastPayment] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'maritalStatus' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [maritalStatus] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'master' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [master] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'monthlyPayment' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [monthlyPayment] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'observations' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'oidClientPos' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [oidClientPos] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'package' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [package] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'password' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [password] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personalTrainerName' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [personalTrainerName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'personalTrainerSchedule' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [personalTrainerSchedule] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'phone' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [phone] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'preferences' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [preferences] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'profession' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [profession] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'protocol' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [protocol] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'registerDate' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [registerDate] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'template' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [template] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'weight' AND Object_ID = Object_ID(N'Visitors')) ALTER TABLE [Visitors] ADD [weight] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorsAlerts') IS NULL
CREATE TABLE [VisitorsAlerts] (
    [idVisitorsAlerts] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idAlerts] uniqueidentifier,
    [lastProcess] datetime,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsAlerts')) ALTER TABLE [VisitorsAlerts] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAlerts' AND Object_ID = Object_ID(N'VisitorsAlerts')) ALTER TABLE [VisitorsAlerts] ADD [idAlerts] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'lastProcess' AND Object_ID = Object_ID(N'VisitorsAlerts')) ALTER TABLE [VisitorsAlerts] ADD [lastProcess] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'VisitorsAlerts')) ALTER TABLE [VisitorsAlerts] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'VisitorsCardChargeMoviments') IS NULL
CREATE TABLE [VisitorsCardChargeMoviments] (
    [cardNumber] nvarchar(max),
    [date] datetime,
    [deletedAt] datetime,
    [idVisitors] uniqueidentifier,
    [value] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cardNumber' AND Object_ID = Object_ID(N'VisitorsCardChargeMoviments')) ALTER TABLE [VisitorsCardChargeMoviments] ADD [cardNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'VisitorsCardChargeMoviments')) ALTER TABLE [VisitorsCardChargeMoviments] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsCardChargeMoviments')) ALTER TABLE [VisitorsCardChargeMoviments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsCardChargeMoviments')) ALTER TABLE [VisitorsCardChargeMoviments] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'value' AND Object_ID = Object_ID(N'VisitorsCardChargeMoviments')) ALTER TABLE [VisitorsCardChargeMoviments] ADD [value] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorsInDevice') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'doorsInBio' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [doorsInBio] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'enable' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [enable] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasCard' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [hasCard] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasFace' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [hasFace] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasFingerPrint' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [hasFingerPrint] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasPalm' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [hasPalm] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'hasPassword' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [hasPassword] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'number' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [number] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'privilege' AND Object_ID = Object_ID(N'VisitorsInDevice')) ALTER TABLE [VisitorsInDevice] ADD [privilege] int DEFAULT 0
 GO 
IF OBJECT_ID(N'VisitorsNotification') IS NULL
CREATE TABLE [VisitorsNotification] (
    [idVisitorsNotification] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [deletedAt] datetime,
    [idEmployees] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [notified] bit DEFAULT 0,
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsNotification')) ALTER TABLE [VisitorsNotification] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'VisitorsNotification')) ALTER TABLE [VisitorsNotification] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsNotification')) ALTER TABLE [VisitorsNotification] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'notified' AND Object_ID = Object_ID(N'VisitorsNotification')) ALTER TABLE [VisitorsNotification] ADD [notified] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'VisitorsNotification')) ALTER TABLE [VisitorsNotification] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'VisitorsParkTickets') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'alreadyExit' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [alreadyExit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'alreadyPaid' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [alreadyPaid] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datePaid' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [datePaid] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datePrint' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [datePrint] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ticketNumber' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [ticketNumber] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'VisitorsParkTickets')) ALTER TABLE [VisitorsParkTickets] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'VisitorSport') IS NULL
CREATE TABLE [VisitorSport] (
    [idVisitorSport] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DaillyEntries] int DEFAULT 0,
    [EndDate] datetime,
    [IdVisitors] uniqueidentifier,
    [IdVisitorsSport] uniqueidentifier,
    [StartDate] datetime,
    [WeekEntries] int DEFAULT 0
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DaillyEntries' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [DaillyEntries] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndDate' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [EndDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdVisitors' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [IdVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IdVisitorsSport' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [IdVisitorsSport] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartDate' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [StartDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeekEntries' AND Object_ID = Object_ID(N'VisitorSport')) ALTER TABLE [VisitorSport] ADD [WeekEntries] int DEFAULT 0
 GO 
IF OBJECT_ID(N'VisitorsPrintTickets') IS NULL
CREATE TABLE [VisitorsPrintTickets] (
    [AlreadyEnter] int DEFAULT 0,
    [alreadyExit] int DEFAULT 0,
    [datePrint] datetime,
    [deletedAt] datetime,
    [idDevices] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [ticketNumber] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AlreadyEnter' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [AlreadyEnter] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'alreadyExit' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [alreadyExit] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datePrint' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [datePrint] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDevices' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [idDevices] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ticketNumber' AND Object_ID = Object_ID(N'VisitorsPrintTickets')) ALTER TABLE [VisitorsPrintTickets] ADD [ticketNumber] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorsPrintTicketsLastNumber') IS NULL
CREATE TABLE [VisitorsPrintTicketsLastNumber] (
    [ticketNumber] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ticketNumber' AND Object_ID = Object_ID(N'VisitorsPrintTicketsLastNumber')) ALTER TABLE [VisitorsPrintTicketsLastNumber] ADD [ticketNumber] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorsQrCode') IS NULL
CREATE TABLE [VisitorsQrCode] (
    [deletedAt] datetime,
    [idVisitors] uniqueidentifier,
    [qrcode] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsQrCode')) ALTER TABLE [VisitorsQrCode] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsQrCode')) ALTER TABLE [VisitorsQrCode] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'qrcode' AND Object_ID = Object_ID(N'VisitorsQrCode')) ALTER TABLE [VisitorsQrCode] ADD [qrcode] nvarchar(max)
 GO 
IF OBJECT_ID(N'VisitorsSportAccessZones') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitorsSportAccessZones' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [idVisitorsSportAccessZones] uniqueidentifier NOT NULL DEFAULT NEWID()
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'balance' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [balance] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dailyEntries' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [dailyEntries] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endDate' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [endDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idAccessZones' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [idAccessZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idType' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [idType] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'monthEntries' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [monthEntries] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startDate' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [startDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [type] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'weekEntries' AND Object_ID = Object_ID(N'VisitorsSportAccessZones')) ALTER TABLE [VisitorsSportAccessZones] ADD [weekEntries] int DEFAULT 0
 GO 
IF OBJECT_ID(N'VisitorsSportClasses') IS NULL
CREATE TABLE [VisitorsSportClasses] (
    [deletedAt] datetime,
    [idSportClasses] uniqueidentifier,
    [idVisitors] uniqueidentifier,
    [start] datetime,
    [stop] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'VisitorsSportClasses')) ALTER TABLE [VisitorsSportClasses] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSportClasses' AND Object_ID = Object_ID(N'VisitorsSportClasses')) ALTER TABLE [VisitorsSportClasses] ADD [idSportClasses] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idVisitors' AND Object_ID = Object_ID(N'VisitorsSportClasses')) ALTER TABLE [VisitorsSportClasses] ADD [idVisitors] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'start' AND Object_ID = Object_ID(N'VisitorsSportClasses')) ALTER TABLE [VisitorsSportClasses] ADD [start] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'stop' AND Object_ID = Object_ID(N'VisitorsSportClasses')) ALTER TABLE [VisitorsSportClasses] ADD [stop] datetime
 GO 
IF OBJECT_ID(N'Warnings') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'entryDate' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [entryDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'publishDate' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [publishDate] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'title' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [title] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Warnings')) ALTER TABLE [Warnings] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'WarningsDepartments') IS NULL
CREATE TABLE [WarningsDepartments] (
    [deletedAt] datetime,
    [idDepartment] uniqueidentifier,
    [idWarnings] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WarningsDepartments')) ALTER TABLE [WarningsDepartments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idDepartment' AND Object_ID = Object_ID(N'WarningsDepartments')) ALTER TABLE [WarningsDepartments] ADD [idDepartment] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarnings' AND Object_ID = Object_ID(N'WarningsDepartments')) ALTER TABLE [WarningsDepartments] ADD [idWarnings] uniqueidentifier
 GO 
IF OBJECT_ID(N'WarningsDocuments') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'documentBytes' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [documentBytes] varbinary(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'documentName' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [documentName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarnings' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [idWarnings] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsDeleted' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [IsDeleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsEdited' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [IsEdited] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'WarningsDocuments')) ALTER TABLE [WarningsDocuments] ADD [IsNew] bit DEFAULT 0
 GO 
IF OBJECT_ID(N'WarningsDocumentsEmployees') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateDownload' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [dateDownload] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'dateReaded' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [dateReaded] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'download' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [download] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWarningsDocuments' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [idWarningsDocuments] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'readed' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [readed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'WarningsDocumentsEmployees')) ALTER TABLE [WarningsDocumentsEmployees] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'WorkFunctions') IS NULL
CREATE TABLE [WorkFunctions] (
    [idWorkFunctions] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [description] nvarchar(max),
    [name] nvarchar(max),
    [updatedAt] datetime
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'WorkFunctions')) ALTER TABLE [WorkFunctions] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WorkFunctions')) ALTER TABLE [WorkFunctions] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'description' AND Object_ID = Object_ID(N'WorkFunctions')) ALTER TABLE [WorkFunctions] ADD [description] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'WorkFunctions')) ALTER TABLE [WorkFunctions] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'WorkFunctions')) ALTER TABLE [WorkFunctions] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'WorkInformation') IS NULL
CREATE TABLE [WorkInformation] (
    [idWorkInformation] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [name] nvarchar(max)
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'WorkInformation')) ALTER TABLE [WorkInformation] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WorkInformation')) ALTER TABLE [WorkInformation] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'WorkInformation')) ALTER TABLE [WorkInformation] ADD [name] nvarchar(max)
 GO 
IF OBJECT_ID(N'WorkResume') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceDescription' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceDescription] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceDescriptionCode' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceDescriptionCode] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceDescriptionDetails' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceDescriptionDetails] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceDescriptionOnlyName' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceDescriptionOnlyName] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceHours] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'AbsenceMinutes' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [AbsenceMinutes] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BackColor' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [BackColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'BreakHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [BreakHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ChangedSchedule' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ChangedSchedule] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'closed' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [closed] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ClosedToEmployees' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ClosedToEmployees] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Comments' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Comments] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Compensation' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Compensation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'CompensatoryBreak' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [CompensatoryBreak] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'compensatoryBreakSeconds' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [compensatoryBreakSeconds] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'date' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Day' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Day] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'DriveHour' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [DriveHour] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EfectiveWorkHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [EfectiveWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EfectiveWorkHoursManual' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [EfectiveWorkHoursManual] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EfectiveWorkHoursManualValue' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [EfectiveWorkHoursManualValue] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'EndOfDay' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [EndOfDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExpectedBreakHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExpectedBreakHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraDiurnal' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraDiurnal] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraEnd' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [extraHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraHoursAproved' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraHoursAproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraHoursManual' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraHoursManual] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraHoursManualValue' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraHoursManualValue] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraHoursOriginalValue' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraHoursOriginalValue] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraHoursToDisplay' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraHoursToDisplay] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraNight' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraNight] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraNightEnd' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraNightEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraNightStart' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraNightStart] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ExtraStart' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ExtraStart] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Fault' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Fault] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'FullEfectiveWorkHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [FullEfectiveWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Fundament' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Fundament] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasAbsencesToApprove' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HasAbsencesToApprove] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasExceptions' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HasExceptions] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasHoursPackageToApprove' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HasHoursPackageToApprove] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasMovementsToApprove' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HasMovementsToApprove] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HasVacationsToApprove' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HasVacationsToApprove] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HolidayAfter8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HolidayAfter8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HolidayUntil8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HolidayUntil8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HOUR' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HOUR] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursEfectiveWork' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursEfectiveWork] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursEfectiveWorkManualValue' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursEfectiveWorkManualValue] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursExpectedWork' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursExpectedWork] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursExtra' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursExtra] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursExtraManual' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursExtraManual] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursExtraOriginal' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursExtraOriginal] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'HoursLateTime' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [HoursLateTime] real DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployee' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [idEmployee] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idSchedule' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [idSchedule] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWorkInformation' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [idWorkInformation] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Isento' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Isento] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsHoliday' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsHoliday] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsNew' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsNew] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsOnAbsences' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsOnAbsences] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsOnVacancies' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsOnVacancies] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsPackageHoursDay' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsPackageHoursDay] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'IsTeleworkDay' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [IsTeleworkDay] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Late' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Late] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'LateTime' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [LateTime] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M1' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M1] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M10' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M10] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M2' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M2] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M3' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M3] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M4' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M4] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M5' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M5] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M6' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M6] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M7' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M7] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M8' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M8] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'M9' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [M9] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'meal' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [meal] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'minute' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [minute] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'MinWorkHours' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [MinWorkHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Month' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Month] int DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NightWork' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [NightWork] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'NotTratedExceptions' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [NotTratedExceptions] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Observations' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Observations] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'RemoveBreakHour' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [RemoveBreakHour] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'StartOfDay' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [StartOfDay] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'SystemAbsencesDeleted' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [SystemAbsencesDeleted] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'TextColor' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [TextColor] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidatedForExport' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ValidatedForExport] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ValidationObs' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [ValidationObs] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyComplementaryBreakAfter8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [WeeklyComplementaryBreakAfter8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyComplementaryBreakUntil8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [WeeklyComplementaryBreakUntil8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyRequiredBreakAfter8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [WeeklyRequiredBreakAfter8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'WeeklyRequiredBreakUntil8h' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [WeeklyRequiredBreakUntil8h] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Year' AND Object_ID = Object_ID(N'WorkResume')) ALTER TABLE [WorkResume] ADD [Year] int DEFAULT 0
 GO 
IF OBJECT_ID(N'WorkResumeExtraHours') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'compensation' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [compensation] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Date' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [Date] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraEnd' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [extraEnd] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraHours' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [extraHours] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraHoursApproved' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [extraHoursApproved] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'extraStart' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [extraStart] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'fundament' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [fundament] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idWorkResume' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [idWorkResume] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [updatedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'validationObs' AND Object_ID = Object_ID(N'WorkResumeExtraHours')) ALTER TABLE [WorkResumeExtraHours] ADD [validationObs] nvarchar(max)
 GO 
IF OBJECT_ID(N'Zones') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'active' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [active] bit DEFAULT 0
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Coordinates' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [Coordinates] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'endHour' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [endHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idEmployees' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [idEmployees] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'name' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [name] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'Radius' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [Radius] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'startHour' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [startHour] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'updatedAt' AND Object_ID = Object_ID(N'Zones')) ALTER TABLE [Zones] ADD [updatedAt] datetime
 GO 
IF OBJECT_ID(N'ZonesGeofences') IS NULL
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'coordinates' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [coordinates] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [id] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idPolygons' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [idPolygons] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idZones' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [idZones] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'radius' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [radius] nvarchar(max)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'type' AND Object_ID = Object_ID(N'ZonesGeofences')) ALTER TABLE [ZonesGeofences] ADD [type] nvarchar(max)
 GO 
IF OBJECT_ID(N'ZonesTaskManagement') IS NULL
CREATE TABLE [ZonesTaskManagement] (
    [idZonesTaskManagement] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [createdAt] datetime,
    [deletedAt] datetime,
    [idTaskManagement] uniqueidentifier,
    [idZones] uniqueidentifier
)
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'createdAt' AND Object_ID = Object_ID(N'ZonesTaskManagement')) ALTER TABLE [ZonesTaskManagement] ADD [createdAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'deletedAt' AND Object_ID = Object_ID(N'ZonesTaskManagement')) ALTER TABLE [ZonesTaskManagement] ADD [deletedAt] datetime
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idTaskManagement' AND Object_ID = Object_ID(N'ZonesTaskManagement')) ALTER TABLE [ZonesTaskManagement] ADD [idTaskManagement] uniqueidentifier
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'idZones' AND Object_ID = Object_ID(N'ZonesTaskManagement')) ALTER TABLE [ZonesTaskManagement] ADD [idZones] uniqueidentifier
 GO 
DROP VIEW IF EXISTS [DashboardMovements]
 GO 
CREATE VIEW [DashboardMovements] AS SELECT e.number, e.name, m.* FROM Moviments m INNER JOIN Employees e ON e.idEmployees = m.idEmployee WHERE m.deletedAt IS NULL
 GO 
DROP VIEW IF EXISTS [DashboardZoneMovements]
 GO 
CREATE VIEW [DashboardZoneMovements] AS SELECT z.name AS zone, e.number, e.name, m.* FROM Moviments m INNER JOIN Zones z ON z.idZones = m.idZones INNER JOIN Employees e ON e.idEmployees = m.idEmployee WHERE m.deletedAt IS NULL
 GO 
DROP VIEW IF EXISTS [DashboardStatistics]
 GO 
CREATE VIEW [DashboardStatistics] AS SELECT * FROM [Statistics] WHERE deletedAt IS NULL
 GO 
DROP VIEW IF EXISTS [DashboardWarnings]
 GO 
CREATE VIEW [DashboardWarnings] AS SELECT e.number, e.name, w.* FROM Warnings w LEFT JOIN Employees e ON e.idEmployees = w.idEmployees WHERE w.deletedAt IS NULL
 GO 
DROP VIEW IF EXISTS [DashboardCommunications]
 GO 
CREATE VIEW [DashboardCommunications] AS SELECT * FROM CommandsDevices WHERE deletedAt IS NULL
 GO 
DROP VIEW IF EXISTS [DashboardOccupationDevice]
 GO 
CREATE VIEW [DashboardOccupationDevice] AS SELECT d.name, CONVERT(date, m.date) AS date, COUNT(DISTINCT m.idEmployee) AS total FROM Moviments m INNER JOIN Devices d ON d.idDevices = m.device WHERE m.deletedAt IS NULL GROUP BY d.name, CONVERT(date, m.date)
 GO 
DROP VIEW IF EXISTS [DashboardOccupationZone]
 GO 
CREATE VIEW [DashboardOccupationZone] AS SELECT z.name, CONVERT(date, m.date) AS date, COUNT(DISTINCT m.idEmployee) AS total FROM Moviments m INNER JOIN Zones z ON z.idZones = m.idZones WHERE m.deletedAt IS NULL GROUP BY z.name, CONVERT(date, m.date)
 GO 
