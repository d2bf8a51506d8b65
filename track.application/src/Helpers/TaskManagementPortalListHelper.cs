using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;

namespace track.application.Helpers;

/// <summary>
/// Helpers para a tela de Tarefas (Task Management) — filtros e ordenação da lista.
/// </summary>
public static class TaskManagementPortalListHelper
{
    /// <summary>
    /// Determines whether a task row should be listed: the task is not deleted, does not belong
    /// to a machine (<c>IdMachine == Guid.Empty</c>) and its <c>IdTaskManagementProfile</c> and
    /// <c>IdCostCenter</c> references are in the given sets of valid ids.
    /// </summary>
    public static bool IsLegacyPortalTaskRow(
        TaskManagementDto task,
        HashSet<Guid> validProfileIds,
        HashSet<Guid> validCostCenterIds)
    {
        // A task must pass every check to be listed: not deleted, no machine, and profile and cost
        // center both in the valid sets.
        if (task.DeletedAt.HasValue) return false;
        if (task.IdMachine.GetValueOrDefault() != Guid.Empty) return false;
        if (!validProfileIds.Contains(task.IdTaskManagementProfile)) return false;
        if (!validCostCenterIds.Contains(task.IdCostCenter)) return false;
        return true;
    }
    
    public static HashSet<Guid> BuildNonAdminAllowedCostCenterIds(IEnumerable<CostCenterDto>? userCostCenters)
    {
        // The default cost center AppIdentifiers.idCostCenter is always allowed, even when the
        // user has no cost centers or the list is null.
        var allowed = new HashSet<Guid> { AppIdentifiers.idCostCenter };
        if (userCostCenters == null) return allowed;

        foreach (var cc in userCostCenters)
            allowed.Add(cc.IdCostCenter);

        return allowed;
    }

    /// <summary>
    /// Filters the task list by valid profiles and cost centers, by the user's cost centers
    /// for non-admin users and by the active flag, then orders it by code.
    /// </summary>
    public static List<TaskManagementDto> FilterPortalTaskList(
        IEnumerable<TaskManagementDto> tasks,
        IEnumerable<TaskManagementProfileDto>? profiles,
        IEnumerable<CostCenterDto>? costCenters,
        bool isAdmin,
        IEnumerable<CostCenterDto>? userCostCenters,
        bool showDisabled)
    {
        // Deleted profiles and cost centers are left out of the valid sets, which hides tasks that
        // still point to them.
        var validProfileIds = new HashSet<Guid>(
            (profiles ?? Enumerable.Empty<TaskManagementProfileDto>())
                .Where(p => !p.DeletedAt.HasValue)
                .Select(p => p.IdTaskManagementProfile)
        );
        var validCostCenterIds = new HashSet<Guid>(
            (costCenters ?? Enumerable.Empty<CostCenterDto>())
                .Where(c => !c.DeletedAt.HasValue)
                .Select(c => c.IdCostCenter)
        );

        HashSet<Guid>? allowedCostCentersForUser = null;
        if (!isAdmin)
        {
            // Non-admin users only see tasks whose cost center is one of theirs
            // (plus the default cost center).
            allowedCostCentersForUser = BuildNonAdminAllowedCostCenterIds(userCostCenters);
        }

        var filtered = (tasks ?? Enumerable.Empty<TaskManagementDto>())
            .Where(t => IsLegacyPortalTaskRow(t, validProfileIds, validCostCenterIds));

        // This step runs only for non-admin users. Admins pass with any valid cost center.
        if (allowedCostCentersForUser != null)
            filtered = filtered.Where(t => allowedCostCentersForUser.Contains(t.IdCostCenter));

        // Unless showDisabled is set, only tasks whose Active value is exactly 1 are kept.
        if (!showDisabled)
            filtered = filtered.Where(t => t.Active == 1);

        // The sort by code ignores case and uses ordinal order, so it does not depend on culture.
        return filtered.OrderBy(t => t.Code, StringComparer.OrdinalIgnoreCase).ToList();
    }
}
