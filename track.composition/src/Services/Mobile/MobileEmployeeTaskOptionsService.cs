/*
 * Builds the list of task options sent to the mobile app for one employee. When the employee's
 * AllowAllTasks flag is 0, only tasks linked through non-deleted EmployeeTaskManagement rows are
 * offered; any other value offers every non-deleted task. Both paths sort by task name and map
 * each task through MapTaskOption, which normalises the code and the parent id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application;
using track.domain.Entities;

namespace track.composition.Services.Mobile;

/// <summary>
/// Monta as opções de tarefa retornadas pelo mobile, respeitando a política AllowAllTasks do colaborador.
/// </summary>
public sealed class MobileEmployeeTaskOptionsService
{
    public IReadOnlyList<MobileMovementTaskOption> BuildTaskOptions(Logic logic, EmployeeDto employee)
    {
        // Missing inputs yield an empty list rather than null, so callers can enumerate the result
        // directly.
        if (logic == null || employee == null)
            return Array.Empty<MobileMovementTaskOption>();

        if (employee.AllowAllTasks == 0)
        {
            var assignments = logic.CrudService
                .GetByColumn<EmployeeTaskManagementDto>(employee.IdEmployees, "IdEmployees")
                .Where(assignment => !assignment.DeletedAt.HasValue)
                .ToList();

            // An employee who is limited to assigned tasks but has no live assignments gets no
            // options at all, not the full list.
            if (assignments.Count == 0)
                return Array.Empty<MobileMovementTaskOption>();

            // Duplicate assignments of the same task collapse in the set, so each task appears at
            // most once.
            var allowedTaskIds = new HashSet<Guid>(assignments.Select(assignment => assignment.IdTaskManagement));
            return logic.CrudService
                .GetAll<TaskManagementDto>()
                .Where(task => !task.DeletedAt.HasValue)
                .Where(task => allowedTaskIds.Contains(task.IdTaskManagement))
                .OrderBy(task => task.Name)
                .Select(MapTaskOption)
                .ToList();
        }

        return logic.CrudService
            .GetAll<TaskManagementDto>()
            .Where(task => !task.DeletedAt.HasValue)
            .OrderBy(task => task.Name)
            .Select(MapTaskOption)
            .ToList();
    }

    private static MobileMovementTaskOption MapTaskOption(TaskManagementDto task)
    {
        // Blank or whitespace codes become "0" and other codes are trimmed, so "  A1 " becomes
        // "A1".
        var code = string.IsNullOrWhiteSpace(task.Code) ? "0" : task.Code.Trim();
        var name = task.Name ?? string.Empty;

        return new MobileMovementTaskOption
        {
            Code = code,
            CodeName = name,
            IdTaskManagement = task.IdTaskManagement,
            IdParent = IsRootParent(task.IdParent) ? null : task.IdParent,
        };
    }

    /// <summary>
    /// Treats both a missing parent and Guid.Empty as a root, so the app only ever sees null for
    /// top-level tasks.
    /// </summary>
    private static bool IsRootParent(Guid? idParent)
    {
        return !idParent.HasValue || idParent.Value == Guid.Empty;
    }
}

/// <summary>
/// Opção de tarefa exposta ao app mobile.
/// </summary>
public sealed class MobileMovementTaskOption
{
    public Guid IdTaskManagement { get; set; }
    public Guid? IdParent { get; set; }
    public string Code { get; set; } = string.Empty;
    public string CodeName { get; set; } = string.Empty;
}
