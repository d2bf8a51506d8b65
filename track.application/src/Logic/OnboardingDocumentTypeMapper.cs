/*
 * Turns a free-text document type name into an onboarding API document_type code. Normalize trims
 * the name, strips diacritics and lowercases it, so "Identificação " becomes "identificacao".
 * MapToApiDocumentType first looks for an exact normalized match in
 * OnboardingDocumentTypes.ApiValues and returns that candidate as stored. Otherwise it runs
 * keyword checks in a fixed order, where the first hit wins, and falls back to "auto".
 */
namespace track.application.Logic;

/// <summary>Maps Track document type names to onboarding API <c>document_type</c> codes.</summary>
public static class OnboardingDocumentTypeMapper
{
    /// <summary>Maps a local document type name to an onboarding API value.</summary>
    public static string MapToApiDocumentType(string documentTypeName)
    {
        // Null, empty and whitespace-only names return "auto" before Normalize, whose Trim call
        // would throw on null.
        if (string.IsNullOrWhiteSpace(documentTypeName))
        {
            return "auto";
        }

        var normalized = Normalize(documentTypeName);

        if (TryResolveApiValue(normalized, out var apiValue))
        {
            return apiValue;
        }

        // The checks below depend on their order. A name containing both "contrato" and "morada"
        // maps to contract because MatchesContract runs before MatchesAddressProof.
        if (MatchesCv(normalized))
        {
            return "cv";
        }

        if (MatchesIdentityDocument(normalized))
        {
            return "identity_document";
        }

        if (MatchesPassport(normalized))
        {
            return "passport";
        }

        if (MatchesContract(normalized))
        {
            return "contract";
        }

        if (MatchesAddressProof(normalized))
        {
            return "proof_of_address";
        }

        if (MatchesIbanProof(normalized))
        {
            return "iban_proof";
        }

        if (MatchesOther(normalized))
        {
            return "other";
        }

        return "auto";
    }

    /// <summary>
    /// Both sides go through Normalize, so a candidate with capitals or accents still matches. The
    /// returned value keeps the candidate's stored spelling.
    /// </summary>
    private static bool TryResolveApiValue(string normalized, out string apiValue)
    {
        foreach (var candidate in track.application.Models.Onboarding.OnboardingDocumentTypes.ApiValues)
        {
            if (string.Equals(normalized, Normalize(candidate), StringComparison.Ordinal))
            {
                apiValue = candidate;
                return true;
            }
        }

        apiValue = string.Empty;
        return false;
    }

    private static bool MatchesCv(string normalized) =>
        normalized == "cv" || normalized.Contains("curricul") || normalized.Contains("resume");

    private static bool MatchesIdentityDocument(string normalized) =>
        normalized.Contains("identity_document") ||
        normalized.Contains("identific") ||
        normalized.Contains("cartao de cidadao") ||
        normalized.Contains("citizen card") ||
        normalized.Contains("id card") ||
        normalized == "cc" ||
        normalized == "bi" ||
        normalized.Contains("bilhete de identidade") ||
        normalized.Contains("bilhete identidade");

    private static bool MatchesPassport(string normalized) =>
        normalized.Contains("passaport") || normalized.Contains("passport");

    private static bool MatchesContract(string normalized) =>
        normalized.Contains("contrat") || normalized.Contains("contract");

    private static bool MatchesAddressProof(string normalized) =>
        normalized.Contains("proof_of_address") ||
        normalized.Contains("comprovativo de morada") ||
        normalized.Contains("comprovativo morada") ||
        normalized.Contains("proof of address") ||
        normalized.Contains("address proof") ||
        normalized.Contains("morada") && !normalized.Contains("iban");

    private static bool MatchesIbanProof(string normalized) =>
        normalized.Contains("iban_proof") || normalized.Contains("iban");

    private static bool MatchesOther(string normalized) =>
        normalized == "outro" || normalized == "other" || normalized == "outros" || normalized == "others";

    private static string Normalize(string value)
    {
        // Only leading and trailing whitespace is removed. Inner spacing is kept, so a phrase
        // check such as "proof of address" needs single spaces.
        var trimmed = value.Trim();
        // FormD splits an accented letter into a base letter plus combining marks, and the loop
        // drops the marks. FormC then recomposes whatever is left before the invariant lowercase.
        var decomposed = trimmed.Normalize(System.Text.NormalizationForm.FormD);
        var builder = new System.Text.StringBuilder(decomposed.Length);

        foreach (var c in decomposed)
        {
            var category = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c);
            if (category != System.Globalization.UnicodeCategory.NonSpacingMark)
            {
                builder.Append(c);
            }
        }

        return builder.ToString()
            .Normalize(System.Text.NormalizationForm.FormC)
            .ToLowerInvariant();
    }
}
