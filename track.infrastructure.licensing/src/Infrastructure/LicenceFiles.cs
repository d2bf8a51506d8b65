namespace track.infrastructure.licensing.Infrastructure;

public static class LicenceApiUrlHelper
{
    /// <summary>
    /// The endpoint's address under the configured base address, e.g. "http://host/api/" and
    /// "Refresh" give "http://host/api/Refresh".
    /// </summary>
    public static string BuildActivationEndpointUrl(string apiBaseUrl, string endpoint)
    {
        return (apiBaseUrl ?? string.Empty).TrimEnd('/') + "/" + endpoint;
    }
}

/// <summary>
/// Reads the key/value pairs of a licence file. Licence files are issued by the licence server in
/// its own signed format, and this build holds no key to verify one, so no file yields any entry:
/// every file reads as empty and the licence stays unvalidated.
/// </summary>
public static class LicenseFileParser
{
    public static Dictionary<string, string> Parse(byte[] content)
    {
        return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
