/*
 * Carries the outcome of completing an onboarding case: success with an optional employee id, or
 * failure with an error message that stays empty on success.
 */
using System;

namespace track.application.Models.Onboarding;

public sealed class OnboardingCaseCompletionResult
{
    public bool Success { get; init; }

    public Guid? IdEmployee { get; init; }

    public string ErrorMessage { get; init; } = string.Empty;

    public static OnboardingCaseCompletionResult Succeeded(Guid? idEmployee = null) =>
        new() { Success = true, IdEmployee = idEmployee };

    public static OnboardingCaseCompletionResult Failed(string message) =>
        new() { Success = false, ErrorMessage = message };
}
