/*
 * Keeps roles and their function links in step through the shared Logic's CrudService. Get loads
 * every live role once into a cache and attaches a Functions map built from the live
 * FunctionRoleDto rows. Later reads return the same list until clearCache drops it. Post and Put
 * write each role and, only when that write succeeds, rewrite its links through SaveFunctions.
 * Delete soft-deletes a role and then removes its links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The roles and their function permissions (FunctionsRoles) as the roles screen reads and writes
    /// them (FormMain.RoleProxy), over 002's Logic. Get fills each role's Functions from its
    /// FunctionsRoles rows; Post and Put store the role and replace those rows with the functions
    /// marked true; Delete marks deleted the roles no user holds and no system role, and returns them.
    /// </summary>
    public class RoleProxy
    {
        private readonly global::track.composition.Logic logic;
        /// <summary>
        /// Called on each read of CurrentUser, so it reflects whoever is logged in at that moment.
        /// </summary>
        private readonly Func<string> currentUser;
        /// <summary>
        /// Null until the first Get, and null again after clearCache.
        /// </summary>
        private List<RoleDto> cache;

        public RoleProxy(global::track.composition.Logic logic, Func<string> currentUser)
        {
            this.logic = logic;
            this.currentUser = currentUser;
        }

        /// <summary>The name of the logged user, written as CreatedBy/ModifiedBy.</summary>
        public string CurrentUser => currentUser();

        public List<FunctionDto> GetFunctions()
        {
            // Returns live functions ordered by Description, falling back to Name when a
            // description is null.
            return logic.CrudService.GetAll<FunctionDto>().Where(f => f.DeletedAt == null).OrderBy(f => f.Description ?? f.Name).ToList();
        }

        /// <summary>All the roles not deleted, by name.</summary>
        public List<RoleDto> Get()
        {
            if (cache == null)
            {
                List<FunctionRoleDto> links = logic.CrudService.GetAll<FunctionRoleDto>().Where(l => l.DeletedAt == null).ToList();
                cache = logic.CrudService.GetAll<RoleDto>().Where(r => r.DeletedAt == null).OrderBy(r => r.Name).ToList();
                foreach (RoleDto role in cache)
                {
                    // GroupBy keeps ToDictionary from throwing on duplicate keys: two link rows
                    // for the same function yield one entry, set to true.
                    role.Functions = links.Where(l => l.IdRoles == role.Id).GroupBy(l => l.IdFunctions).ToDictionary(g => g.Key, g => true);
                }
            }
            return cache;
        }

        public List<RoleDto> Get(List<Guid> ids)
        {
            // Returns the cached objects themselves, so changes made to them are seen by later Get
            // calls.
            return Get().Where(r => ids.Contains(r.Id)).ToList();
        }

        public List<RoleDto> Post(List<RoleDto> roles)
        {
            var saved = new List<RoleDto>();
            foreach (RoleDto role in roles)
            {
                // Every role gets a fresh id, replacing any id the caller set, before it is added.
                role.Id = Guid.NewGuid();
                if (logic.CrudService.Add(role))
                {
                    SaveFunctions(role);
                    saved.Add(role);
                }
            }
            return saved;
        }

        public List<RoleDto> Put(List<RoleDto> roles)
        {
            var saved = new List<RoleDto>();
            foreach (RoleDto role in roles)
            {
                if (logic.CrudService.Update(role))
                {
                    SaveFunctions(role);
                    saved.Add(role);
                }
            }
            return saved;
        }

        public List<RoleDto> Delete(List<Guid> ids)
        {
            var deleted = new List<RoleDto>();
            foreach (Guid id in ids)
            {
                RoleDto role = logic.CrudService.Get<RoleDto>(id);
                // Missing, already deleted, system and admin roles are skipped silently and not
                // returned.
                if (role == null || role.DeletedAt != null || role.System || role.IsAdmin)
                {
                    continue;
                }
                // A role still held by any live user assignment is also skipped.
                if (logic.CrudService.GetByColumn<UserRoleDto>(id, "IdRoles").Any(u => u.DeletedAt == null))
                {
                    continue;
                }
                role.DeletedAt = DateTime.Now;
                if (logic.CrudService.Update(role))
                {
                    logic.CrudService.DeleteByColumn<FunctionRoleDto>(id, "IdRoles");
                    deleted.Add(role);
                }
            }
            return deleted;
        }

        public void clearCache()
        {
            cache = null;
        }

        private void SaveFunctions(RoleDto role)
        {
            // Removes every existing link first, then adds one link per entry marked true; with
            // Functions {A:true, B:false}, only A is stored. Functions must not be null.
            logic.CrudService.DeleteByColumn<FunctionRoleDto>(role.Id, "IdRoles");
            foreach (Guid idFunction in role.Functions.Where(f => f.Value).Select(f => f.Key))
            {
                logic.CrudService.Add(new FunctionRoleDto { IdFunctionsRoles = Guid.NewGuid(), IdRoles = role.Id, IdFunctions = idFunction });
            }
        }
    }
}
