/*
 * Declares the shared context that the business layer works through. It exposes the generic data
 * services, one repository per area, logic objects, cached entity data, connection settings and
 * helper methods. Most members are get-only. Parameters, Core, AuxiliarTables, EmployeeDetails,
 * UseCloud, ClientId and RootPath have setters, so whoever holds the context can replace that
 * state. LoadParameters, LoadEmployeeDetails and LoadDetails take the inputs used to fill it.
 */
using track.application.Dtos.Helpers;
using System.Collections.Generic;
using System;

using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.infrastructure.logging;

namespace track.application.Interfaces
{
    /// <summary>
    /// Interface do contexto da camada Business.
    /// Contém referências para as repositories da camada DataAccess e dos services.
    /// </summary>
    public interface ILogicContext
    {
        #region Services

        ICrudService CrudService { get; }

        ICrudServiceCloud CrudServiceCloud { get; }

        IUserService UserService { get; }

        #endregion

        #region Repositories

        IEmployeeRepository EmployeeRepository { get; }

        IAccessRepository AccessRepository { get; }

        IScheduleRepository ScheduleRepository { get; }

        IMovementRepository MovementRepository { get; }

        IAbsenceRepository AbsenceRepository { get; }

        IVacationRepository VacationRepository { get; }

        IWorkResumeRepository WorkResumeRepository { get; }

        IHourPackageRepository HourPackageRepository { get; }

        ITruckStationRepository TruckStationRepository { get; }

        /// <summary>
        /// Unlike its neighbours, this exposes a concrete TruckStationLogic rather than an
        /// interface, alongside ITruckStationRepository.
        /// </summary>
        TruckStationLogic TruckStation { get; }

        IScheduleSequenceRepository ScheduleSequenceRepository { get; }

        IScheduleChangeRepository ScheduleChangeRepository { get; }

        IProfileRepository ProfileRepository { get; }

        IScaleRepository ScaleRepository { get; }

        IDeviceRepository DeviceRepository { get; }

        IBiometricRepository BiometricRepository { get; }

        ISettingsRepository SettingsRepository { get; }

        ITaskManagementRepository TaskManagementRepository { get; }

        IVisitorRepository VisitorRepository { get; }

        IZoneRepository ZoneRepository { get; }

        ISportRepository SportRepository { get; }

        ISpaceRepository SpaceRepository { get; }

        IChatRepository ChatRepository { get; }

        IAlertRepository AlertRepository { get; }

        IGroupRepository GroupRepository { get; }

        IExportModelRepository ExportModelRepository { get; }

        IAuditRepository AuditRepository { get; }

        IExpenseRepository ExpenseRepository { get; }

        ICanteenRepository CanteenRepository { get; }

        IReportRepository ReportRepository { get; }

        IParkRepository ParkRepository { get; }

        IParkKioskRepository ParkKioskRepository { get; }

        IManualSmsRepository ManualSmsRepository { get; }

        IEmployeeDataTransferRepository EmployeeDataTransferRepository { get; }

        /// <summary>
        /// A service interface listed among the repositories, next to the ManualSms repository it
        /// shares a history query with.
        /// </summary>
        IManualSmsService ManualSmsService { get; }


        IRepositoryAuditContext RepositoryAuditContext { get; }

        #endregion

        #region Logic

        /// <summary>
        /// Parameters and Core are settable logic objects, so any holder of the context can swap
        /// them.
        /// </summary>
        Parameters Parameters { get; set; }

        Core Core { get; set; }

        #endregion

        #region Entities

        /// <summary>
        /// AuxiliarTables and EmployeeDetails are settable cached data; LoadEmployeeDetails is the
        /// method that takes the inputs for the employee details.
        /// </summary>
        AuxiliarTablesDto AuxiliarTables { get; set; }

        EmployeeDetailsDto EmployeeDetails { get; set; }

        #endregion

        #region Connection

        /// <summary>
        /// Two connection strings are exposed, matching the two generic services CrudService and
        /// CrudServiceCloud.
        /// </summary>
        string ConnectionString { get; }

        string CloudConnectionString { get; }

        /// <summary>
        /// UseCloud and ClientId are settable, unlike the connection strings above them.
        /// </summary>
        bool UseCloud { get; set; }

        string ClientId { get; set; }

        #endregion

        #region Others

        string RootPath { get; set; }

        IStaticLog Log { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes day, month and year as separate ints rather than a DateTime.
        /// </summary>
        bool IsHoliday(int day, int month, int year);

        /// <summary>
        /// FunctionExists has a string overload and a Guid overload, and a Guid argument binds to
        /// the Guid one.
        /// </summary>
        bool FunctionExists(string id);

        bool FunctionExists(Guid id);

        void LogExceptions(string errorMessage, Exception ex, string methodName);

        /// <summary>
        /// Runs raw SQL text and returns an int.
        /// </summary>
        int ExecuteCustom(string sql);

        /// <summary>
        /// Maps results to any reference type T and takes an optional parameters object that
        /// defaults to null.
        /// </summary>
        IEnumerable<T> QueryCustom<T>(string sql, object parameters = null) where T : class;

        /// <summary>
        /// loadCompanyLogoFromDatabase defaults to true.
        /// </summary>
        void LoadParameters(string picturesLocation, bool loadCompanyLogoFromDatabase = true);

        /// <summary>
        /// Every parameter after appName is optional: a UserDto, a nullable user id and a portal
        /// flag that defaults to false.
        /// </summary>
        void LoadEmployeeDetails(string appName, track.domain.Entities.UserDto userDto = null, Guid? idUsers = null, bool portal = false);

        /// <summary>
        /// Both arguments are optional; moduleDictionary maps module keys to bool flags.
        /// </summary>
        void LoadDetails(bool portal = false, Dictionary<string, bool> moduleDictionary = null);

        void RefreshVisibleScheduleAndProfileLists();

        EmployeeAggregateDto GetEmployeeAggregateDto(Guid idEmployees);

        /// <summary>
        /// Takes the same module dictionary shape as LoadDetails, together with the function list
        /// and an admin flag.
        /// </summary>
        void GenerateMenuFromXml(bool isAdmin, List<track.domain.Entities.FunctionDto> functionList, Dictionary<string, bool> moduleDictionary);

        /// <summary>
        /// Traduz alertsTypeComboSource
        /// </summary>
        /// <param name="list">Lista criada a partir da info da base de dados '.cs'.</param>
        /// <returns>Lista traduzida.</returns>
        List<object> GetTranslatedAlertsTypeComboSource(List<track.domain.Entities.AlertsTypeDto> list);

        /// <summary>
        /// Obtém os device com "inbio" dos dispositivos ativos.
        /// </summary>
        /// <returns>Lista de DeviceWithInbioDto com id e Inbio.</returns>
        List<DeviceWithInbioDto> GetDeviceWithInbioDtos();

        #endregion
    }
}
