/*
 * Keeps one authorization function record for each configurable report, named with a fixed prefix
 * plus the report's display name, and keeps that function's role links in step with a wanted set.
 * EnsureFunction renames or creates the function and returns the id the caller has to keep.
 * SyncRoles adds and deletes the link rows. After each add or rename, the in-memory list in
 * logic.AuxiliarTables.Functions is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.domain.Entities;
using track.application.Models;

namespace track.application.Reporting.Advanced
{
    /// <summary>
    /// Gere a função de autorização (TbFunctions) que cada relatório configurável expõe.
    /// A função segue a convenção "Portal - Relatórios Avançados - {nome do relatório}" para ser facilmente
    /// identificada e para os roles poderem ser geridos de forma uniforme.
    /// </summary>
    public static class AdvancedReportFunctionManager
    {
        private const string NamePrefix = "Portal - Relatórios Avançados - ";

        public static string BuildFunctionName(string reportDisplayName) => NamePrefix + reportDisplayName;

        public static Guid EnsureFunction(ILogicContext logic, Guid? existingFunctionId, string reportDisplayName)
        {
            var desired = BuildFunctionName(reportDisplayName);

            // A null or empty id, or an id whose record no longer exists, falls through to
            // creating a new function with a fresh Guid, so the returned id can differ from the
            // one passed in.
            if (existingFunctionId.HasValue && existingFunctionId.Value != Guid.Empty)
            {
                var f = logic.CrudService.Get<FunctionDto>(existingFunctionId.Value);
                if (f != null)
                {
                    // The comparison is ordinal, so a change in case or accents alone triggers a
                    // rename. When the name already matches, nothing is written and the cache is
                    // left as it is.
                    if (!string.Equals(f.Name, desired, StringComparison.Ordinal))
                    {
                        f.Name = desired;
                        f.UpdatedAt = DateTime.Now;
                        logic.CrudService.Update(f);
                        RefreshFunctionsCache(logic);
                    }
                    return f.IdFunctions;
                }
            }

            var newFunction = new FunctionDto
            {
                IdFunctions = Guid.NewGuid(),
                Name = desired,
                Description = string.Empty
            };
            logic.CrudService.Add(newFunction);
            RefreshFunctionsCache(logic);
            return newFunction.IdFunctions;
        }

        /// <summary>Lista ids de roles atualmente atribuídos à função (TbFunctionRoles).</summary>
        public static List<Guid> GetAssignedRoleIds(ILogicContext logic, Guid functionId)
        {
            return logic.CrudService.GetByColumn<FunctionRoleDto>(functionId, "IdFunctions")
                .Select(fr => fr.IdRoles)
                .ToList();
        }

        /// <summary>Substitui a lista de roles da função para corresponder a <paramref name="desiredRoleIds"/>.</summary>
        public static void SyncRoles(ILogicContext logic, Guid functionId, IEnumerable<Guid> desiredRoleIds)
        {
            var desired = new HashSet<Guid>(desiredRoleIds ?? Enumerable.Empty<Guid>());
            var current = logic.CrudService.GetByColumn<FunctionRoleDto>(functionId, "IdFunctions").ToList();
            var currentRoleIds = new HashSet<Guid>(current.Select(fr => fr.IdRoles));

            // Example: current roles {A, B} and desired {B, C} add a link for C and delete the
            // link row for A. A null desired list deletes every link.
            foreach (var addId in desired.Where(id => !currentRoleIds.Contains(id)))
            {
                logic.CrudService.Add(new FunctionRoleDto { IdFunctions = functionId, IdRoles = addId });
            }

            foreach (var toRemove in current.Where(fr => !desired.Contains(fr.IdRoles)))
            {
                logic.CrudService.Delete<FunctionRoleDto>(toRemove.IdFunctionsRoles);
            }
        }

        public static void RefreshFunctionsCache(ILogicContext logic)
        {
            // Replaces the whole cached list with every function sorted by name, so new or renamed
            // functions show up in it.
            logic.AuxiliarTables.Functions = logic.CrudService.GetAll<FunctionDto>(CrudOrderBy.Ascending("Name")).ToList();
        }
    }
}
