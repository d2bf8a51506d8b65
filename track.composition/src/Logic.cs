/*
 * Builds the per-session context of one client: it resolves the tenant database connection, runs
 * schema migrations when asked, and wires every repository and service onto a single shared
 * GenericRepository. Callers then run LoadParameters to fill the cached lookup tables,
 * LoadEmployeeDetails to bind the signed-in user, and LoadDetails to derive that user's visible
 * lists, menus and home page, in that order, because each step reads state the previous one stored
 * on EmployeeDetails and AuxiliarTables. The remaining methods read or refresh that cached state:
 * holiday checks, function-permission checks, the employee aggregate, menu generation from XML and
 * the device/door picker entries.
 */
namespace track.composition
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using track.application.Dtos.Aggregates;
    using track.application.Dtos.Helpers;
    using track.application.Helpers;
    using track.application.Interfaces;
    using track.application.Logic;
    using track.application.Models;
    using track.application.Reporting;
    using track.application.Services;
    using track.domain;
    using track.domain.CloudEntities;
    using track.domain.Entities;
    using track.domain.Helpers;
    using track.infrastructure.data.Repositories;
    using track.infrastructure.data.Services;
    using track.infrastructure.logging;

    /// <summary>
    /// Acts as the ILogicContext handed to Parameters, Core, ReportsManager and TruckStationLogic,
    /// so those objects reach the repositories and cached state through this one instance.
    /// </summary>
    public class Logic : ILogicContext
    {
        #region Properties

        /// <summary>
        /// Replaced wholesale by LoadParameters with the instance that Parameters.LoadParameters
        /// returns.
        /// </summary>
        public Parameters Parameters { get; set; }
        public Core Core { get; set; }
        /// <summary>
        /// Cache of lookup tables filled by LoadAuxiliarTables; IsHoliday, GetTopCompanyCss,
        /// LoadDetails and GetEmployeeAggregateDto read these lists instead of querying the
        /// database.
        /// </summary>
        public AuxiliarTablesDto AuxiliarTables { get; set; }
        /// <summary>
        /// Null until LoadEmployeeDetails finds a user; most methods below either check it or
        /// assume it was loaded.
        /// </summary>
        public EmployeeDetailsDto EmployeeDetails { get; set; }
        /// <summary>
        /// In cloud mode this is the tenant database taken from the account record, not the
        /// constructor argument; it is an empty string when the account lookup finds nothing.
        /// </summary>
        public string ConnectionString { get; }
        /// <summary>
        /// Empty when useCloud is false; otherwise it holds the catalog connection string that was
        /// passed to the constructor.
        /// </summary>
        public string CloudConnectionString { get; }
        public string ClientId { get; set; }
        public bool UseCloud { get; set; }
        public string RootPath { get; set; }
        public ReportsManager ReportsManager { get; set; }

        /// <summary>
        /// The one repository instance shared by every repository built in the constructor, so
        /// audit fields set by SetAuditData and the SendToCloud flag apply to all of them.
        /// </summary>
        public GenericRepository GenericRepository { get; }
        /// <summary>
        /// Assigned only when useCloud is true; it stays null for local installations, as does
        /// CrudServiceCloud.
        /// </summary>
        public GenericRepositoryCloud GenericRepositoryCloud { get; }
        /// <summary>
        /// Exposes the same GenericRepository object under the audit interface, so audit fields set
        /// here are the ones the repositories use.
        /// </summary>
        public IRepositoryAuditContext RepositoryAuditContext => GenericRepository;

        /// <summary>
        /// Runs raw SQL against the tenant database with no parameter object and returns whatever
        /// count GenericRepository.ExecuteCustom reports.
        /// </summary>
        public int ExecuteCustom(string sql)
        {
            return GenericRepository.ExecuteCustom(sql, null);
        }

        /// <summary>
        /// Maps the rows of a raw SQL query to T; parameters is passed straight through and may be
        /// null.
        /// </summary>
        public IEnumerable<T> QueryCustom<T>(string sql, object parameters = null) where T : class
        {
            return GenericRepository.QueryCustom<T>(sql, parameters);
        }

        public IUserService UserService { get; }
        public ICrudService CrudService { get; }
        public ICrudServiceCloud CrudServiceCloud { get; }
        public IEmployeeRepository EmployeeRepository { get; }
        public IAccessRepository AccessRepository { get; }
        public IScheduleRepository ScheduleRepository { get; }
        public IMovementRepository MovementRepository { get; }
        public IAbsenceRepository AbsenceRepository { get; }
        public IVacationRepository VacationRepository { get; }
        public IWorkResumeRepository WorkResumeRepository { get; }
        public IHourPackageRepository HourPackageRepository { get; }
        public ITruckStationRepository TruckStationRepository { get; }
        /// <summary>
        /// Built from this context after TruckStationRepository has been assigned, so it can reach
        /// that repository through the context.
        /// </summary>
        public TruckStationLogic TruckStation { get; }
        public IScheduleSequenceRepository ScheduleSequenceRepository { get; }
        public IScheduleChangeRepository ScheduleChangeRepository { get; }
        public IProfileRepository ProfileRepository { get; }
        public IScaleRepository ScaleRepository { get; }
        public IDeviceRepository DeviceRepository { get; }
        public IBiometricRepository BiometricRepository { get; }
        public ISettingsRepository SettingsRepository { get; }
        public ITaskManagementRepository TaskManagementRepository { get; }
        public IVisitorRepository VisitorRepository { get; }
        public IZoneRepository ZoneRepository { get; }
        public ISportRepository SportRepository { get; }
        public ISpaceRepository SpaceRepository { get; }
        public IChatRepository ChatRepository { get; }
        public IAlertRepository AlertRepository { get; }
        public IGroupRepository GroupRepository { get; }
        public IExportModelRepository ExportModelRepository { get; }
        public IAuditRepository AuditRepository { get; }
        public IExpenseRepository ExpenseRepository { get; }
        public ICanteenRepository CanteenRepository { get; }
        public IReportRepository ReportRepository { get; }
        public IParkRepository ParkRepository { get; }
        public IParkKioskRepository ParkKioskRepository { get; }
        public IManualSmsRepository ManualSmsRepository { get; }
        public IEmployeeDataTransferRepository EmployeeDataTransferRepository { get; }
        public IPerformanceSurveyRepository PerformanceSurveyRepository { get; }
        public IRecruitmentRepository RecruitmentRepository { get; }
        public IOnboardingRepository OnboardingRepository { get; }
        public IEmailTemplateRepository EmailTemplateRepository { get; }
        public ITrainingRepository TrainingRepository { get; }
        public IManualSmsService ManualSmsService { get; }

        #endregion

        #region Connections

        /// <summary>
        /// picturesLocation and appVersion are not read here; the pictures location is used later
        /// by LoadParameters. When checkDatabase is true the constructor also runs migrations
        /// synchronously, so construction blocks until they finish.
        /// </summary>
        public Logic(string clientID, string picturesLocation, string sqlConnectionString, bool useCloud, string path,
            string language, string appVersion, bool checkDatabase)
        {
            var connectionString = sqlConnectionString;
            var cloudConnectionString = string.Empty;

            // In cloud mode sqlConnectionString points at the catalog database; the tenant's own
            // connection string is read from the AccountDto keyed by clientID. With a blank
            // clientID or no matching account, ConnectionString stays empty and both migration and
            // tenant queries have no target.
            if (useCloud)
            {
                cloudConnectionString = sqlConnectionString;
                connectionString = string.Empty;
                if (!string.IsNullOrWhiteSpace(clientID))
                {
                    var cloudRepo = new GenericRepositoryCloud(cloudConnectionString);
                    var account = cloudRepo.Get<AccountDto>(clientID);
                    if (account != null)
                        connectionString = account.ConnectionString;
                }
            }

            ConnectionString = connectionString;
            CloudConnectionString = cloudConnectionString;

            // Migrations run only with a non-empty tenant connection string; the inner test
            // additionally excludes cloud mode with an empty client id.
            if (checkDatabase && ConnectionString != "")
            {
                //use cloud and has clientID OR check local server
                if (!useCloud || (useCloud && clientID != ""))
                {
                    // Default upgrade language when none is supplied.
                    var upgradeLanguage = "PT";

                    if (!string.IsNullOrEmpty(language))
                    {
                        // Takes the region part of a culture tag when there is one: "pt-PT" splits
                        // into ["pt","PT"] and yields "PT", while "en" has one part and yields
                        // "en" unchanged.
                        var parts = language.Split('-');
                        upgradeLanguage = parts.Length > 1 ? parts[1] : parts[0];
                    }
                    
                    // A migration exception is caught so that the context is still built; the
                    // message is kept in MigrationError for callers to inspect.
                    try
                    {
                        var runner = new track.infrastructure.migration.MigrationRunner(ConnectionString, upgradeLanguage);
                        var migrationSucceeded = runner.Execute();

                        // The admin password bootstrap runs only in cloud mode and only after
                        // Execute reports success, so it never runs against a schema that failed
                        // to upgrade.
                        if (useCloud && migrationSucceeded)
                        {
                            CloudAdminPasswordBootstrap.ApplyIfConfigured(cloudConnectionString, clientID, ConnectionString);
                        }
                    }
                    catch (Exception e)
                    {
                        MigrationError = e.Message;
                        // Tenant prefix for the log line, for example "TenantKey=acme; " for
                        // clientID " acme ", or nothing for a blank id.
                        var tenantPrefix = string.IsNullOrWhiteSpace(clientID) ? string.Empty : $"TenantKey={clientID.Trim()}; ";
                        AppLog.Log.Error(
                            $"{tenantPrefix}{GenericRepository.FormatConnectionTargetForLogging(connectionString)} | Database migration failed",
                            e);
                    }
                }
            }

            // These three receive the context before the repository properties below are assigned.
            Parameters = new Parameters(this);
            Core = new Core(this);
            ReportsManager = new ReportsManager(this);
            AuxiliarTables = new AuxiliarTablesDto();

            ClientId = clientID;
            UseCloud = useCloud;
            RootPath = path;

            // Every repository below wraps this one instance together with its audit writer and
            // cloud-sync writer, so they all share the same connection, tenant key and audit
            // fields.
            GenericRepository = new GenericRepository(connectionString, new RepositoryAuditWriter(), new RepositoryCloudSyncWriter());
            // The tenant key is stored trimmed, matching the trimmed value used in the migration
            // log prefix.
            GenericRepository.TenantKey = string.IsNullOrWhiteSpace(clientID) ? string.Empty : clientID.Trim();

            if (useCloud)
            {
                GenericRepositoryCloud = new GenericRepositoryCloud(cloudConnectionString);
                CrudServiceCloud = new CrudServiceCloud(GenericRepositoryCloud);
            }

            // The user repository is not kept as a property; it is reachable only through
            // UserService.
            var userRepository = new UserRepository(GenericRepository);
            UserService = new UserService(userRepository);

            CrudService = new CrudService(GenericRepository);

            EmployeeRepository = new EmployeeRepository(GenericRepository);
            AccessRepository = new AccessRepository(GenericRepository);
            ScheduleRepository = new ScheduleRepository(GenericRepository);
            MovementRepository = new MovementRepository(GenericRepository);
            AbsenceRepository = new AbsenceRepository(GenericRepository);
            VacationRepository = new VacationRepository(GenericRepository);
            // Has to come after VacationRepository and AbsenceRepository, which are passed in;
            // swapping the order would hand it null references.
            WorkResumeRepository = new WorkResumeRepository(GenericRepository, VacationRepository, AbsenceRepository);
            HourPackageRepository = new HourPackageRepository(GenericRepository);
            TruckStationRepository = new TruckStationRepository(GenericRepository);
            TruckStation = new TruckStationLogic(this);
            ScheduleSequenceRepository = new ScheduleSequenceRepository(GenericRepository);
            ScheduleChangeRepository = new ScheduleChangeRepository(GenericRepository);
            ProfileRepository = new ProfileRepository(GenericRepository);
            ScaleRepository = new ScaleRepository(GenericRepository);
            DeviceRepository = new DeviceRepository(GenericRepository);
            BiometricRepository = new BiometricRepository(GenericRepository);
            SettingsRepository = new SettingsRepository(GenericRepository);
            TaskManagementRepository = new TaskManagementRepository(GenericRepository);
            VisitorRepository = new VisitorRepository(GenericRepository);
            ZoneRepository = new ZoneRepository(GenericRepository);
            SportRepository = new SportRepository(GenericRepository);
            SpaceRepository = new SpaceRepository(GenericRepository);
            ChatRepository = new ChatRepository(GenericRepository);
            AlertRepository = new AlertRepository(GenericRepository);
            GroupRepository = new GroupRepository(GenericRepository);
            ExportModelRepository = new ExportModelRepository(GenericRepository);
            AuditRepository = new AuditRepository(GenericRepository);
            ExpenseRepository = new ExpenseRepository(GenericRepository);
            CanteenRepository = new CanteenRepository(GenericRepository);
            ReportRepository = new ReportRepository(GenericRepository);
            ParkRepository = new ParkRepository(GenericRepository);
            ParkKioskRepository = new ParkKioskRepository(GenericRepository);
            ManualSmsRepository = new ManualSmsRepository(GenericRepository);
            EmployeeDataTransferRepository = new EmployeeDataTransferRepository(GenericRepository);
            // Depends on EmployeeRepository being assigned first, for the same reason.
            PerformanceSurveyRepository = new PerformanceSurveyRepository(GenericRepository, EmployeeRepository);
            RecruitmentRepository = new RecruitmentRepository(GenericRepository);
            OnboardingRepository = new OnboardingRepository(GenericRepository);
            EmailTemplateRepository = new EmailTemplateRepository(GenericRepository);
            TrainingRepository = new TrainingRepository(GenericRepository);

            // Built last because it needs both CrudService and ManualSmsRepository.
            ManualSmsService = new ManualSmsService(CrudService, ManualSmsRepository);
        }

        /// <summary>
        /// Null unless the migration threw during construction; then it holds that exception's
        /// message.
        /// </summary>
        public string MigrationError { get; private set; }

        #endregion

        #region Auxiliar tables

        /// <summary>
        /// Static logger shared by the whole application, exposed through the context interface.
        /// </summary>
        public IStaticLog Log => AppLog.Log;

        #endregion

        #region MiscFunctionsTree

        /// <summary>
        /// Must run before the auxiliary tables are used: it replaces Parameters with values read
        /// from the parameter table, applies configuration using the pictures folder, and only then
        /// loads every lookup table.
        /// </summary>
        public void LoadParameters(string picturesLocattion, bool loadCompanyLogoFromDatabase = true)
        {
            Parameters = Parameters.LoadParameters(Parameters, CrudService.GetAll<ParameterDto>().ToList());
            Parameters.LoadConfigurationParametro(picturesLocattion, loadCompanyLogoFromDatabase);

            // Sync GenericRepository.SendToCloud with the parameter (now available after LoadParameters)
            GenericRepository.SendToCloud = Parameters.ParametersDto.SendToCloud;

            LoadAuxiliarTables();
        }

        /// <summary>
        /// Issues one GetAll query per table, each sorted on the server, and replaces the cached
        /// lists outright; previously cached lists are discarded rather than merged. Most tables
        /// sort by Name, while Breaks use ExitHour, Employees use Number, work cities use StartDate
        /// and Holidays use Year, Month, Day.
        /// </summary>
        private void LoadAuxiliarTables()
        {
            AuxiliarTables.AcademicDegrees = CrudService.GetAll<AcademicDegreeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.AlertsTypes = CrudService.GetAll<AlertsTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.AlertsEmailTemplates = CrudService.GetAll<AlertsEmailTemplateDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.AptitudeExams = CrudService.GetAll<AptitudeExamDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Benefits = CrudService.GetAll<BenefitDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Breaks = CrudService.GetAll<BreakDto>(CrudOrderBy.Ascending("ExitHour")).ToList();
            AuxiliarTables.BreakTypes = CrudService.GetAll<BreakTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.CareerFunctions = CrudService.GetAll<CareerFunctionDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Cities = CrudService.GetAll<CityDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.CloudServiceTypes = CrudService.GetAll<CloudServiceTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Contingents = CrudService.GetAll<ContingentDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Contracts = CrudService.GetAll<ContractDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.CostCenters = CrudService.GetAll<CostCenterDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Countries = CrudService.GetAll<CountryDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Departments = CrudService.GetAll<DepartmentDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Devices = CrudService.GetAll<DeviceDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.DeviceTypeBrands = CrudService.GetAll<DeviceTypeBrandDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.DeviceTypeModels = CrudService.GetAll<DeviceTypeModelDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.DocumentTypes = CrudService.GetAll<DocumentTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Employees = CrudService.GetAll<EmployeeDto>(CrudOrderBy.Ascending("Number")).ToList();
            AuxiliarTables.EmployeeWorkCities = CrudService.GetAll<EmployeeWorkCityDto>(CrudOrderBy.Ascending("StartDate")).ToList();
            AuxiliarTables.ExpenseTypes = CrudService.GetAll<ExpenseTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Functions = CrudService.GetAll<FunctionDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Groups = CrudService.GetAll<GroupDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Holidays = CrudService.GetAll<HolidayDto>(CrudOrderBy.Ascending("Year"), CrudOrderBy.Ascending("Month"), CrudOrderBy.Ascending("Day")).ToList();
            AuxiliarTables.HourPackageReasonConfigurations = CrudService.GetAll<HourPackageReasonConfigurationDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.LeaveTypes = CrudService.GetAll<LeaveTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.MaterialRequestOptions = CrudService.GetAll<MaterialRequestOptionDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.MovimentReasons = CrudService.GetAll<MovimentReasonDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.MovimentTypes = CrudService.GetAll<MovimentTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.MovimentDirections = CrudService.GetAll<MovimentDirectionDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Nationalities = CrudService.GetAll<NationalityDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.NewTypes = CrudService.GetAll<NewTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.OperationalRequirements = CrudService.GetAll<OperationalRequirementDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Profiles = CrudService.GetAll<ProfileDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Schedules = CrudService.GetAll<ScheduleDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Reasons = CrudService.GetAll<ReasonDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Responsibilities = CrudService.GetAll<ResponsibilityDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Roles = CrudService.GetAll<RoleDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.SalaryTypes = CrudService.GetAll<SalaryTypeDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.ScaleRules = CrudService.GetAll<ScaleRuleDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.ScalesServices = CrudService.GetAll<ScaleServiceDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Sectors = CrudService.GetAll<SectorDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Skills = CrudService.GetAll<SkillDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.TaskManagementProfiles = CrudService.GetAll<TaskManagementProfileDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.TaskManagementUnits = CrudService.GetAll<TaskManagementUnitDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.TypeExtraHours = CrudService.GetAll<TypeExtraHourDto>(CrudOrderBy.Ascending("Description")).ToList();
            AuxiliarTables.TaskManagements = CrudService.GetAll<TaskManagementDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.Users = CrudService.GetAll<UserDto>(CrudOrderBy.Ascending("Name")).ToList();
            AuxiliarTables.VacationTypes = CrudService.GetAll<VacationTypeDto>(CrudOrderBy.Ascending("VacationsDescription")).ToList();
            AuxiliarTables.Zones = CrudService.GetAll<ZoneDto>(CrudOrderBy.Ascending("Name")).ToList();
        }

        /// <summary>
        /// A holiday matches when day and month are equal and either its year equals the given one
        /// or it is marked Fixed, which makes it recur every year. For example, an entry with Day
        /// 25, Month 12 and Fixed true matches 25/12 of any year, while a non-fixed entry for 2024
        /// matches only that year. It relies on Holidays having been loaded by LoadParameters.
        /// </summary>
        public bool IsHoliday(int day, int month, int year)
        {
            var holiday = AuxiliarTables.Holidays.Where(x => x.Day == day && x.Month == month && (x.Year == year || x.Fixed == true)).ToList();
            if (holiday != null && holiday.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Records who is acting and from where on the shared GenericRepository, so later writes
        /// through any repository carry these audit values.
        /// </summary>
        private void SetAuditData(Guid idEmployees, string appName)
        {
            string ipAddress;
            string browserInfo;
            string deviceInfo;

            // For the Portal app the client's IP, browser and device come from the per-request
            // ClientAuditContextHolder, with empty strings when no context is set; every other app
            // name takes the values of the local machine.
            if (string.Equals(appName, "Portal", StringComparison.OrdinalIgnoreCase))
            {
                var auditContext = ClientAuditContextHolder.Current;
                if (auditContext != null)
                {
                    ipAddress = auditContext.IpAddress;
                    browserInfo = auditContext.Browser;
                    deviceInfo = auditContext.Device;
                }
                else
                {
                    ipAddress = string.Empty;
                    browserInfo = string.Empty;
                    deviceInfo = string.Empty;
                }
            }
            else
            {
                ipAddress = NetworkHelper.LocalIPAddress();
                browserInfo = SharedUtils.GetBrowserInfo();
                deviceInfo = SharedUtils.GetDeviceInfo();
            }

            GenericRepository.IdEmployees = idEmployees;
            GenericRepository.IpAddress = ipAddress;
            GenericRepository.App = appName;
            GenericRepository.BrowserInfo = browserInfo;
            GenericRepository.DeviceInfo = deviceInfo;
        }

        /// <summary>
        /// Resolves the user either from userDto or, when that is null, by loading idUsers. It does
        /// nothing when both are null or the id finds no user. The portal argument is not read.
        /// </summary>
        public void LoadEmployeeDetails(string appName, UserDto userDto = null, Guid? idUsers = null, bool portal = false)
        {

            if (userDto == null && idUsers != null)
                userDto = CrudService.Get<UserDto>(idUsers.Value);

            if (userDto != null)
            {
                // Audit data is set before any detail queries so that it is in place for
                // everything that follows.
                SetAuditData(userDto.IdEmployees, appName);

                EmployeeDetails = EmployeeRepository.GetEmployeeDetailsDto(userDto.IdEmployees);
                EmployeeDetails.User = userDto;

                EmployeeDetails.Role = UserService.GetRoleByUserDto(EmployeeDetails.User.IdUsers);
                // Without a role the method stops here, leaving EmployeeDetails set but with no
                // FunctionList, no approval flag and no date filters.
                if (EmployeeDetails.Role == null) return;
                EmployeeDetails.FunctionList = UserService.GetFunctionListDto(EmployeeDetails.Role.IdRoles);
                // When AdminApproval is -1 (None), default to true only for Admin role users
                if (EmployeeDetails.User.AdminApproval == -1)
                {
                    // Default to true only if user has Admin role
                    if (EmployeeDetails.Role.IdRoles == AppIdentifiers.idRolesAdmin)
                        EmployeeDetails.User.AdminApprovalBool = true;
                    else
                        EmployeeDetails.User.AdminApprovalBool = false;
                }
                else
                {
                    // Any explicit AdminApproval value other than -1 is converted to a bool by
                    // Conversions.GetBool.
                    EmployeeDetails.User.AdminApprovalBool = Conversions.GetBool(EmployeeDetails.User.AdminApproval);
                }
                // The default date filters are copied from the application-wide AppDateRange at
                // login time.
                EmployeeDetails.StartDateFilters = AppDateRange.StartDate;
                EmployeeDetails.EndDateFilters = AppDateRange.EndDate;
            }
        }

        /// <summary>
        /// Refresh the user device list and update the auxiliary AuxiliarTables.Devices.
        /// Call this after device configuration (Show IN/OUT, Direction, Type, etc.) has been saved.
        /// </summary>
        public void RefreshUserDeviceList()
        {
            // Needs a fully loaded user and role because the device query depends on both the user
            // id and the admin flag.
            if (EmployeeDetails == null || EmployeeDetails.User == null || EmployeeDetails.Role == null)
                return;

            // Refresh the employee details device list
            EmployeeDetails.DeviceList = DeviceRepository.GetDeviceListDtoByUser(EmployeeDetails.User.IdUsers,
                EmployeeDetails.Role.IsAdmin);

            // Also refresh the auxiliary AuxiliarTables.Devices
            if (AuxiliarTables?.Devices != null && EmployeeDetails.DeviceList != null)
            {

                // Upserts by IdDevices: a device already in the cache is replaced in place and a
                // new one is appended. Cached devices missing from the user's new list are left as
                // they are, so the cache only grows or updates.
                foreach (var device in EmployeeDetails.DeviceList)
                {
                    // Update or add in AuxiliarTables.Devices
                    var existingIndex = AuxiliarTables.Devices.FindIndex(x => x.IdDevices == device.IdDevices);

                    if (existingIndex >= 0)
                    {
                        AuxiliarTables.Devices[existingIndex] = device;
                    }
                    else
                    {
                        AuxiliarTables.Devices.Add(device);
                    }
                }
            }
        }


        /// <summary>
        /// Expects LoadEmployeeDetails to have completed with a role, since it dereferences
        /// Employee, User and Role directly. The permission-scoped lists are loaded first, and
        /// RefreshVisibleScheduleAndProfileLists runs only after DepartmentList is set because it
        /// filters by those departments.
        /// </summary>
        public void LoadDetails(bool portal = false, Dictionary<string, bool> moduleDictionary = null)
        {
            if (EmployeeDetails != null)
            {
                EmployeeDetails.EmployeePicture = CrudService.GetByColumn<EmployeePictureDto>(EmployeeDetails.Employee.IdEmployees, "idEmployee").FirstOrDefault();


                EmployeeDetails.CostCenterList = UserService.GetCostCenterListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.DepartmentList = UserService.GetDepartmentListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.DeviceList = DeviceRepository.GetDeviceListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.EmployeeList = UserService.GetEmployeeListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin, EmployeeDetails.Role.OnlyIsDataBool, EmployeeDetails.Employee.IdEmployees);
                EmployeeDetails.TaskManagementList = UserService.GetTaskManagementListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                RefreshVisibleScheduleAndProfileLists();

                // The same superior table is queried twice: by idEmployees for this employee's
                // superiors, and by idEmployeesSuperior for the employees who report to them.
                EmployeeDetails.EmployeeSuperiorList = CrudService.GetByColumn<EmployeeSuperiorDto>(EmployeeDetails.Employee.IdEmployees, "idEmployees").ToList();
                EmployeeDetails.EmployeeSubordinatesList = CrudService.GetByColumn<EmployeeSuperiorDto>(EmployeeDetails.Employee.IdEmployees, "idEmployeesSuperior").ToList();

                // A user flagged as having every reason gets a DeepClone of the cached Reasons
                // table rather than the shared list; otherwise only the reasons assigned to the
                // user are queried. Sectors and scale services below follow the same rule.
                if (EmployeeDetails.User.AllReasonsAvailable)
                    EmployeeDetails.ReasonList = AuxiliarTables.Reasons.DeepClone();
                else
                    EmployeeDetails.ReasonList = AbsenceRepository.GetReasonListDtoByUser(EmployeeDetails.User.IdUsers);

                if (EmployeeDetails.User.AllSectorsAvailable)
                    EmployeeDetails.SectorList = AuxiliarTables.Sectors.DeepClone();
                else
                    EmployeeDetails.SectorList = UserService.GetSectorListDtoByUser(EmployeeDetails.User.IdUsers);

                if (EmployeeDetails.User.AllScalesAvailable)
                    EmployeeDetails.ScaleServiceList = AuxiliarTables.ScalesServices.DeepClone();
                else
                    EmployeeDetails.ScaleServiceList = ScaleRepository.GetScaleServiceListDtoByUser(EmployeeDetails.User.IdUsers);

                // Everything in this block is needed only by the web portal: header text, company
                // CSS, department and cost-center trees, menus and the home URL.
                if (portal)
                {
                    // The header falls back to the username when the employee has no name; in
                    // cloud mode the client id is added in parentheses, for example "Ana (acme)".
                    EmployeeDetails.HeaderName = string.IsNullOrEmpty(EmployeeDetails.Employee.Name) ? EmployeeDetails.User.Username : EmployeeDetails.Employee.Name;

                    if (UseCloud)
                        EmployeeDetails.HeaderName = EmployeeDetails.HeaderName + " (" + ClientId + ")";

                    // Fills CompanyCSS by walking up from the employee's department.
                    GetTopDepartment(EmployeeDetails.Employee.IdDepartment);

                    (EmployeeDetails.TreeDepartmentsList, EmployeeDetails.TreeDepartmentsEmployeesList) = TreeBuilder.GetDepartmentsEmployeesTree(this);

                    // Loads cost centers but not tasks, since TaskManagementList was already
                    // filled above; it also rebuilds the cost-center trees.
                    RefreshCostCenterTasksData(false, true);

                    //Menus
                    GenerateMenuFromXml(EmployeeDetails.Role.IsAdmin, EmployeeDetails.FunctionList, moduleDictionary);

                    //Page Home URL defaults
                    var homeUrl = "../Common/DashboardStack.aspx";

                    // The dashboard stays the home page when the user has its function; otherwise
                    // the first function found in this fixed priority order chooses the page. A
                    // user who has none of them still gets the dashboard URL.
                    if (!FunctionExists(AppIdentifiers.idFunctionstimetrackPortalDashboard))
                    {
                        if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate))
                            homeUrl = "../Attendance/EmployeeMovements.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsRead))
                            homeUrl = "../Attendance/AllMovements.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalDayResume))
                            homeUrl = "../Attendance/EmployeeWorkResumeNew.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMonthResume))
                            homeUrl = "../Attendance/EmployeeWorkResume.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTrackingRequests))
                            homeUrl = "../Attendance/ConsultTrackingRequests.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesRead))
                            homeUrl = "../AbsencesVacations/FormConsultAbsences.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsRead))
                            homeUrl = "../AbsencesVacations/Vacations.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsChangePassword))
                            homeUrl = "../Common/EditAcount.aspx";
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMaterialRequisition))
                            homeUrl = "../MaterialRequest/MaterialRequestList.aspx";
                    }

                    // The access home URL below is always the access dashboard, whatever the
                    // user's functions.
                    EmployeeDetails.HomeUrl = homeUrl;

                    //Page Home Access URL defaults
                    var homeUrlAccess = "../Common/DashboardAccess.aspx";

                    EmployeeDetails.HomeUrlAccess = homeUrlAccess;
                    //End Menus

                    //Other
                    EmployeeDetails.ColorsList = StringHelper.FinalColorList();

                    // Menu items are loaded through GenerateMenuFromXml(...) above.
                }
            }
        }

        /// <summary>
        /// Either list can be reloaded independently, but the cost-center trees are always rebuilt
        /// from whatever lists are current. isAdminOverride lets a caller compute the lists with a
        /// different admin flag than the user's role.
        /// </summary>
        public void RefreshCostCenterTasksData(bool loadTasks, bool loadCostCenters, bool? isAdminOverride = null)
        {
            if (EmployeeDetails == null || EmployeeDetails.User == null || EmployeeDetails.Role == null)
                return;

            bool isAdmin = isAdminOverride ?? EmployeeDetails.Role.IsAdmin;
            if (loadTasks)
            {
                EmployeeDetails.TaskManagementList = UserService.GetTaskManagementListDtoByUser(EmployeeDetails.User.IdUsers, isAdmin);
            }
            if (loadCostCenters)
            {
                // The cached CostCenters table is re-read from the database first. For admins
                // CostCenterList is then that same list object, not a copy, so a change to one is
                // seen through the other.
                AuxiliarTables.CostCenters = CrudService.GetAll<CostCenterDto>(CrudOrderBy.Ascending("Name")).ToList();
                EmployeeDetails.CostCenterList = isAdmin
                    ? AuxiliarTables.CostCenters
                    : UserService.GetCostCenterListDtoByUser(EmployeeDetails.User.IdUsers, false);
            }
            (List<TreeDto> costCenters, List<TreeDto> costCenterTasks) = TreeBuilder.GetCostCenterTask(this);
            EmployeeDetails.TreeCostCenterList = costCenters;
            EmployeeDetails.TreeCostCenterTasksList = costCenterTasks;
        }

        #endregion
        /// <summary>
        /// Stores the CSS found for the department hierarchy on EmployeeDetails.
        /// </summary>
        private void GetTopDepartment(Guid idDepartment)
        {
            EmployeeDetails.CompanyCSS = GetTopCompanyCss(idDepartment);
        }

        /// <summary>
        /// Walks up the department tree through IdFather until it finds a department with a
        /// non-empty Css, returning empty at the root department id or at an id not present in the
        /// cached Departments. For example, a team with no Css under a division whose Css is "blue"
        /// returns "blue".
        /// </summary>
        private string GetTopCompanyCss(Guid idDepartment)
        {
            if (idDepartment == AppIdentifiers.idDepartment)
                return string.Empty;

            var dept = AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == idDepartment);

            if (dept != null)
            {
                if (!string.IsNullOrEmpty(dept.Css))
                    return dept.Css;

                return GetTopCompanyCss(dept.IdFather.Value);
            }
            return string.Empty;
        }

        /// <summary>
        /// Guid.Parse throws a FormatException on a string that is not a GUID, so callers pass
        /// identifiers in GUID form, such as the AppIdentifiers constants.
        /// </summary>
        public bool FunctionExists(string id)
        {
            Guid id2 = Guid.Parse(id);
            return FunctionExists(id2);
        }

        /// <summary>
        /// Reads the function list loaded by LoadEmployeeDetails; a null list means no function
        /// exists, but EmployeeDetails itself must already be set.
        /// </summary>
        public bool FunctionExists(Guid id)
        {
            return EmployeeDetails.FunctionList != null && EmployeeDetails.FunctionList.Any(f => f.IdFunctions == id);
        }


        /// <summary>
        /// When no message is given it builds one from the method name, the exception message and
        /// the stack trace. In cloud mode the client id is left-aligned and padded to 20 characters
        /// at the front, so tenant entries line up in the log.
        /// </summary>
        public void LogExceptions(string errorMessage, Exception ex, string methodName)
        {
            if (string.IsNullOrEmpty(errorMessage))
                errorMessage = (UseCloud ? $"{ClientId,-20}" : "") +
                               $"Error on {methodName}: {ex.Message} | StackTrace: {ex.StackTrace}";

            AppLog.Log.Error(errorMessage, ex);
        }

        #region Employee

        /// <summary>
        /// Collects everything about one employee into a single DTO. Most lists are wrapped in
        /// BindingList so that UI grids bind to them directly. The id is placed in a one-element
        /// list so the repository methods that take a list of ids can be reused.
        /// </summary>
        public EmployeeAggregateDto GetEmployeeAggregateDto(Guid idEmployees)
        {
            var employeeAggregateDto = new EmployeeAggregateDto();

            var employeeIdList = new List<Guid>() { idEmployees };

            // Employee and Department are taken from the details DTO, which is assumed to exist
            // for the id.
            var employeeDetails = EmployeeRepository.GetEmployeeDetailsDto(idEmployees);
            employeeAggregateDto.Employee = employeeDetails.Employee;
            employeeAggregateDto.Department = employeeDetails.Department;

            //Datasets
            employeeAggregateDto.EmployeeContractList = new BindingList<EmployeeContractDto>(EmployeeRepository.GetEmployeeContractListDto(employeeIdList));
            employeeAggregateDto.EmployeeContingentList = new BindingList<EmployeeContingentDto>(EmployeeRepository.GetEmployeeContingentListDto(employeeIdList));
            employeeAggregateDto.EmployeeContingentValueList = new BindingList<EmployeeContingentValueDto>(EmployeeRepository.GetEmployeeContingentValueListDto(employeeIdList));
            employeeAggregateDto.EmployeeTypeExtraHourList = new BindingList<EmployeeTypeExtraHourDto>(CrudService.GetByFilter<EmployeeTypeExtraHourDto>(CrudFilter.In("IdEmployees", employeeIdList), CrudOrderBy.Ascending("IdEmployees"), CrudOrderBy.Ascending("Description"), CrudOrderBy.Ascending("Code")).ToList());
            employeeAggregateDto.EmployeeWorkCityList = new BindingList<EmployeeWorkCityDto>(EmployeeRepository.GetEmployeeWorkCityListDto(employeeIdList));
            employeeAggregateDto.EmployeeSuperiorList = new BindingList<EmployeeSuperiorDto>(EmployeeRepository.GetEmployeeSuperiorListDto(employeeIdList));

            employeeAggregateDto.VacationResumeList = new BindingList<VacationResumeDto>(CrudService.GetByFilter<VacationResumeDto>(CrudFilter.In("idEmployee", employeeIdList), CrudOrderBy.Ascending("Year")).ToList());
            employeeAggregateDto.EmployeeNotAllowVacationList = new BindingList<EmployeeNotAllowVacationDto>(CrudService.GetByFilter<EmployeeNotAllowVacationDto>(CrudFilter.In("idEmployees", employeeIdList), CrudOrderBy.Ascending("StartDate")).ToList());

            employeeAggregateDto.EmployeeProfileList = new BindingList<EmployeeProfileDto>(ProfileRepository.GetEmployeeProfileListDto(employeeIdList));
            employeeAggregateDto.EmployeeScaleServiceList = new BindingList<EmployeeScaleServiceDto>(ScaleRepository.GetEmployeeScaleServiceListDto(employeeIdList));

            employeeAggregateDto.HourPackageList = new BindingList<HourPackageDto>(CrudService.GetByFilter<HourPackageDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Desc("Date")).ToList());
            employeeAggregateDto.HourPackageManualAdjustmentList = new BindingList<HourPackageManualAdjustmentDto>(CrudService.GetByFilter<HourPackageManualAdjustmentDto>(CrudFilter.In("idEmployees", employeeIdList), CrudOrderBy.Ascending("Year"), CrudOrderBy.Ascending("Month")).ToList());
            employeeAggregateDto.EmployeeAutomaticInOutList = new BindingList<EmployeeAutomaticInOutDto>(CrudService.GetByFilter<EmployeeAutomaticInOutDto>(CrudFilter.In("idEmployee", employeeIdList), CrudOrderBy.Ascending("BeginDate")).ToList());
            employeeAggregateDto.EmployeeWorkRegimeList = new BindingList<EmployeeWorkRegimeDto>(CrudService.GetByFilter<EmployeeWorkRegimeDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("StartDate")).ToList());
            employeeAggregateDto.EmployeeZoneList = new BindingList<EmployeeZoneDto>(ZoneRepository.GetEmployeeZoneListDto(employeeIdList));

            employeeAggregateDto.EmployeeTaskManagementList = new BindingList<EmployeeTaskManagementDto>(TaskManagementRepository.GetEmployeeTaskManagementListDto(employeeIdList));

            employeeAggregateDto.EmployeeDocumentTypeList = new BindingList<EmployeeDocumentTypeDto>(EmployeeRepository.GetEmployeeDocumentTypeListDto(employeeIdList));
            employeeAggregateDto.EmployeeSalaryList = new BindingList<EmployeeSalaryDto>(EmployeeRepository.GetEmployeeSalaryListDto(employeeIdList));
            // Document visibility depends on the signed-in employee's AllowAllDocumentsType and
            // id, not on the employee being loaded, so EmployeeDetails must already be set.
            employeeAggregateDto.DocumentList = new BindingList<DocumentDto>(EmployeeRepository.GetDocumentListDto(employeeIdList, EmployeeDetails.Employee.AllowAllDocumentsType, EmployeeDetails.Employee.IdEmployees));
            employeeAggregateDto.AptitudeExamEmployeeList = new BindingList<AptitudeExamEmployeeDto>(EmployeeRepository.GetAptitudeExamEmployeeListDto(employeeIdList));
            employeeAggregateDto.EmployeeCareerFunctionList = new BindingList<EmployeeCareerFunctionDto>(EmployeeRepository.GetEmployeeCareerFunctionListDto(employeeIdList));
            employeeAggregateDto.EmployeeOperationalSkillList = new BindingList<EmployeeOperationalSkillDto>(EmployeeRepository.GetEmployeeOperationalSkillListDto(employeeIdList));
            employeeAggregateDto.EmployeeSkillList = new BindingList<EmployeeSkillDto>(EmployeeRepository.GetEmployeeSkillListDto(employeeIdList));
            employeeAggregateDto.EmployeeBenefitList = new BindingList<EmployeeBenefitDto>(CrudService.GetByFilter<EmployeeBenefitDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("CreatedAt")).ToList());
            employeeAggregateDto.EmployeeResponsibilityList = new BindingList<EmployeeResponsibilityDto>(CrudService.GetByFilter<EmployeeResponsibilityDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("CreatedAt")).ToList());
            employeeAggregateDto.TrainingList = new BindingList<TrainingDto>(CrudService.GetByFilter<TrainingDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("DateTraining")).ToList());

            employeeAggregateDto.RfidCardList = new BindingList<RfidCardDto>(BiometricRepository.GetRfidCardListDto(employeeIdList));
            employeeAggregateDto.EmployeeQRCodeList = new BindingList<EmployeeQRCodeDto>(BiometricRepository.GetEmployeeQRCodeListDto(employeeIdList));
            employeeAggregateDto.PlateList = new BindingList<PlateDto>(CrudService.GetByFilter<PlateDto>(CrudFilter.In("idEmployees", employeeIdList)).ToList());
            employeeAggregateDto.TagList = new BindingList<TagDto>(CrudService.GetByFilter<TagDto>(CrudFilter.In("idEmployees", employeeIdList)).ToList());

            employeeAggregateDto.GroupList = new BindingList<GroupDto>(GroupRepository.GetGroupListDto(employeeIdList));
            employeeAggregateDto.AiEmployeeAllowedScheduleList = new BindingList<AiEmployeeAllowedScheduleDto>(CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("StartDate")).ToList());
            employeeAggregateDto.AiEmployeeParameterList = new BindingList<AiEmployeeParameterDto>(CrudService.GetByFilter<AiEmployeeParameterDto>(CrudFilter.In("IdEmployee", employeeIdList), CrudOrderBy.Ascending("StartDate")).ToList());

            // The related user and all its scoped lists are optional; an employee without a login
            // gets empty placeholders in the else branch.
            employeeAggregateDto.User = UserService.GetByEmployeeId(idEmployees);

            if (employeeAggregateDto.User != null)
            {
                employeeAggregateDto.Role = UserService.GetRoleByUserDto(employeeAggregateDto.User.IdUsers);

                employeeAggregateDto.UserDeviceList = DeviceRepository.GetDeviceListDtoByUser(employeeAggregateDto.User.IdUsers);

                // The department scope is queried only for a role that is neither the admin role
                // nor OnlyIsData; in every other case it is an empty list.
                if (employeeAggregateDto.Role != null && employeeAggregateDto.Role.IdRoles != AppIdentifiers.idRolesAdmin && !employeeAggregateDto.Role.OnlyIsDataBool)
                    employeeAggregateDto.UserDepartmentList = UserService.GetDepartmentListDtoByUser(employeeAggregateDto.User.IdUsers, employeeAggregateDto.Role.IsAdmin);
                else
                    employeeAggregateDto.UserDepartmentList = new List<DepartmentDto>();

                // For each "all available" flag the per-user list is left empty, because the flag
                // already grants the whole set; only restricted users get their explicit
                // assignments.
                if (!employeeAggregateDto.User.AllReasonsAvailable)
                    employeeAggregateDto.UserReasonList = AbsenceRepository.GetReasonListDtoByUser(employeeAggregateDto.User.IdUsers);
                else
                    employeeAggregateDto.UserReasonList = new List<ReasonDto>();

                if (!employeeAggregateDto.User.AllSectorsAvailable)
                    employeeAggregateDto.UserSectorList = UserService.GetSectorListDtoByUser(employeeAggregateDto.User.IdUsers);
                else
                    employeeAggregateDto.UserSectorList = new List<SectorDto>();

                if (!employeeAggregateDto.User.AllScalesAvailable)
                    employeeAggregateDto.UserScaleServiceList = ScaleRepository.GetScaleServiceListDtoByUser(employeeAggregateDto.User.IdUsers);
                else
                    employeeAggregateDto.UserScaleServiceList = new List<ScaleServiceDto>();
            }
            else
            {
                // A blank RoleDto and empty lists are used so that no user-related property is
                // null.
                employeeAggregateDto.Role = new RoleDto();
                employeeAggregateDto.UserDeviceList = new List<DeviceDto>();
                employeeAggregateDto.UserDepartmentList = new List<DepartmentDto>();
                employeeAggregateDto.UserReasonList = new List<ReasonDto>();
                employeeAggregateDto.UserSectorList = new List<SectorDto>();
                employeeAggregateDto.UserScaleServiceList = new List<ScaleServiceDto>();
            }

            // True when the aggregate belongs to the signed-in employee.
            employeeAggregateDto.EmployeeMine = (idEmployees == EmployeeDetails.Employee.IdEmployees);
            employeeAggregateDto.EmployeeParameters = Core.GetEmployeeParametersDto(employeeAggregateDto.Employee);

            // Adds every extra-hour type from the cached table that the employee does not have
            // yet, and writes each new row to the database through CrudService.Add, so loading the
            // aggregate can insert rows. For example, with types A, B and C cached and only A
            // linked, B and C are added to the list and saved.
            var existingTypeExtraHoursIds = new HashSet<Guid>(employeeAggregateDto.EmployeeTypeExtraHourList?.Select(x => x.IdTypeExtraHours) ?? Enumerable.Empty<Guid>());
            foreach (var newDto in AuxiliarTables.TypeExtraHours.Where(x => !existingTypeExtraHoursIds.Contains(x.IdTypeExtraHours)).Select(x => x.ToEmployeeTypeExtraHourDto(idEmployees)))
            {
                employeeAggregateDto.EmployeeTypeExtraHourList.Add(newDto);
                CrudService.Add(newDto);
            }

            return employeeAggregateDto;
        }

        #endregion

        #region Menu
        /// <summary>
        /// Builds two independent menus from two XML files under RootPath, both filtered by the
        /// same admin flag, functions and module switches.
        /// </summary>
        public void GenerateMenuFromXml(bool isAdmin, List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            EmployeeDetails.MenuItems = GenerateMenu(Path.Combine(RootPath, "Content\\Menu\\menu.xml"), isAdmin,
                functionList, moduleDictionary);

            EmployeeDetails.MenuItemsAccess = GenerateMenu(Path.Combine(RootPath, "Content\\Menu\\menu_access.xml"),
                isAdmin, functionList, moduleDictionary);
        }

        /// <summary>
        /// Returns an empty menu when the file is missing. Each top-level Item becomes an entry,
        /// and its SubItems are filtered one by one with HasAccess.
        /// </summary>
        private List<track.application.Dtos.Helpers.MenuItem> GenerateMenu(string filePath, bool isAdmin,
            List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            if (!File.Exists(filePath))
                return new List<track.application.Dtos.Helpers.MenuItem>();

            var doc = XDocument.Load(filePath);
            var menu = new List<track.application.Dtos.Helpers.MenuItem>();

            // A separator is held back and emitted only just before the next visible item, so a
            // separator with nothing visible after it never appears. When two separators occur
            // with no visible item between them, the later one replaces the earlier.
            bool hasPendingSeparator = false;
            track.application.Dtos.Helpers.MenuItem pendingSeparator = null;

            foreach (var item in doc.Root.Elements("Item"))
            {
                // --- Separator ---
                if (item.Attribute("IsSeparator") != null)
                {
                    var text = GetMenuText(item);
                    pendingSeparator = new track.application.Dtos.Helpers.MenuItem
                    {
                        IsSeparator = true,
                        Text = text
                    };
                    hasPendingSeparator = true;
                    continue;
                }

                var nodeText = GetMenuText(item);
                var url = item.Attribute("Url")?.Value;

                var menuItem = new track.application.Dtos.Helpers.MenuItem
                {
                    Id = item.Attribute("Id")?.Value,
                    Icon = item.Attribute("Icon")?.Value,
                    IconSelected = item.Attribute("IconSelected")?.Value,
                    Text = nodeText,
                    Url = url,
                    Roles = item.Attribute("Roles")?.Value
                };

                var subItemsNode = item.Element("SubItems");
                if (subItemsNode != null)
                {
                    bool hasSubPendingSeparator = false;
                    track.application.Dtos.Helpers.MenuItem subPendingSeparator = null;

                    foreach (var subItem in subItemsNode.Elements("Item"))
                    {
                        var subText = GetMenuText(subItem);

                        if (subItem.Attribute("IsSeparator") != null)
                        {
                            subPendingSeparator = new track.application.Dtos.Helpers.MenuItem
                            {
                                IsSeparator = true,
                                Text = subText
                            };
                            hasSubPendingSeparator = true;
                            continue;
                        }

                        // A sub-item the user cannot access is dropped, and a separator waiting
                        // before it keeps waiting for the next visible sub-item.
                        if (!HasAccess(subItem, isAdmin, functionList, moduleDictionary))
                            continue;

                        // Only flush sub‑separator need to do even with a valid function
                        if (hasSubPendingSeparator && subPendingSeparator != null)
                        {
                            menuItem.SubItems.Add(subPendingSeparator);
                            hasSubPendingSeparator = false;
                            subPendingSeparator = null;
                        }
                        menuItem.SubItems.Add(new track.application.Dtos.Helpers.MenuItem
                        {
                            Id = subItem.Attribute("Id")?.Value,
                            Roles = subItem.Attribute("Roles")?.Value,
                            Icon = subItem.Attribute("Icon")?.Value,
                            IconSelected = subItem.Attribute("IconSelected")?.Value,
                            Text = subText,
                            Url = subItem.Attribute("Url")?.Value
                        });
                    }
                }

                // The parent's own access matters only when it has a Url; a category without a Url
                // is shown as soon as any sub-item survived, whatever its own Roles or Module say.
                var currentItemHasAccess = HasAccess(item, isAdmin, functionList, moduleDictionary);

                // Only show the item if it has children
                // OR if it's an item (not category) AND has access
                if ((!string.IsNullOrWhiteSpace(url) && currentItemHasAccess) ||
                    (string.IsNullOrWhiteSpace(url) && menuItem.SubItems.Any()))
                {
                    // The waiting top-level separator is placed right before this visible item.
                    // For example, with Separator A, a hidden item, Separator B and a visible
                    // item, only B is emitted, followed by the item.
                    if (hasPendingSeparator && pendingSeparator != null)
                    {
                        menu.Add(pendingSeparator);
                        hasPendingSeparator = false;
                        pendingSeparator = null;
                    }
                    menu.Add(menuItem);
                }
            }

            return menu;
        }

        #region HasAccess
        /// <summary>
        /// Checks run in a fixed order. An item whose Module is mapped to false is hidden even from
        /// admins; a module missing from the dictionary, or a null dictionary, counts as enabled.
        /// </summary>
        private bool HasAccess(XElement node, bool isAdmin, List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            // Check if this menu item belongs to a disabled module
            var moduleName = node.Attribute("Module")?.Value;
            if (!string.IsNullOrEmpty(moduleName) && moduleDictionary != null && moduleDictionary.ContainsKey(moduleName) && !moduleDictionary[moduleName])
                return false;

            // Admin can always see
            if (isAdmin)
                return true;

            // Roles holds a comma-separated list of function ids; blank entries are dropped and
            // each entry is trimmed before comparison.
            var rolesStr = node.Attribute("Roles")?.Value;

            // If no roles are defined, everyone can see
            if (string.IsNullOrEmpty(rolesStr))
                return true;

            // Split and trim role entries
            var allowedRoles = rolesStr
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Trim());

            // Intersection: check if any of user's functions match allowed roles
            return functionList.Any(f =>
                allowedRoles.Contains(f.IdFunctions.ToString(), StringComparer.OrdinalIgnoreCase));
        }

        #endregion
        /// <summary>
        /// A translation found for ResourceKey wins. A missing key or an empty translation falls
        /// back to the Text attribute, then to Title, and yields null when neither is present.
        /// </summary>
        private string GetMenuText(XElement item)
        {
            string navigationText = "";

            // Try getting value from ResourceManager
            var key = item.Attribute("ResourceKey");
            if (key != null)
            {
                string keyStr = key.Value;
                navigationText = track.resources.Resources.Localization.Resx.ResourceManager.GetString(keyStr);
            }

            // fallback to direct text if no resource key
            if (string.IsNullOrEmpty(navigationText))
                navigationText = item.Attribute("Text")?.Value ?? item.Attribute("Title")?.Value;

            return navigationText;
        }

        #endregion

        #region Filters Extensions Methods
        /// <summary>
        /// Keeps only alert types with IsTime set and returns anonymous Id/Text pairs sorted by
        /// translated text. They are cast to object because an anonymous type cannot be named in
        /// the return type.
        /// </summary>
        public List<object> GetTranslatedAlertsTypeComboSource(List<AlertsTypeDto> list)
        {
            return list
                .Where(a => a.IsTime)
                .Select(a => new
                {
                    Id = a.IdAlertsType,
                    Text = GetDisplayName(a)
                })
                .OrderBy(a => a.Text)
                .Cast<object>()
                .ToList();
        }

        /// <summary>
        /// Uses the resource string for ResourceKey, or the stored Name when that translation is
        /// blank.
        /// </summary>
        private string GetDisplayName(AlertsTypeDto dto)
        {
            var translated = track.resources.Resources.Localization.Resx.ResourceManager.GetString(dto.ResourceKey);
            return !string.IsNullOrWhiteSpace(translated) ? translated : dto.Name;
        }
        #endregion

        #region Get Device Ihubio Dtos
        /// <summary>
        /// Builds picker entries from the user's enabled, non-system devices. Door-based
        /// controllers expand into one entry per configured door, and EC16 devices into one entry
        /// per floor. Composite entries use an Id of the form "deviceId|number" so that one device
        /// can appear several times.
        /// </summary>
        public List<DeviceWithInbioDto> GetDeviceWithInbioDtos()
        {
            var deviceWithInbioDtos = new List<DeviceWithInbioDto>();

            // Door configurations for all devices are read once, in door-number order, and
            // filtered per device in memory.
            var deviceInbioConfigurationList = CrudService.GetAll<DeviceInbioConfigurationDto>(CrudOrderBy.Ascending("DoorNumber")).ToList();

            //Inbio devices
            foreach (var device in EmployeeDetails.DeviceEnabledWithoutSystemList)
            {
                // IHub: door(s) from inbio door config
                if (device.Type == AppIdentifiers.idDevicesTypeZKInbio || device.Type == AppIdentifiers.idDevicesTypeZKC3)
                {
                    // A door-based device with no door configuration rows produces no entries at
                    // all, not even a plain one.
                    var devicesWithInbio = deviceInbioConfigurationList.Where(x => x.IdDevices == device.IdDevices);

                    foreach (var d in devicesWithInbio)
                    {
                        deviceWithInbioDtos.Add(new DeviceWithInbioDto
                        {
                            Id = device.IdDevices + "|" + d.DoorNumber,
                            IdDevices = device.IdDevices,
                            DisplayName = device.Name + " - " + d.DoorName,
                            Name = device.Name,
                            Type = device.Type,
                            DoorNumber = d.DoorNumber
                        });
                    }
                    continue;
                }

                // EC16: one entry per floor (uses configured floor names, default 1..16)
                if (device.Type == AppIdentifiers.idDevicesTypeZKEC16)
                {
                    // Makes sure floor rows exist for the device, up to the count of 16, before
                    // reading them, so a device that was never configured still lists floors.
                    track.application.Helpers.Ec16FloorsHelper.EnsureDefaultEc16Floors(CrudService, device.IdDevices, 16);
                    // Floors are read in FloorNumber order. The floor number is written with the
                    // invariant culture so that the DoorNumber text does not vary with the thread
                    // culture.
                    var ec16Floors = CrudService.GetByColumn<DeviceEc16FloorConfigurationDto>(device.IdDevices, "IdDevices", CrudOrderBy.Ascending("FloorNumber"));

                    foreach (var floor in ec16Floors)
                    {
                        deviceWithInbioDtos.Add(new DeviceWithInbioDto
                        {
                            Id = device.IdDevices + "|" + floor.FloorNumber.ToString(),
                            IdDevices = device.IdDevices,
                            DisplayName = device.Name + " - " + floor.FloorName,
                            Name = device.Name,
                            Type = device.Type,
                            DoorNumber = floor.FloorNumber.ToString(System.Globalization.CultureInfo.InvariantCulture)
                        });
                    }
                    continue;
                }

                // Any other device type gets a single entry whose Id is the plain device id and
                // whose DoorNumber is left unset.
                deviceWithInbioDtos.Add(new DeviceWithInbioDto
                {
                    Id = device.IdDevices.ToString(),
                    IdDevices = device.IdDevices,
                    DisplayName = device.Name,
                    Name = device.Name,
                    Type = device.Type
                });
            }

            return deviceWithInbioDtos;
        }
        #endregion
        /// <summary>
        /// Filters profiles and schedules by the departments in DepartmentList. A null list counts
        /// as no departments, and a missing role counts as non-admin.
        /// </summary>
        public void RefreshVisibleScheduleAndProfileLists()
        {
            if (EmployeeDetails == null)
                return;

            var departmentIds = EmployeeDetails.DepartmentList
                ?.Select(department => department.IdDepartment)
                .ToList() ?? new List<Guid>();
            var isAdmin = EmployeeDetails.Role?.IsAdmin ?? false;

            EmployeeDetails.ProfileList = ProfileRepository.GetProfileListDtos(departmentIds, isAdmin);
            EmployeeDetails.ScheduleList = ScheduleRepository.GetScheduleListDtos(departmentIds, isAdmin);
        }
    }
}
