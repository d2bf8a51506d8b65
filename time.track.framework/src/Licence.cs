using System.Configuration;
using System.Data;
using System.Net.Http;
using track.infrastructure.licensing.Abstractions;
using track.infrastructure.licensing.Infrastructure;
using track.infrastructure.licensing.Models;
using track.infrastructure.licensing.Services;
using track.infrastructure.logging;
using AppVersion = track.application.Logic.Version;

namespace time.track.framework;

/// <summary>
/// The licence of the service, the portal and the desktop. It hands on to 010: the hardware id
/// comes from HardwareIdProvider, the licence from the licence file that LicensingService reads and
/// checks, updates and messages go through LicensingService to the licence server whose address
/// the program's settings give (appSettings, else environment, "LICENCE_API_URL"). Without a valid
/// licence it reports none: the blocked version, every module off and every limit 0.
/// </summary>
public class Licence
{
    private const string ApiUrlSetting = "LICENCE_API_URL";
    private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(new LicensingOptions().HttpTimeoutSeconds) };

    private string _licencePath = DefaultLicencePath();

    public string Version { get; private set; } = string.Empty;
    public string Company { get; private set; } = string.Empty;
    public DateTime UpdateExpiringDate { get; private set; }
    public DataTable DtLicenceKeys { get; private set; } = NewKeysTable();

    public int UsersLimit { get; private set; }
    public int UsersLimitCloud { get; private set; }
    public int DevicesLimit { get; private set; }
    public int NumberLoginsCloud { get; private set; }
    public int NumberSms { get; private set; }
    public int NumberSMSCloud { get; private set; }
    public bool CloudDemo { get; private set; }
    public int CloudDemoMovsLimit { get; private set; }
    public bool TimeCloud { get; private set; }
    public bool AccessCloud { get; private set; }
    public bool EticadataProcess { get; private set; }

    public bool ModulePortal { get; private set; }
    public bool ModuleService { get; private set; }
    public bool ModuleSMS { get; private set; }
    public bool ModuleWS { get; private set; }
    public bool ModuleTelework { get; private set; }
    public bool ModuleTaskManagement { get; private set; }
    public bool ModulePackageHours { get; private set; }
    public bool ModuleAutomaticScales { get; private set; }
    public bool ModuleDashboardBI { get; private set; }
    public bool ModuleVisitors { get; private set; }
    public bool ModuleSport { get; private set; }
    public bool ModuleTemperature { get; private set; }
    public bool ModuleCanteen { get; private set; }
    public bool ModuleExportation { get; private set; }
    public bool ModuleProofOfLife { get; private set; }
    public bool ModuleScales { get; private set; }
    public bool ModuleScalesServices { get; private set; }
    public bool ModuleTruckStation { get; private set; }

    public static string GetHardwareID()
    {
        return HardwareIdProvider.GetHardwareId(new LicensingOptions().AppNameForHardwareId);
    }

    /// <summary>True while this installation holds no valid licence.</summary>
    public static bool NeedToRegister()
    {
        return Validate(DefaultLicencePath(), false).ShouldRegister;
    }

    /// <summary>The licence's edition name (e.g. TIME_PROFESSIONAL); TIME_BLOCK without a licence.</summary>
    public static string GetVersion()
    {
        var result = Validate(DefaultLicencePath(), false);
        return result.Success && !string.IsNullOrEmpty(result.Version) ? result.Version : "TIME_BLOCK";
    }

    public AppVersion GetLicenceInfo(string app)
    {
        var result = Validate(_licencePath, false);
        Apply(result);
        return result.Success
            ? new AppVersion(result.Version, result.DevicesLimit, result.UsersLimit, app)
            : new AppVersion("TIME_BLOCK", 0, 0, app);
    }

    /// <summary>A cloud tenant's licence: the installation's licence, valid only with a cloud flag.</summary>
    public AppVersion GetLicenceInfoCloud(string clientId, global::track.composition.Logic logic, string app)
    {
        var version = GetLicenceInfo(app);
        if (TimeCloud || AccessCloud)
        {
            return version;
        }

        AppLog.Log.Debug(clientId + " no cloud licence");
        Apply(new PortalLicenceValidationResult());
        return new AppVersion("TIME_BLOCK", 0, 0, app);
    }

    /// <summary>
    /// Asks the licence server for this installation's licence; LicensingService keeps what it
    /// sends in <paramref name="dir"/>. True when a licence came from the server.
    /// </summary>
    public bool UpdateLicence(string dir)
    {
        _licencePath = dir;
        var result = Validate(dir, true);
        Apply(result);
        return result.Success && result.IsFromServer;
    }

    /// <summary>Reports a sent message (SMS) to the licence server, which counts it.</summary>
    public bool AddMessage(string type, string number, string message, string client)
    {
        var service = CreateService(_licencePath);
        var request = new AddMessageRequest { HardwareID = service.GetHardwareId(), Type = type, Number = number, Message = message, Client = client };
        var result = Task.Run(() => service.AddMessageAsync(request)).GetAwaiter().GetResult();
        if (!result.Success)
        {
            AppLog.Log.Debug("AddMessage: " + result.Message);
        }
        return result.Success;
    }

    /// <summary>The module flags by name, for the portal's menu (menu items name their Module).</summary>
    public Dictionary<string, bool> GetModuleDictionary()
    {
        return new Dictionary<string, bool>
        {
            { nameof(ModulePortal), ModulePortal }, { nameof(ModuleService), ModuleService }, { nameof(ModuleSMS), ModuleSMS },
            { nameof(ModuleWS), ModuleWS }, { nameof(ModuleTelework), ModuleTelework }, { nameof(ModuleTaskManagement), ModuleTaskManagement },
            { nameof(ModulePackageHours), ModulePackageHours }, { nameof(ModuleAutomaticScales), ModuleAutomaticScales },
            { nameof(ModuleDashboardBI), ModuleDashboardBI }, { nameof(ModuleVisitors), ModuleVisitors }, { nameof(ModuleSport), ModuleSport },
            { nameof(ModuleTemperature), ModuleTemperature }, { nameof(ModuleCanteen), ModuleCanteen }, { nameof(ModuleExportation), ModuleExportation },
            { nameof(ModuleProofOfLife), ModuleProofOfLife }, { nameof(ModuleScales), ModuleScales },
            { nameof(ModuleScalesServices), ModuleScalesServices }, { nameof(ModuleTruckStation), ModuleTruckStation }
        };
    }

    /// <summary>
    /// Takes over what the checked licence grants. 010's licence carries no company, expiry date,
    /// cloud user/SMS quotas, demo, Eticadata, exportation, proof-of-life, scales or truck-station
    /// entries: those stay off.
    /// </summary>
    private void Apply(PortalLicenceValidationResult result)
    {
        Version = result.Success ? result.Version ?? string.Empty : string.Empty;
        var valid = result.Success && !result.IsBlocked;
        UsersLimit = valid ? result.UsersLimit : 0;
        DevicesLimit = valid ? result.DevicesLimit : 0;
        NumberSms = valid ? result.NumberSms : 0;
        NumberLoginsCloud = valid ? result.NumberLoginsCloud : 0;
        TimeCloud = valid && result.TimeCloud;
        AccessCloud = valid && result.AccessCloud;
        ModulePortal = valid && result.ModulePortal;
        ModuleService = valid && result.ModuleService;
        ModuleSMS = valid && result.ModuleSMS;
        ModuleWS = valid && result.ModuleWS;
        ModuleTelework = valid && result.ModuleTelework;
        ModuleTaskManagement = valid && result.ModuleTaskManagement;
        ModulePackageHours = valid && result.ModulePackageHours;
        ModuleAutomaticScales = valid && result.ModuleAutomaticScales;
        ModuleDashboardBI = valid && result.ModuleDashboardBI;
        ModuleVisitors = valid && result.ModuleVisitors;
        ModuleSport = valid && result.ModuleSport;
        ModuleTemperature = valid && result.ModuleTemperature;
        ModuleCanteen = valid && result.ModuleCanteen;

        DtLicenceKeys = NewKeysTable();
        var file = Path.Combine(_licencePath, new LicensingOptions().LicenseFilename);
        if (valid && File.Exists(file))
        {
            foreach (var entry in LicenseFileParser.Parse(File.ReadAllBytes(file)))
            {
                DtLicenceKeys.Rows.Add(entry.Key, entry.Value);
            }
        }
    }

    private static PortalLicenceValidationResult Validate(string licencePath, bool forceServerCheck)
    {
        var service = CreateService(licencePath);
        return Task.Run(() => service.ValidatePortalLicenceAsync(forceServerCheck)).GetAwaiter().GetResult();
    }

    private static LicensingService CreateService(string licencePath)
    {
        var apiUrl = ConfigurationManager.AppSettings[ApiUrlSetting];
        if (string.IsNullOrEmpty(apiUrl))
        {
            apiUrl = Environment.GetEnvironmentVariable(ApiUrlSetting) ?? string.Empty;
        }
        return new LicensingService(Http, new LicensingOptions { ApiBaseUrl = apiUrl, LicenseBasePath = licencePath });
    }

    /// <summary>The program's binaries folder: the exe's folder, a web application's bin.</summary>
    private static string DefaultLicencePath()
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.RelativeSearchPath ?? string.Empty);
    }

    private static DataTable NewKeysTable()
    {
        var table = new DataTable("LicenceKeys");
        table.Columns.Add("Key", typeof(string));
        table.Columns.Add("Value", typeof(string));
        return table;
    }
}
