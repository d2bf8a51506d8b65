/*
 * Copies identity and contact values extracted from onboarding documents onto an EmployeeDto. Each
 * document's non-blank ExtractedFieldsJson is passed in order to ApplyExtractedFieldsJson. That
 * method deserializes a list of name/value fields and uses GetFieldValue to look values up by one
 * or more field names. The full name overwrites employee.Name whenever present, so the last
 * document with one wins. Email, phone, fiscal and identity numbers only fill blank properties, so
 * the first document that supplies each one wins.
 */
using track.domain.Entities;

namespace track.application.Logic;

/// <summary>Applies extracted document fields to employee records.</summary>
public static class OnboardingExtractedFieldsHelper
{
    private sealed class OnboardingExtractedFieldDto
    {
        public string Name { get; set; } = string.Empty;
        public string? RawValue { get; set; }
        public string? NormalizedValue { get; set; }
    }

    /// <summary>Fills empty employee fields from extracted document fields.</summary>
    public static void ApplyExtractedFieldsToEmployee(
        EmployeeDto employee,
        IEnumerable<OnboardingCaseDocumentDto> documents)
    {
        if (employee is null)
        {
            return;
        }

        // A null documents sequence is treated as empty.
        foreach (var document in documents ?? Enumerable.Empty<OnboardingCaseDocumentDto>())
        {
            if (string.IsNullOrWhiteSpace(document.ExtractedFieldsJson))
            {
                continue;
            }

            ApplyExtractedFieldsJson(employee, document.ExtractedFieldsJson);
        }
    }

    /// <summary>Fills empty employee fields from extracted fields JSON.</summary>
    public static void ApplyExtractedFieldsJson(EmployeeDto employee, string extractedFieldsJson)
    {
        List<OnboardingExtractedFieldDto> fields;

        try
        {
            // The JSON text "null" becomes an empty list. Malformed JSON is caught below, and that
            // document leaves the employee unchanged.
            fields = Newtonsoft.Json.JsonConvert.DeserializeObject<List<OnboardingExtractedFieldDto>>(extractedFieldsJson)
                ?? [];
        }
        catch (Newtonsoft.Json.JsonException)
        {
            return;
        }

        if (fields.Count == 0)
        {
            return;
        }

        var fullName = GetFieldValue(fields, "full_name");
        if (!string.IsNullOrWhiteSpace(fullName))
        {
            employee.Name = fullName;
        }

        var email = GetFieldValue(fields, "email");
        if (!string.IsNullOrWhiteSpace(email) && string.IsNullOrWhiteSpace(employee.PersonalEmailDecrypt))
        {
            employee.PersonalEmailDecrypt = email;
        }

        // ?? tries the next name only when GetFieldValue returns null. A present field with a
        // whitespace-only raw value and no normalized value yields "", which ends the chain.
        var phone = GetFieldValue(fields, "phone") ?? GetFieldValue(fields, "phone_number");
        if (!string.IsNullOrWhiteSpace(phone) && string.IsNullOrWhiteSpace(employee.PersonalMobilePhoneDecrypt))
        {
            employee.PersonalMobilePhoneDecrypt = phone;
        }

        var fiscalNumber = GetFieldValue(fields, "fiscal_number")
            ?? GetFieldValue(fields, "nif")
            ?? GetFieldValue(fields, "tax_id");

        if (!string.IsNullOrWhiteSpace(fiscalNumber)
            && string.IsNullOrWhiteSpace(employee.FiscalNumberDecrypt))
        {
            employee.FiscalNumberDecrypt = fiscalNumber;
        }

        var identityNumber = GetFieldValue(fields, "identity_card")
            ?? GetFieldValue(fields, "id_number")
            ?? GetFieldValue(fields, "citizen_card");

        if (!string.IsNullOrWhiteSpace(identityNumber)
            && string.IsNullOrWhiteSpace(employee.IdentityTicketDecrypt))
        {
            employee.IdentityTicketDecrypt = identityNumber;
        }
    }

    private static string? GetFieldValue(IEnumerable<OnboardingExtractedFieldDto> fields, string fieldName)
    {
        // Names match case-insensitively, and only the first field with a given name is used.
        // NormalizedValue is preferred when it is non-blank, and either value is trimmed.
        var field = fields.FirstOrDefault(item =>
            string.Equals(item.Name, fieldName, StringComparison.OrdinalIgnoreCase));

        if (field is null)
        {
            return null;
        }

        if (!string.IsNullOrWhiteSpace(field.NormalizedValue))
        {
            return field.NormalizedValue.Trim();
        }

        return field.RawValue?.Trim();
    }
}
