/*
 * Declares the licensing operations the program calls, the options that locate the licence API and
 * licence file, and the result wrapper most operations return. Operations that talk to the licence
 * API answer with a LicensingOperationResult carrying Success, Message and the typed Data. The
 * three portal-licence calls answer with a PortalLicenceValidationResult instead, and the country
 * list comes back as a plain read-only list.
 */
using track.infrastructure.licensing.Models;

namespace track.infrastructure.licensing.Abstractions;

public interface ILicensingService
{
    /// <summary>
    /// The two activation calls and GetCurrentLicenceVersionAsync hand back raw bytes in Data, not
    /// parsed fields.
    /// </summary>
    Task<LicensingOperationResult<byte[]>> ActivateTimeTrackAsync(ActivateTimeTrackRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<byte[]>> ActivateTimeTrackWithSoftwareKeyAsync(ActivateTimeTrackWithSoftwareKeyRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<byte[]>> GetCurrentLicenceVersionAsync(GetCurrentLicenceVersionRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<int>> UpdateCurrentVersionAsync(UpdateCurrentVersionRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<bool>> VerifyUpdatesAvailabilityAsync(VerifyUpdatesAvailabilityRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<int>> AddMessageAsync(AddMessageRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<string>> TryClaimCloudReportAsync(TryClaimCloudReportRequest request, CancellationToken cancellationToken = default);
    Task<LicensingOperationResult<int>> InsertCloudReportAsync(InsertCloudReportRequest request, CancellationToken cancellationToken = default);
    Task<IReadOnlyList<PortalLicenceCountryOption>> GetAllCountriesAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// The only synchronous member; it returns the identifier directly, with no result wrapper.
    /// </summary>
    string GetHardwareId();
    /// <summary>
    /// forceServerCheck defaults to false, so a plain call passes false.
    /// </summary>
    Task<PortalLicenceValidationResult> ValidatePortalLicenceAsync(bool forceServerCheck = false, CancellationToken cancellationToken = default);
    Task<PortalLicenceValidationResult> RefreshPortalLicenceIfDueAsync(CancellationToken cancellationToken = default);
    Task<PortalLicenceValidationResult> RegisterPortalLicenceAsync(PortalLicenceRegisterRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// Where the licence API is and where the licence file is kept. ApiBaseUrl comes from the
/// program's settings; there is no built-in address.
/// </summary>
public sealed class LicensingOptions
{
    /// <summary>
    /// Empty by default, so it has to be set before any call needs the API.
    /// </summary>
    public string ApiBaseUrl { get; set; } = string.Empty;
    public int HttpTimeoutSeconds { get; set; } = 30;
    public string AppNameForHardwareId { get; set; } = "Time";
    public string LicenseBasePath { get; set; } = string.Empty;
    public string LicenseFilename { get; set; } = "timetrack.license";
    public string ProductID { get; set; } = "TIME";
    /// <summary>
    /// The refresh interval is in hours; the default of 24 gives one day.
    /// </summary>
    public int DailyRefreshIntervalHours { get; set; } = 24;
}

/// <summary>
/// Has the same Success, Message and Data shape as ApiResponse&lt;T&gt;. Message and Data start
/// null, or the default value for a value type T.
/// </summary>
public sealed class LicensingOperationResult<T>
{
    public bool Success { get; set; }
    public string Message { get; set; }
    public T Data { get; set; }
}
