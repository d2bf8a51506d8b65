/*
 * Request bodies that LicensingService serializes to JSON with Newtonsoft and posts to the
 * licensing API endpoints. No serialization attributes are used, so each property name is sent as
 * the JSON field name. Every string starts as an empty string rather than null.
 */
namespace track.infrastructure.licensing.Models;

public class ActivateTimeTrackRequest
{
    public string Name { get; set; } = string.Empty;
    public string Company { get; set; } = string.Empty;
    public string Adress { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Telefone { get; set; } = string.Empty;
    public string HardwareID { get; set; } = string.Empty;
    public string VersionNumber { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to 168. LicensingService uses the same id for the Portugal entry of its fallback
    /// country list, and as the replacement for a non-positive CountryId at registration.
    /// </summary>
    public int IdCountry { get; set; } = 168;
}

public sealed class ActivateTimeTrackWithSoftwareKeyRequest : ActivateTimeTrackRequest
{
    public string SoftwareKey { get; set; } = string.Empty;
}

public sealed class GetCurrentLicenceVersionRequest
{
    public string HardwareID { get; set; } = string.Empty;
    public string ProductID { get; set; } = string.Empty;
    public bool FromWeb { get; set; }
    public bool IsLinux { get; set; }
}

public sealed class RegisterLicenceRequest
{
    /// <summary>
    /// "Time" is the default family; RegisterPortalLicenceAsync also sets it explicitly.
    /// </summary>
    public string Family { get; set; } = "Time";
    public string SoftwareKey { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Company { get; set; } = string.Empty;
    public string Nif { get; set; } = string.Empty;
    public string Address { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string HardwareId { get; set; } = string.Empty;
    public string VersionNumber { get; set; } = string.Empty;
    public int IdCountry { get; set; } = 168;
    public bool IsLinux { get; set; }
}
