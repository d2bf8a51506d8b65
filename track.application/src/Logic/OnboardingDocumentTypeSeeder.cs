/*
 * Makes sure each default IA document type has an active row, judging existing rows by the code
 * their name maps to rather than by exact name. EnsureIaDocumentTypes drops soft-deleted types and
 * walks the seeds in order. Each missing seed is handed to the caller's addDocumentType callback,
 * which does the persisting and reports success.
 */
using track.domain.Entities;

namespace track.application.Logic;

/// <summary>Result of seeding default onboarding document types.</summary>
public sealed class OnboardingDocumentTypeSeedResult
{
    public int CreatedCount { get; init; }
    public bool HasFailures { get; init; }
}

/// <summary>Ensures IA-mapped default document types exist in <c>tbl_document_types</c>.</summary>
public static class OnboardingDocumentTypeSeeder
{
    private static readonly IReadOnlyList<(string Name, string ApiType)> IaDocumentTypeSeeds =
    [
        ("CV", "cv"),
        ("Documento de identificação", "identity_document"),
        ("Passaporte", "passport"),
        ("Contrato", "contract"),
        ("Comprovativo de morada", "proof_of_address"),
        ("Comprovativo IBAN", "iban_proof"),
        ("Outro", "other")
    ];

    /// <summary>Adds missing IA document types so the gateway can resolve <c>document_type_id</c> codes.</summary>
    public static OnboardingDocumentTypeSeedResult EnsureIaDocumentTypes(
        IEnumerable<DocumentTypeDto> existingDocumentTypes,
        Func<DocumentTypeDto, bool> addDocumentType)
    {
        // A null collection or callback returns 0 created with no failures, the same result as a
        // run with nothing to add.
        if (existingDocumentTypes is null)
        {
            return new OnboardingDocumentTypeSeedResult();
        }

        if (addDocumentType is null)
        {
            return new OnboardingDocumentTypeSeedResult();
        }

        // Soft-deleted rows are ignored, so a deleted type is seeded again as a new row with a
        // fresh Id.
        var activeDocumentTypes = existingDocumentTypes.Where(documentType => !documentType.DeletedAt.HasValue).ToList();

        var createdCount = 0;
        var hasFailures = false;

        foreach (var (name, apiType) in IaDocumentTypeSeeds)
        {
            // The match is by mapped code, so an existing "Curriculum Vitae" row counts as cv and
            // blocks the "CV" seed.
            if (AlreadyHasApiType(activeDocumentTypes, apiType))
            {
                continue;
            }

            var documentType = new DocumentTypeDto
            {
                Id = Guid.NewGuid(),
                Name = name,
                CreatedAt = DateTime.Now
            };

            // A false return flags the run but does not stop the remaining seeds. The failed DTO
            // is not added to the list.
            if (!addDocumentType(documentType))
            {
                hasFailures = true;
                continue;
            }

            // This keeps later AlreadyHasApiType checks aware of rows created during this run.
            activeDocumentTypes.Add(documentType);
            createdCount++;
        }

        return new OnboardingDocumentTypeSeedResult
        {
            CreatedCount = createdCount,
            HasFailures = hasFailures
        };
    }

    private static bool AlreadyHasApiType(IEnumerable<DocumentTypeDto> activeDocumentTypes, string targetApiType)
    {
        foreach (var documentType in activeDocumentTypes)
        {
            if (string.Equals(
                    OnboardingDocumentTypeMapper.MapToApiDocumentType(documentType.Name),
                    targetApiType,
                    StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }
}
