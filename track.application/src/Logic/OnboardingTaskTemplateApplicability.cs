namespace track.application.Logic;

/// <summary>Determines whether an onboarding task template applies to a case by function.</summary>
public static class OnboardingTaskTemplateApplicability
{
    /// <summary>Template with no function restrictions applies to every case.</summary>
    public static bool AppliesToCase(
        IEnumerable<Guid> templateCareerFunctionIds,
        Guid? caseCareerFunctionId)
    {
        // Empty GUIDs and duplicates are dropped, so a list holding only Guid.Empty counts as
        // unrestricted.
        var templateIds = (templateCareerFunctionIds ?? Enumerable.Empty<Guid>())
            .Where(id => id != Guid.Empty)
            .Distinct()
            .ToList();

        if (templateIds.Count == 0)
        {
            return true;
        }

        // A restricted template never applies to a case without a function.
        if (!caseCareerFunctionId.HasValue || caseCareerFunctionId.Value == Guid.Empty)
        {
            return false;
        }

        return templateIds.Contains(caseCareerFunctionId.Value);
    }
}
