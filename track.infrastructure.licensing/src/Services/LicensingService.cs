/*
 * Wraps a JSON-over-HTTP licensing API and keeps a local licence file and a refresh timestamp file
 * in step with it. Every POST goes through PostAsync, which turns transport, HTTP and parse
 * failures into a failed LicensingOperationResult instead of throwing. Portal validation reads the
 * local licence first and contacts the server only when forced or when the local result needs
 * refreshing. A successful Refresh overwrites the licence file, and its payload goes through the
 * same BuildPortalValidationResult as the local file. The .sync.json metadata records each refresh
 * attempt and drives RefreshPortalLicenceIfDueAsync, which reports the app version before its
 * scheduled server check.
 */
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using track.infrastructure.licensing.Abstractions;
using track.infrastructure.licensing.Infrastructure;
using track.infrastructure.licensing.Models;

namespace track.infrastructure.licensing.Services;

public sealed class LicensingService : ILicensingService
{
    /// <summary>
    /// Country entries as the AllCountries endpoint returns them. The id arrives as text and is
    /// kept only if GetAllCountriesAsync can parse it as a positive integer.
    /// </summary>
    private sealed class ApiCountryDto
    {
        public string id { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
    }

    /// <summary>
    /// Returned whenever the country list can't be fetched or yields no usable entry, so
    /// GetAllCountriesAsync never returns an empty list.
    /// </summary>
    private static readonly IReadOnlyList<PortalLicenceCountryOption> RequiredCountryFallback =
    [
        new PortalLicenceCountryOption { Id = 6, Name = "Angola" },
        new PortalLicenceCountryOption { Id = 142, Name = "Moçambique" },
        new PortalLicenceCountryOption { Id = 168, Name = "Portugal" }
    ];

    private readonly HttpClient _httpClient;
    private readonly LicensingOptions _options;

    /// <summary>
    /// A null options object falls back to default LicensingOptions. HttpTimeoutSeconds is applied
    /// only when the supplied client's timeout is zero or negative, such as
    /// Timeout.InfiniteTimeSpan; a client left at HttpClient's 100-second default keeps it.
    /// </summary>
    public LicensingService(HttpClient httpClient, LicensingOptions options)
    {
        _httpClient = httpClient;
        _options = options ?? new LicensingOptions();

        if (_httpClient.Timeout.TotalSeconds <= 0)
        {
            _httpClient.Timeout = TimeSpan.FromSeconds(_options.HttpTimeoutSeconds);
        }
    }

    /// <summary>
    /// Each endpoint wrapper posts its request under a fixed endpoint name and returns the API's
    /// Data field typed as T. For byte[], Newtonsoft reads Data as a base64 string. Failures come
    /// back as Success false with a Message, not as exceptions.
    /// </summary>
    public Task<LicensingOperationResult<byte[]>> ActivateTimeTrackAsync(
        ActivateTimeTrackRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<byte[]>("ActivateTimeTrack", request, cancellationToken);
    }

    public Task<LicensingOperationResult<byte[]>> ActivateTimeTrackWithSoftwareKeyAsync(
        ActivateTimeTrackWithSoftwareKeyRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<byte[]>("ActivateTimeTrackWithSoftwareKey", request, cancellationToken);
    }

    public Task<LicensingOperationResult<byte[]>> GetCurrentLicenceVersionAsync(
        GetCurrentLicenceVersionRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<byte[]>("GetCurrentLicenceVersion", request, cancellationToken);
    }

    /// <summary>
    /// Used best-effort by TryReportCurrentApplicationVersionAsync when a scheduled refresh is due.
    /// </summary>
    public Task<LicensingOperationResult<int>> UpdateCurrentVersionAsync(
        UpdateCurrentVersionRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<int>("UpdateCurrentVersion", request, cancellationToken);
    }

    public Task<LicensingOperationResult<bool>> VerifyUpdatesAvailabilityAsync(
        VerifyUpdatesAvailabilityRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<bool>("VerifyUpdatesAvailability", request, cancellationToken);
    }

    public Task<LicensingOperationResult<int>> AddMessageAsync(
        AddMessageRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<int>("AddMessage", request, cancellationToken);
    }

    public Task<LicensingOperationResult<string>> TryClaimCloudReportAsync(
        TryClaimCloudReportRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<string>("TryClaimCloudReport", request, cancellationToken);
    }

    public Task<LicensingOperationResult<int>> InsertCloudReportAsync(
        InsertCloudReportRequest request,
        CancellationToken cancellationToken = default)
    {
        return PostAsync<int>("InsertCloudReport", request, cancellationToken);
    }

    /// <summary>
    /// Uses GET rather than PostAsync, so it handles failures itself. A non-success HTTP status, a
    /// failed or data-less API envelope, or any exception all return RequiredCountryFallback.
    /// </summary>
    public async Task<IReadOnlyList<PortalLicenceCountryOption>> GetAllCountriesAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            var endpoint = GetEndpointUrl("AllCountries");
            var response = await _httpClient.GetAsync(endpoint, cancellationToken);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                track.infrastructure.logging.AppLog.Log.Error(
                    $"Licensing endpoint error: HTTP {(int)response.StatusCode} calling endpoint AllCountries. Response: {responseContent}");
                return RequiredCountryFallback;
            }

            // Same ApiResponse envelope as PostAsync, with Data as a list of raw country entries.
            var apiResponse = JsonConvert.DeserializeObject<ApiResponse<List<ApiCountryDto>>>(responseContent);
            if (apiResponse?.Success != true || apiResponse.Data == null)
            {
                return RequiredCountryFallback;
            }

            var result = new List<PortalLicenceCountryOption>();
            foreach (var country in apiResponse.Data)
            {
                // Bad entries are dropped instead of failing the whole list. For example, id
                // "abc", id "0" or a blank name is skipped, while id "6" with name " Angola "
                // becomes Id 6, Name "Angola".
                if (country == null || string.IsNullOrWhiteSpace(country.name))
                {
                    continue;
                }

                if (!int.TryParse(country.id, out var countryId) || countryId <= 0)
                {
                    continue;
                }

                result.Add(new PortalLicenceCountryOption
                {
                    Id = countryId,
                    Name = country.name.Trim()
                });
            }

            // If every entry was dropped, the fallback list replaces the empty result.
            return result.Count > 0 ? result : RequiredCountryFallback;
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error(
                $"Unexpected error calling endpoint AllCountries. {ex.Message}",
                ex);
            return RequiredCountryFallback;
        }
    }

    /// <summary>
    /// Delegates to HardwareIdProvider keyed by AppNameForHardwareId. The same id is compared with
    /// a licence file's hardwareID entry and is sent in Refresh and Register requests.
    /// </summary>
    public string GetHardwareId()
    {
        return HardwareIdProvider.GetHardwareId(_options.AppNameForHardwareId);
    }

    /// <summary>
    /// The local licence is used unless forceServerCheck is set or the local result asks for an
    /// online refresh (file missing, unreadable, empty or for another machine). A server answer
    /// wins unless it is a NoLicense failure; then a caller-forced check whose local result needs
    /// no refresh returns the local result. Example: force true, local Valid, server unreachable
    /// gives the local Valid result; local file missing and server unreachable gives the server's
    /// NoLicense error.
    /// </summary>
    public async Task<PortalLicenceValidationResult> ValidatePortalLicenceAsync(
        bool forceServerCheck = false,
        CancellationToken cancellationToken = default)
    {
        var hardwareId = GetHardwareId();
        var localValidation = LoadLocalValidation(hardwareId);

        var mustForceOnline = forceServerCheck || localValidation.RequiresOnlineRefresh;
        if (mustForceOnline)
        {
            var onlineValidation = await TryRefreshFromServerAsync(hardwareId, cancellationToken);
            // Success, or any state other than NoLicense such as Blocked, counts as a definite
            // server answer and replaces the local result.
            if (onlineValidation.Success || onlineValidation.State != PortalLicenceState.NoLicense)
            {
                return onlineValidation;
            }

            // Reached only when the caller forced the check, because otherwise the local result
            // itself required the refresh.
            if (!localValidation.RequiresOnlineRefresh)
            {
                return localValidation;
            }

            return onlineValidation;
        }

        return localValidation;
    }

    /// <summary>
    /// Once the refresh interval has passed since the last recorded attempt, it reports the running
    /// version and then forces a server check. Otherwise it does a local-first validation, which
    /// still goes online if the local licence needs refreshing. Because reporting runs first, its
    /// product id comes from the licence file as it stood before Refresh can overwrite it.
    /// </summary>
    public async Task<PortalLicenceValidationResult> RefreshPortalLicenceIfDueAsync(CancellationToken cancellationToken = default)
    {
        if (!IsDailyRefreshDue())
        {
            return await ValidatePortalLicenceAsync(false, cancellationToken);
        }

        await TryReportCurrentApplicationVersionAsync(cancellationToken);

        return await ValidatePortalLicenceAsync(true, cancellationToken);
    }

    /// <summary>
    /// Builds a RegisterLicenceRequest from trimmed input and this machine's hardware id. Null
    /// fields become empty strings, a blank VersionNumber takes the application version, and a
    /// CountryId of zero or less becomes 168. The Register response only decides success, which
    /// needs a non-empty byte payload. The licence file is then fetched and saved by a follow-up
    /// server refresh, whose result is returned as it is, even when that refresh fails.
    /// </summary>
    public async Task<PortalLicenceValidationResult> RegisterPortalLicenceAsync(
        PortalLicenceRegisterRequest request,
        CancellationToken cancellationToken = default)
    {
        var hardwareId = GetHardwareId();
        var versionNumber = string.IsNullOrWhiteSpace(request.VersionNumber)
            ? GetApplicationVersion()
            : request.VersionNumber;

        var registerRequest = new RegisterLicenceRequest
        {
            Family = "Time",
            SoftwareKey = request.SoftwareKey?.Trim() ?? string.Empty,
            Name = request.Name?.Trim() ?? string.Empty,
            Company = request.Company?.Trim() ?? string.Empty,
            Address = request.Address?.Trim() ?? string.Empty,
            Email = request.Email?.Trim() ?? string.Empty,
            Phone = request.Phone?.Trim() ?? string.Empty,
            HardwareId = hardwareId,
            VersionNumber = versionNumber,
            IdCountry = request.CountryId <= 0 ? 168 : request.CountryId,
            IsLinux = true
        };

        var activateResult = await PostAsync<byte[]>("Register", registerRequest, cancellationToken);
        if (activateResult.Success && activateResult.Data != null && activateResult.Data.Length > 0)
        {
            var refreshedValidation = await TryRefreshFromServerAsync(hardwareId, cancellationToken);
            if (refreshedValidation.Success || refreshedValidation.State != PortalLicenceState.NoLicense)
            {
                return refreshedValidation;
            }

            return refreshedValidation;
        }

        // On a failed registration the API message is passed through when present, with a fixed
        // message otherwise. The result is marked NoLicense, still needing registration and an
        // online refresh.
        var invalid = new PortalLicenceValidationResult
        {
            Success = false,
            ErrorMessage = string.IsNullOrWhiteSpace(activateResult.Message)
                ? "Nao foi possivel registar a licenca."
                : activateResult.Message,
            HardwareID = hardwareId,
            State = PortalLicenceState.NoLicense,
            ShouldRegister = true,
            RequiresOnlineRefresh = true
        };

        return invalid;
    }

    /// <summary>
    /// Turns parsed licence key/value pairs into a validation result. The result starts as an
    /// unregistered failure and becomes Success only after the emptiness and hardware checks pass.
    /// Blocked and MissingPortalModule are then reported with Success still true, so callers must
    /// look at State and not only at Success.
    /// </summary>
    private PortalLicenceValidationResult BuildPortalValidationResult(
        Dictionary<string, string> licenseInformation,
        string hardwareId)
    {
        var portalValidation = new PortalLicenceValidationResult
        {
            Success = false,
            HardwareID = hardwareId,
            State = PortalLicenceState.NoLicense,
            ShouldRegister = true
        };

        if (licenseInformation.Count == 0)
        {
            portalValidation.ErrorMessage = "License file is empty or invalid.";
            portalValidation.RequiresOnlineRefresh = true;
            return portalValidation;
        }

        // The hardware check runs only when the file has a hardwareID entry, so a file without one
        // passes. The comparison ignores case: "ABC123" matches "abc123".
        if (licenseInformation.TryGetValue("hardwareID", out var licenseHardwareId))
        {
            if (!string.Equals(licenseHardwareId, hardwareId, StringComparison.OrdinalIgnoreCase))
            {
                portalValidation.ErrorMessage = "License hardware identifier does not match this machine.";
                portalValidation.RequiresOnlineRefresh = true;
                return portalValidation;
            }
        }

        // A present but blank version becomes TIME_DEMO. When the key is absent, Version keeps the
        // value the result type starts with.
        if (licenseInformation.TryGetValue("version", out var licenseVersion))
        {
            portalValidation.Version = string.IsNullOrWhiteSpace(licenseVersion)
                ? "TIME_DEMO"
                : licenseVersion;
        }

        portalValidation.Success = true;
        portalValidation.ShouldRegister = false;
        portalValidation.RequiresOnlineRefresh = false;
        // A version of TIME_BLOCK, in any letter case, flags the licence as blocked.
        portalValidation.IsBlocked = string.Equals(
            portalValidation.Version,
            "TIME_BLOCK",
            StringComparison.OrdinalIgnoreCase);

        // A missing or unparsable key reads as false for module flags and 0 for counts, so a
        // licence file lacking a key has that module disabled or that limit at zero.
        portalValidation.ModulePortal = ParseBooleanValue(licenseInformation, "timetrack_Portal");
        portalValidation.UsersLimit = ParseIntValue(licenseInformation, "all_NumberUsers");
        portalValidation.DevicesLimit = ParseIntValue(licenseInformation, "all_NumberDevices");
        portalValidation.NumberSms = ParseIntValue(licenseInformation, "all_NumberSMS");
        portalValidation.NumberLoginsCloud = ParseIntValue(licenseInformation, "all_NumberLoginsCloud");
        portalValidation.NumberPortalSeats = ParseIntValue(licenseInformation, "all_NumberPortalSeats");
        // Only Sessions or Agents survive, in any case and with surrounding spaces trimmed;
        // anything else, including a missing key, becomes None.
        portalValidation.PortalSeatMode = NormalizePortalSeatMode(
            ParseStringValue(licenseInformation, "timetrack_PortalSeatMode"));

        portalValidation.TimeCloud = ParseBooleanValue(licenseInformation, "timetrack_Cloud_Time");
        portalValidation.AccessCloud = ParseBooleanValue(licenseInformation, "timetrack_Cloud_Access");
        portalValidation.ModuleTelework = ParseBooleanValue(licenseInformation, "timetrack_Module_Telework");
        portalValidation.ModuleTaskManagement = ParseBooleanValue(licenseInformation, "timetrack_Module_TaskManagement");
        portalValidation.ModulePackageHours = ParseBooleanValue(licenseInformation, "timetrack_Module_PackageHours");
        portalValidation.ModuleAutomaticScales = ParseBooleanValue(licenseInformation, "timetrack_Module_AutomaticScales");
        portalValidation.ModuleDashboardBI = ParseBooleanValue(licenseInformation, "timetrack_Module_DashboardBI");
        portalValidation.ModuleWS = ParseBooleanValue(licenseInformation, "all_Module_WS");
        portalValidation.ModuleVisitors = ParseBooleanValue(licenseInformation, "access_Module_Visitors");
        portalValidation.ModuleSport = ParseBooleanValue(licenseInformation, "access_Module_Sport");
        portalValidation.ModuleSMS = ParseBooleanValue(licenseInformation, "timetrack_Module_SMS");
        portalValidation.ModuleTemperature = ParseBooleanValue(licenseInformation, "all_Module_Temperature");
        portalValidation.ModuleService = ParseBooleanValue(licenseInformation, "timetrack_Module_Service");
        portalValidation.ModuleCanteen = ParseBooleanValue(licenseInformation, "timetrack_Module_Canteen");
        portalValidation.ModuleTicket = ParseBooleanValue(licenseInformation, "access_Module_Ticket");
        portalValidation.ModuleParkingLot = ParseBooleanValue(licenseInformation, "access_Module_ParkingLot");
        portalValidation.ModuleSpaceManagement = ParseBooleanValue(licenseInformation, "access_Module_SpaceManagement");
        portalValidation.ModuleCountPeople = ParseBooleanValue(licenseInformation, "access_Module_CountPeople");
        portalValidation.ModuleMobile = ParseBooleanValue(licenseInformation, "timetrack_Mobile");
        portalValidation.ModuleApiIntegration = ParseBooleanValue(licenseInformation, "all_Module_ApiIntegration");
        portalValidation.ModulePerformanceSurvey = ParseBooleanValue(licenseInformation, "timetrack_Module_PerformanceSurvey");
        portalValidation.ModuleRecruitment = ParseBooleanValue(licenseInformation, "timetrack_Module_Recruitment");
        portalValidation.ModuleOnboarding = ParseBooleanValue(licenseInformation, "timetrack_Module_Onboarding");
        portalValidation.ModuleTraining = ParseBooleanValue(licenseInformation, "timetrack_Module_Training");
        portalValidation.ModuleReportCustomize = ParseBooleanValue(licenseInformation, "timetrack_Module_ReportCustomize");
        portalValidation.ModuleReportCustomizeAdvanced = ParseBooleanValue(licenseInformation, "timetrack_Module_ReportCustomizeAdvanced");
        portalValidation.ModuleDashboardAI = ParseBooleanValue(licenseInformation, "timetrack_Module_DashboardAI");

        portalValidation.State = PortalLicenceState.Valid;

        // The blocked return comes after all limits and module flags are filled, so a blocked
        // result still carries them.
        if (portalValidation.IsBlocked)
        {
            portalValidation.State = PortalLicenceState.Blocked;
            portalValidation.ErrorMessage = "License is blocked.";
            return portalValidation;
        }

        // Either the timetrack_Portal flag or UsesPortalSeatEnforcement on the filled result keeps
        // the Valid state. With neither, State becomes MissingPortalModule while Success stays
        // true.
        if (!portalValidation.ModulePortal && !portalValidation.UsesPortalSeatEnforcement)
        {
            portalValidation.State = PortalLicenceState.MissingPortalModule;
            portalValidation.ErrorMessage = "Portal module is not enabled for this license.";
        }

        return portalValidation;
    }

    /// <summary>
    /// Three spellings are tried in order: bool.TryParse ("True" or "false" in any case), integers
    /// where any non-zero value is true ("2" gives true, "0" gives false), and "yes" ignoring case.
    /// Any other text, such as "no" or "on", reads as false.
    /// </summary>
    private static bool ParseBooleanValue(Dictionary<string, string> values, string key)
    {
        if (!values.TryGetValue(key, out var rawValue))
        {
            return false;
        }

        if (bool.TryParse(rawValue, out var parsedBool))
        {
            return parsedBool;
        }

        if (int.TryParse(rawValue, out var parsedInt))
        {
            return parsedInt != 0;
        }

        return string.Equals(rawValue, "yes", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Non-numeric or out-of-range text yields 0, the same as a missing key, so a limit of 0 can't
    /// be told apart from an unreadable one.
    /// </summary>
    private static int ParseIntValue(Dictionary<string, string> values, string key)
    {
        if (!values.TryGetValue(key, out var rawValue))
        {
            return 0;
        }

        return int.TryParse(rawValue, out var parsedInt) ? parsedInt : 0;
    }

    /// <summary>
    /// Returns the trimmed value, or an empty string for a missing, null or whitespace-only entry.
    /// </summary>
    private static string ParseStringValue(Dictionary<string, string> values, string key)
    {
        if (!values.TryGetValue(key, out var rawValue) || string.IsNullOrWhiteSpace(rawValue))
        {
            return string.Empty;
        }

        return rawValue.Trim();
    }

    private static string NormalizePortalSeatMode(string value)
    {
        if (string.Equals(value, "Sessions", StringComparison.OrdinalIgnoreCase))
        {
            return "Sessions";
        }

        if (string.Equals(value, "Agents", StringComparison.OrdinalIgnoreCase))
        {
            return "Agents";
        }

        return "None";
    }

    /// <summary>
    /// The licence file is LicenseFilename inside LicenseBasePath when that option is set, and
    /// inside AppContext.BaseDirectory otherwise.
    /// </summary>
    private string GetLicenseFilePath()
    {
        var basePath = string.IsNullOrWhiteSpace(_options.LicenseBasePath)
            ? AppContext.BaseDirectory
            : _options.LicenseBasePath;

        return Path.Combine(basePath, _options.LicenseFilename);
    }

    /// <summary>
    /// The refresh timestamps sit beside the licence file, with ".sync.json" appended to its full
    /// path. For example, "licence.dat" becomes "licence.dat.sync.json".
    /// </summary>
    private string GetRefreshMetadataFilePath()
    {
        return $"{GetLicenseFilePath()}.sync.json";
    }

    /// <summary>
    /// Creates the target directory first so a new LicenseBasePath works. Write errors are only
    /// logged, so a server refresh still returns its parsed result even when the file could not be
    /// stored.
    /// </summary>
    private void SaveLicenseFile(string filePath, byte[] content)
    {
        try
        {
            var directoryPath = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrWhiteSpace(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            File.WriteAllBytes(filePath, content);
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error saving license file: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// A missing file and any read or parse error both map to a NoLicense result with
    /// RequiresOnlineRefresh set, which sends ValidatePortalLicenceAsync to the server.
    /// </summary>
    private PortalLicenceValidationResult LoadLocalValidation(string hardwareId)
    {
        var filePath = GetLicenseFilePath();
        if (!File.Exists(filePath))
        {
            return new PortalLicenceValidationResult
            {
                Success = false,
                HardwareID = hardwareId,
                ErrorMessage = "No local license file was found.",
                State = PortalLicenceState.NoLicense,
                ShouldRegister = true,
                RequiresOnlineRefresh = true
            };
        }

        try
        {
            var fileContent = File.ReadAllBytes(filePath);
            var licenseInformation = LicenseFileParser.Parse(fileContent);
            var portalValidation = BuildPortalValidationResult(licenseInformation, hardwareId);
            // Marks the result as read from disk, as opposed to one built from a server payload.
            portalValidation.IsFromServer = false;
            return portalValidation;
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error loading local license file: {ex.Message}", ex);
            return new PortalLicenceValidationResult
            {
                Success = false,
                HardwareID = hardwareId,
                ErrorMessage = "Local license file cannot be read.",
                State = PortalLicenceState.NoLicense,
                ShouldRegister = true,
                RequiresOnlineRefresh = true
            };
        }
    }

    /// <summary>
    /// Records the attempt time before calling the server and carries the previous LastSuccessUtc
    /// forward. IsDailyRefreshDue counts from the last attempt, so even a failed scheduled refresh
    /// postpones the next scheduled one by the full interval.
    /// </summary>
    private async Task<PortalLicenceValidationResult> TryRefreshFromServerAsync(
        string hardwareId,
        CancellationToken cancellationToken)
    {
        try
        {
            SaveRefreshMetadata(new LicenseRefreshMetadata
            {
                LastAttemptUtc = DateTime.UtcNow,
                LastSuccessUtc = LoadRefreshMetadata().LastSuccessUtc
            });

            var request = new RefreshLicenceRequest
            {
                HardwareId = hardwareId,
                ProductId = string.IsNullOrWhiteSpace(_options.ProductID) ? "TIME" : _options.ProductID,
                FromWeb = true,
                IsLinux = true
            };

            var apiResult = await PostAsync<byte[]>("Refresh", request, cancellationToken);
            // Only a non-empty payload counts. It is saved as the new licence file and then parsed
            // in memory with the same parser as the local file. A payload for another machine is
            // still written, yet yields a NoLicense result.
            if (apiResult.Success && apiResult.Data != null && apiResult.Data.Length > 0)
            {
                SaveLicenseFile(GetLicenseFilePath(), apiResult.Data);

                SaveRefreshMetadata(new LicenseRefreshMetadata
                {
                    LastAttemptUtc = DateTime.UtcNow,
                    LastSuccessUtc = DateTime.UtcNow
                });

                var licenseInformation = LicenseFileParser.Parse(apiResult.Data);
                var portalValidation = BuildPortalValidationResult(licenseInformation, hardwareId);
                portalValidation.IsFromServer = true;
                return portalValidation;
            }

            // Any other outcome, whether an API failure or null or empty Data, is reported as
            // NoLicense with the API message when there is one. ValidatePortalLicenceAsync then
            // treats the server as having given no answer.
            return new PortalLicenceValidationResult
            {
                Success = false,
                HardwareID = hardwareId,
                ErrorMessage = string.IsNullOrWhiteSpace(apiResult.Message)
                    ? "No license data was returned from server."
                    : apiResult.Message,
                State = PortalLicenceState.NoLicense,
                ShouldRegister = true,
                RequiresOnlineRefresh = true,
                IsFromServer = true
            };
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error refreshing license from server: {ex.Message}", ex);
            return new PortalLicenceValidationResult
            {
                Success = false,
                HardwareID = hardwareId,
                ErrorMessage = "Unexpected error while contacting license server.",
                State = PortalLicenceState.NoLicense,
                ShouldRegister = true,
                RequiresOnlineRefresh = true,
                IsFromServer = true
            };
        }
    }

    /// <summary>
    /// Due when no attempt has been recorded, when the interval has passed, or when the check
    /// itself fails. A DailyRefreshIntervalHours of zero or less means 24. Example with the
    /// default: last attempt 20 hours ago gives 20 &gt;= 24, false, so not due; 25 hours ago is
    /// due.
    /// </summary>
    private bool IsDailyRefreshDue()
    {
        try
        {
            var metadata = LoadRefreshMetadata();
            // MinValue comes from a missing or unreadable metadata file, since LoadRefreshMetadata
            // then returns a new object whose DateTime properties hold their default,
            // DateTime.MinValue.
            if (metadata.LastAttemptUtc == DateTime.MinValue)
            {
                return true;
            }

            var refreshInterval = _options.DailyRefreshIntervalHours <= 0
                ? 24
                : _options.DailyRefreshIntervalHours;

            return DateTime.UtcNow.Subtract(metadata.LastAttemptUtc).TotalHours >= refreshInterval;
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error evaluating refresh schedule: {ex.Message}", ex);
            return true;
        }
    }

    /// <summary>
    /// Falls back to a default object on a missing file, unreadable JSON or a null deserialization
    /// result, so callers get MinValue timestamps instead of an error.
    /// </summary>
    private LicenseRefreshMetadata LoadRefreshMetadata()
    {
        var path = GetRefreshMetadataFilePath();
        if (!File.Exists(path))
        {
            return new LicenseRefreshMetadata();
        }

        try
        {
            var json = File.ReadAllText(path);
            return JsonConvert.DeserializeObject<LicenseRefreshMetadata>(json) ?? new LicenseRefreshMetadata();
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error reading refresh metadata: {ex.Message}", ex);
            return new LicenseRefreshMetadata();
        }
    }

    /// <summary>
    /// Writes indented UTF-8 JSON. Failures are only logged, so an unwritable location leaves the
    /// old timestamps in place, and the next call can find the refresh due again.
    /// </summary>
    private void SaveRefreshMetadata(LicenseRefreshMetadata metadata)
    {
        try
        {
            var path = GetRefreshMetadataFilePath();
            var directoryPath = Path.GetDirectoryName(path);
            if (!string.IsNullOrWhiteSpace(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            var json = JsonConvert.SerializeObject(metadata, Formatting.Indented);
            File.WriteAllText(path, json, Encoding.UTF8);
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error($"Error saving refresh metadata: {ex.Message}", ex);
        }
    }

    private static string GetApplicationVersion()
    {
        var entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly != null)
        {
            return entryAssembly.GetName().Version?.ToString() ?? "1.0.0.0";
        }

        return Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "1.0.0.0";
    }

    /// <summary>
    /// Best-effort: a failed API result and any exception are both logged and swallowed, so the
    /// forced validation in RefreshPortalLicenceIfDueAsync proceeds either way.
    /// </summary>
    private async Task TryReportCurrentApplicationVersionAsync(CancellationToken cancellationToken)
    {
        try
        {
            var hardwareId = GetHardwareId();
            var localValidation = LoadLocalValidation(hardwareId);
            var productId = ResolveProductIdForVersionUpdate(localValidation);
            var versionApp = GetApplicationVersion();

            var updateResult = await UpdateCurrentVersionAsync(
                new UpdateCurrentVersionRequest
                {
                    HardwareID = hardwareId,
                    ProductID = productId,
                    VersionApp = versionApp
                },
                cancellationToken);

            if (!updateResult.Success)
            {
                track.infrastructure.logging.AppLog.Log.Error(
                    $"UpdateCurrentVersion failed (best-effort). HardwareID={hardwareId}, ProductID={productId}, VersionApp={versionApp}, Message={updateResult.Message ?? string.Empty}");
            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error(
                $"Unexpected error reporting application version to licence API (best-effort): {ex.Message}",
                ex);
        }
    }

    /// <summary>
    /// Sends the licence version as the product id, e.g. "TIME_DEMO", when the local licence is in
    /// any state but NoLicense and has a non-blank Version. Otherwise it sends the configured
    /// ProductID, or "TIME" when that is blank.
    /// </summary>
    private string ResolveProductIdForVersionUpdate(PortalLicenceValidationResult localValidation)
    {
        if (localValidation != null &&
            localValidation.State != PortalLicenceState.NoLicense &&
            !string.IsNullOrWhiteSpace(localValidation.Version))
        {
            return localValidation.Version;
        }

        return string.IsNullOrWhiteSpace(_options.ProductID) ? "TIME" : _options.ProductID;
    }

    /// <summary>
    /// Serializes the request with Newtonsoft, posts it as application/json and unwraps the
    /// ApiResponse envelope, copying Success, Message and Data straight from the API. A non-success
    /// status, a body that deserializes to null, invalid JSON or any other exception all give
    /// Success false, a descriptive Message and a log entry.
    /// </summary>
    private async Task<LicensingOperationResult<T>> PostAsync<T>(
        string endpoint,
        object request,
        CancellationToken cancellationToken)
    {
        // Starts as a failure, so every early return reports Success false and leaves Data at its
        // default.
        var result = new LicensingOperationResult<T> { Success = false };

        try
        {
            var requestJson = JsonConvert.SerializeObject(request);
            using var content = new StringContent(requestJson, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(GetEndpointUrl(endpoint), content, cancellationToken);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                result.Message = $"HTTP {(int)response.StatusCode} calling endpoint {endpoint}.";
                track.infrastructure.logging.AppLog.Log.Error($"Licensing endpoint error: {result.Message} Response: {responseContent}");
                return result;
            }

            var apiResponse = JsonConvert.DeserializeObject<ApiResponse<T>>(responseContent);
            if (apiResponse == null)
            {
                result.Message = $"Empty API response while calling endpoint {endpoint}.";
                track.infrastructure.logging.AppLog.Log.Error(result.Message);
                return result;
            }

            result.Success = apiResponse.Success;
            result.Message = apiResponse.Message;
            result.Data = apiResponse.Data;
            return result;
        }
        catch (TaskCanceledException ex)
        {
            result.Message = $"Timeout calling endpoint {endpoint}.";
            track.infrastructure.logging.AppLog.Log.Error($"{result.Message} {ex.Message}", ex);
            return result;
        }
        catch (Exception ex)
        {
            result.Message = $"Unexpected error calling endpoint {endpoint}.";
            track.infrastructure.logging.AppLog.Log.Error($"{result.Message} {ex.Message}", ex);
            return result;
        }
    }

    /// <summary>
    /// LicenceApiUrlHelper combines the endpoint name with ApiBaseUrl, for both the GET country
    /// call and every POST.
    /// </summary>
    private string GetEndpointUrl(string endpoint)
    {
        return LicenceApiUrlHelper.BuildActivationEndpointUrl(_options.ApiBaseUrl, endpoint);
    }

    /// <summary>
    /// Stored as the .sync.json file. LastAttemptUtc drives the refresh schedule, while
    /// LastSuccessUtc is carried forward unchanged across failed attempts.
    /// </summary>
    private sealed class LicenseRefreshMetadata
    {
        public DateTime LastAttemptUtc { get; set; }
        public DateTime LastSuccessUtc { get; set; }
    }
}
