/*
 * Soft-delete storage for auxiliary tables, plus a unit editor that holds changes until they are
 * committed. ServiceContainer builds one service per table over a shared Logic. The generic base
 * gets delegates that read and write each type's id and deletion stamp, so one Save and Delete
 * serve all three types. TaskManagementUnitBLL queues each create, edit and delete as a closure.
 * Its Save runs the queue in order and then empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Models;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The services the screens reach through FormMain.container: saves and deletes of the auxiliary
    /// tables over 002's Logic (CrudService of 013). Save adds a row with no id and updates one with an id;
    /// Delete marks the row deleted (deletedAt), as the other programs do.
    /// </summary>
    public class ServiceContainer
    {
        /// <summary>
        /// All three services are built on the same Logic instance.
        /// </summary>
        public ServiceContainer(global::track.composition.Logic logic)
        {
            SkillService = new SkillService(logic);
            OperationalRequirementService = new OperationalRequirementService(logic);
            TaskManagementProfileService = new TaskManagementProfileService(logic);
        }

        public SkillService SkillService { get; }
        public OperationalRequirementService OperationalRequirementService { get; }
        public TaskManagementProfileService TaskManagementProfileService { get; }
    }

    /// <summary>Rows of one table: read (not deleted), save, soft delete.</summary>
    public abstract class AuxiliarTableService<T> where T : class
    {
        private readonly global::track.composition.Logic _logic;
        /// <summary>
        /// These accessors take the place of a shared interface: each subclass passes lambdas for
        /// its own id property and DeletedAt.
        /// </summary>
        private readonly Func<T, Guid> _getId;
        private readonly Action<T, Guid> _setId;
        private readonly Action<T, DateTime?> _setDeletedAt;
        private readonly Func<T, DateTime?> _getDeletedAt;

        protected AuxiliarTableService(global::track.composition.Logic logic, Func<T, Guid> getId, Action<T, Guid> setId, Func<T, DateTime?> getDeletedAt, Action<T, DateTime?> setDeletedAt)
        {
            _logic = logic;
            _getId = getId;
            _setId = setId;
            _getDeletedAt = getDeletedAt;
            _setDeletedAt = setDeletedAt;
        }

        /// <summary>
        /// Every row is fetched and filtered in memory. A row with any DeletedAt value is left out,
        /// and the order is the one CrudService returns.
        /// </summary>
        public List<T> GetAll()
        {
            return _logic.CrudService.GetAll<T>().Where(x => _getDeletedAt(x) == null).ToList();
        }

        protected bool Save(T item)
        {
            // An empty id marks an unsaved row. It gets a new id before Add, so the caller's
            // object holds that id afterwards. Any other id goes to Update, without a check that
            // the row is stored.
            if (_getId(item) == Guid.Empty)
            {
                _setId(item, Guid.NewGuid());
                return _logic.CrudService.Add(item);
            }
            return _logic.CrudService.Update(item);
        }

        protected bool Delete(T item)
        {
            // An item that was never stored has nothing to mark, so it counts as deleted and the
            // database is not touched.
            if (_getId(item) == Guid.Empty)
            {
                return true;
            }
            // The item is changed in place, so the caller's object carries the stamp even when
            // Update returns false.
            _setDeletedAt(item, DateTime.Now);
            return _logic.CrudService.Update(item);
        }
    }

    public class SkillService : AuxiliarTableService<SkillDto>
    {
        /// <summary>
        /// Only the id property differs among the three subclasses. Their public methods expose the
        /// protected Save and Delete under table-specific names.
        /// </summary>
        public SkillService(global::track.composition.Logic logic)
            : base(logic, x => x.IdSkill, (x, id) => x.IdSkill = id, x => x.DeletedAt, (x, d) => x.DeletedAt = d) { }

        public bool SaveSkill(SkillDto item) => Save(item);
        public bool DeleteSkill(SkillDto item) => Delete(item);
    }

    public class OperationalRequirementService : AuxiliarTableService<OperationalRequirementDto>
    {
        public OperationalRequirementService(global::track.composition.Logic logic)
            : base(logic, x => x.IdOperationalRequirements, (x, id) => x.IdOperationalRequirements = id, x => x.DeletedAt, (x, d) => x.DeletedAt = d) { }

        public bool SaveOperationalRequirement(OperationalRequirementDto item) => Save(item);
        public bool DeleteOperationalRequirement(OperationalRequirementDto item) => Delete(item);
    }

    public class TaskManagementProfileService : AuxiliarTableService<TaskManagementProfileDto>
    {
        public TaskManagementProfileService(global::track.composition.Logic logic)
            : base(logic, x => x.IdTaskManagementProfile, (x, id) => x.IdTaskManagementProfile = id, x => x.DeletedAt, (x, d) => x.DeletedAt = d) { }

        public bool SaveTaskManagementProfile(TaskManagementProfileDto item) => Save(item);
        public bool DeleteTaskManagementProfile(TaskManagementProfileDto item) => Delete(item);
    }
}

namespace time.track
{
    /// <summary>
    /// The task-management units (table TaskManagementUnits) as the units screen edits them: create,
    /// edit and delete are staged and Save commits them to the database through 002's Logic.
    /// </summary>
    public class TaskManagementUnitBLL
    {
        private readonly global::track.composition.Logic _logic;
        /// <summary>
        /// Nothing reaches the database until Save. The closures capture the unit objects, so
        /// changes made to a unit after create or edit, but before Save, are the ones written.
        /// </summary>
        private readonly List<Action> _pending = new List<Action>();

        public TaskManagementUnitBLL(global::track.composition.Logic logic)
        {
            _logic = logic;
        }

        public List<TaskManagementUnitDto> GetAll()
        {
            return _logic.CrudService.GetAll<TaskManagementUnitDto>().Where(u => u.DeletedAt == null).OrderBy(u => u.Name).ToList();
        }

        /// <summary>
        /// Only stored rows are checked, so a unit waiting in the queue is not found, while a
        /// soft-deleted one is.
        /// </summary>
        public bool Exists(Guid id)
        {
            return _logic.CrudService.Get<TaskManagementUnitDto>(id) != null;
        }

        /// <summary>
        /// The caller supplies the id, and it is returned at once so the screen can use it before
        /// the row exists.
        /// </summary>
        public Guid create(TaskManagementUnitDto unit, Guid id)
        {
            unit.Id = id;
            _pending.Add(() => _logic.CrudService.Add(unit));
            return id;
        }

        public void edit(TaskManagementUnitDto unit)
        {
            _pending.Add(() => _logic.CrudService.Update(unit));
        }

        public void Delete(Guid id)
        {
            // The lookup happens when Save runs. A unit queued for creation earlier in the same
            // batch is therefore found, and an id with no row is skipped.
            _pending.Add(() =>
            {
                var unit = _logic.CrudService.Get<TaskManagementUnitDto>(id);
                if (unit != null)
                {
                    unit.DeletedAt = DateTime.Now;
                    _logic.CrudService.Update(unit);
                }
            });
        }

        public void Save()
        {
            // The Add and Update results are ignored. If an action throws, the loop stops before
            // Clear, so the actions already run stay in the queue with the rest.
            foreach (Action action in _pending)
            {
                action();
            }
            _pending.Clear();
        }
    }
}
