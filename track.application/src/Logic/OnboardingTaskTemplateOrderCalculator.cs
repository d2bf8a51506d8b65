/*
 * Computes 1-based SortOrder positions for checklist task templates and the renumbering that keeps
 * orders contiguous after an insert, move or delete. The Resolve methods clamp a requested
 * position into range. The GetShiftUpdates methods return (id, new order) pairs for the other
 * templates only, and the caller sets the inserted or moved template's own order. These sequences
 * are lazy and read SortOrder as they run, so they must be materialized before the caller changes
 * those same objects.
 */
using track.domain.Entities;

namespace track.application.Logic;

/// <summary>Calculates checklist task template <c>SortOrder</c> when creating or editing rules.</summary>
public static class OnboardingTaskTemplateOrderCalculator
{
    public const int MinimumSortOrder = 1;

    public static int ClampSortOrder(int sortOrder, int minimum, int maximum)
    {
        // An inverted range collapses to minimum, so ClampSortOrder(5, 1, 0) returns 1.
        if (maximum < minimum)
        {
            maximum = minimum;
        }

        var clamped = sortOrder < minimum ? minimum : sortOrder;
        return clamped > maximum ? maximum : clamped;
    }

    /// <summary>Order when inserting a new rule between existing ones (same case phase).</summary>
    public static int ResolveInsertOrder(int requestedOrder, int existingCount)
    {
        // Allowing existingCount + 1 lets a new rule be appended. With 3 rules, a request of 10
        // gives 4 and a request of 0 gives 1.
        var maximum = Math.Max(MinimumSortOrder, existingCount + 1);
        return ClampSortOrder(requestedOrder, MinimumSortOrder, maximum);
    }

    public static int ResolveMoveOrder(int requestedOrder, int existingCount)
    {
        // The moved rule is already counted, so the top position is existingCount. With 3 rules, a
        // request of 5 gives 3.
        var maximum = Math.Max(MinimumSortOrder, existingCount);
        return ClampSortOrder(requestedOrder, MinimumSortOrder, maximum);
    }

    public static int ResolveDefaultOrderForNew(int existingCount) =>
        Math.Max(MinimumSortOrder, existingCount + 1);

    /// <summary>Rules to renumber when inserting at <paramref name="insertOrder"/>.</summary>
    public static IEnumerable<(Guid TemplateId, int NewOrder)> GetShiftUpdatesForInsert(
        IReadOnlyList<OnboardingTaskTemplateDto> templates,
        int insertOrder)
    {
        // The new template must not be in templates yet. Inserting at 2 into orders 1, 2, 3 yields
        // 2→3 and 3→4.
        foreach (var row in templates.Where(row => row.SortOrder >= insertOrder))
        {
            yield return (row.IdOnboardingTaskTemplate, row.SortOrder + 1);
        }
    }

    /// <summary>Rules to renumber when moving a rule from <paramref name="oldOrder"/> to <paramref name="newOrder"/>.</summary>
    public static IEnumerable<(Guid TemplateId, int NewOrder)> GetShiftUpdatesForMove(
        IReadOnlyList<OnboardingTaskTemplateDto> templates,
        Guid movedTemplateId,
        int oldOrder,
        int newOrder)
    {
        if (oldOrder == newOrder)
        {
            yield break;
        }

        if (newOrder < oldOrder)
        {
            // Moving a rule up from 4 to 2 pushes rows 2 and 3 down to 3 and 4. Moving one down
            // from 2 to 4, below, pulls rows 3 and 4 up to 2 and 3.
            foreach (var row in templates.Where(row =>
                         row.IdOnboardingTaskTemplate != movedTemplateId
                         && row.SortOrder >= newOrder
                         && row.SortOrder < oldOrder))
            {
                yield return (row.IdOnboardingTaskTemplate, row.SortOrder + 1);
            }

            yield break;
        }

        foreach (var row in templates.Where(row =>
                     row.IdOnboardingTaskTemplate != movedTemplateId
                     && row.SortOrder > oldOrder
                     && row.SortOrder <= newOrder))
        {
            yield return (row.IdOnboardingTaskTemplate, row.SortOrder - 1);
        }
    }

    /// <summary>Renumber rules after a delete.</summary>
    public static IEnumerable<(Guid TemplateId, int NewOrder)> GetShiftUpdatesForDelete(
        IReadOnlyList<OnboardingTaskTemplateDto> templates,
        int deletedOrder)
    {
        // The strict > excludes the deleted row even if it is still listed, so deleting 2 from 1,
        // 2, 3 yields only 3→2.
        foreach (var row in templates.Where(row => row.SortOrder > deletedOrder))
        {
            yield return (row.IdOnboardingTaskTemplate, row.SortOrder - 1);
        }
    }
}
