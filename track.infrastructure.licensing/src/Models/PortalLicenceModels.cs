/*
 * Request, answer and state types exchanged with the licensing service.
 * PortalLicenceValidationResult is the centre: it carries the licence state, the flags that drive
 * registration and refresh, the numeric limits and one flag per module. Most string properties
 * start empty rather than null, but Version and ApiResponse's Message and Data do not.
 */
namespace track.infrastructure.licensing.Models;

/// <summary>
/// NoLicense is the first member, so default(PortalLicenceState) is NoLicense. A new
/// PortalLicenceValidationResult therefore reads as unlicensed until State is set.
/// </summary>
public enum PortalLicenceState
{
    NoLicense,
    Valid,
    Blocked,
    MissingPortalModule
}

public sealed class PortalLicenceCountryOption
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public sealed class PortalLicenceRegisterRequest
{
    public string SoftwareKey { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Company { get; set; } = string.Empty;
    public string Address { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string VersionNumber { get; set; } = string.Empty;
    /// <summary>
    /// CountryId is the only number in the request and stays 0 unless set.
    /// </summary>
    public int CountryId { get; set; }
}

public sealed class PortalLicenceValidationResult
{
    /// <summary>
    /// Success and State are separate values; a result can be built with either one set and not the
    /// other.
    /// </summary>
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = string.Empty;
    public string HardwareID { get; set; } = string.Empty;
    public PortalLicenceState State { get; set; }
    public bool ShouldRegister { get; set; }
    public bool RequiresOnlineRefresh { get; set; }
    public bool IsFromServer { get; set; }
    /// <summary>
    /// Version has no initializer, unlike the strings around it, so it is null until assigned.
    /// </summary>
    public string Version { get; set; }
    public bool IsBlocked { get; set; }
    public bool ModulePortal { get; set; }
    /// <summary>
    /// The limits default to 0, so a result that is never filled reports no users, devices,
    /// messages, cloud logins or seats.
    /// </summary>
    public int UsersLimit { get; set; }
    public int DevicesLimit { get; set; }
    public int NumberSms { get; set; }
    public int NumberLoginsCloud { get; set; }
    public int NumberPortalSeats { get; set; }
    /// <summary>
    /// The "None" default keeps UsesPortalSeatEnforcement false however many seats are set. The
    /// comparison is ordinal and case-sensitive: mode "None" with 5 seats gives false, "none" with
    /// 5 seats gives true, and any mode with 0 seats gives false.
    /// </summary>
    public string PortalSeatMode { get; set; } = "None";

    /// <summary>
    /// Portal seats are counted when the licence names a seat mode and a number of seats.
    /// </summary>
    public bool UsesPortalSeatEnforcement => PortalSeatMode != "None" && NumberPortalSeats > 0;

    /// <summary>
    /// All module flags are plain bools that default to false, so every module reads as off until
    /// the result is filled.
    /// </summary>
    public bool TimeCloud { get; set; }
    public bool AccessCloud { get; set; }
    public bool ModuleTelework { get; set; }
    public bool ModuleTaskManagement { get; set; }
    public bool ModulePackageHours { get; set; }
    public bool ModuleAutomaticScales { get; set; }
    public bool ModuleDashboardBI { get; set; }
    public bool ModuleWS { get; set; }
    public bool ModuleVisitors { get; set; }
    public bool ModuleSport { get; set; }
    public bool ModuleSMS { get; set; }
    public bool ModuleTemperature { get; set; }
    public bool ModuleService { get; set; }
    public bool ModuleCanteen { get; set; }
    public bool ModuleTicket { get; set; }
    public bool ModuleParkingLot { get; set; }
    public bool ModuleSpaceManagement { get; set; }
    public bool ModuleCountPeople { get; set; }
    public bool ModuleMobile { get; set; }
    public bool ModuleApiIntegration { get; set; }
    public bool ModulePerformanceSurvey { get; set; }
    public bool ModuleRecruitment { get; set; }
    public bool ModuleOnboarding { get; set; }
    public bool ModuleTraining { get; set; }
    public bool ModuleReportCustomize { get; set; }
    public bool ModuleReportCustomizeAdvanced { get; set; }
    public bool ModuleDashboardAI { get; set; }
}

public sealed class RefreshLicenceRequest
{
    public string HardwareId { get; set; } = string.Empty;
    public string ProductId { get; set; } = string.Empty;
    public bool FromWeb { get; set; }
    public bool IsLinux { get; set; }
}

public sealed class UpdateCurrentVersionRequest
{
    public string HardwareID { get; set; } = string.Empty;
    public string ProductID { get; set; } = string.Empty;
    public string VersionApp { get; set; } = string.Empty;
}

/// <summary>
/// Has no properties, so an instance carries no data for the call that takes it.
/// </summary>
public sealed class VerifyUpdatesAvailabilityRequest
{
}

public sealed class AddMessageRequest
{
    public string HardwareID { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string Number { get; set; } = string.Empty;
    public string Message { get; set; } = string.Empty;
    public string Client { get; set; } = string.Empty;
}

public sealed class TryClaimCloudReportRequest
{
}

public sealed class InsertCloudReportRequest
{
}

/// <summary>
/// The body every licence API endpoint answers with.
/// </summary>
public sealed class ApiResponse<T>
{
    /// <summary>
    /// Shares its shape with LicensingOperationResult&lt;T&gt;. Message and Data have no
    /// initializer and stay null, or the default of T, when they are not set.
    /// </summary>
    public bool Success { get; set; }
    public string Message { get; set; }
    public T Data { get; set; }
}
