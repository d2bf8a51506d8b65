/*
 * Maps the ten standard report parameter names to Portuguese labels using case-sensitive lookups;
 * the names and labels match the block that AdvancedReportLayoutParameterXml inserts.
 */
using System;
using System.Collections.Generic;

namespace track.infrastructure.reporting.PortalXtraReports;

/// <summary>
/// Portuguese display names for advanced report parameters.
/// </summary>
public static class AdvancedReportParameterDisplayNames
{
    private static readonly Dictionary<string, string> DisplayNamesByParameterName = new(StringComparer.Ordinal)
    {
        ["Username"] = "Utilizador",
        ["StartDate"] = "Data início",
        ["EndDate"] = "Data fim",
        ["CompanyName"] = "Nome da empresa",
        ["CompanyAddress"] = "Morada",
        ["CompanyZipCode"] = "Código postal",
        ["CompanyCity"] = "Localidade",
        ["CompanyCountry"] = "País",
        ["CompanyPhone"] = "Telefone",
        ["CompanyEmail"] = "E-mail"
    };

    public static bool TryGetDisplayName(string? parameterName, out string displayName)
    {
        // A null name is looked up as the empty string, which has no entry, so the result is
        // false.
        return DisplayNamesByParameterName.TryGetValue(parameterName ?? string.Empty, out displayName!);
    }

    public static string GetDisplayNameOrDefault(string? parameterName)
    {
        // Unknown names, including null, are returned unchanged.
        return TryGetDisplayName(parameterName, out string displayName) ? displayName : parameterName!;
    }

    /// <summary>
    /// Returns the backing dictionary itself through a read-only interface, not a copy.
    /// </summary>
    public static IReadOnlyDictionary<string, string> GetAllDisplayNames() => DisplayNamesByParameterName;
}
