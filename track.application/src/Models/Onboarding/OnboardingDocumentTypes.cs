/*
 * Lists the eight lowercase strings allowed as an onboarding document type, each as a constant,
 * and gathers them in ApiValues so callers can check or enumerate them.
 */
using System.Collections.Generic;

namespace track.application.Models.Onboarding;

/// <summary>Allowed values for the onboarding document type.</summary>
public static class OnboardingDocumentTypes
{
    public const string Cv = "cv";
    public const string IdentityDocument = "identity_document";
    public const string Passport = "passport";
    public const string Contract = "contract";
    public const string ProofOfAddress = "proof_of_address";
    public const string IbanProof = "iban_proof";
    public const string Other = "other";
    public const string Auto = "auto";

    /// <summary>
    /// This is a separate fixed array, so a new constant has to be added here too.
    /// </summary>
    public static readonly IReadOnlyList<string> ApiValues = new[]
    {
        Cv,
        IdentityDocument,
        Passport,
        Contract,
        ProofOfAddress,
        IbanProof,
        Other,
        Auto,
    };
}
