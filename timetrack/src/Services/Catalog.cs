using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// Runs a screen's command (a catalog operation) with its argument, so the screens reach the data
    /// through FormMain.CommandDispatcher and their undo and delete commands through the same catalog.
    /// </summary>
    public class CommandDispatcher
    {
        public CommandDispatcher(CatalogResources catalog)
        {
            Catalog = catalog;
        }

        public CatalogResources Catalog { get; }

        public TOut Dispatch<TIn, TOut>(Func<TIn, TOut> command, TIn argument)
        {
            return command(argument);
        }

        /// <summary>A command on an id given as a nullable id (a department's father): no id runs it on the empty id.</summary>
        public TOut Dispatch<TIn, TOut>(Func<TIn, TOut> command, TIn? argument) where TIn : struct
        {
            return command(argument ?? default(TIn));
        }
    }

    /// <summary>Deletes several records of one resource (DataAccess.Resources) through the dispatcher.</summary>
    public class DeleteManyCommand
    {
        private readonly Guid[] _ids;
        private readonly string _resource;
        private readonly CommandDispatcher _dispatcher;

        public DeleteManyCommand(Guid[] ids, string resource, CommandDispatcher dispatcher)
        {
            _ids = ids;
            _resource = resource;
            _dispatcher = dispatcher;
        }

        public void Dispatch()
        {
            Func<Guid, bool> delete = _dispatcher.Catalog.DeleteCommand(_resource);
            foreach (Guid id in _ids)
            {
                _dispatcher.Dispatch(delete, id);
            }
        }
    }

    /// <summary>The data the screens read and write, by resource.</summary>
    public partial class CatalogResources
    {
        public CatalogResources(global::track.composition.Logic logic)
        {
            Departments = new DepartmentCatalog(logic);
        }

        public DepartmentCatalog Departments { get; }

        public Func<Guid, bool> DeleteCommand(string resource)
        {
            if (resource == global::track.application.DataAccess.Resources.Departments)
            {
                return Departments.Delete;
            }
            throw new ArgumentException(resource);
        }
    }

    /// <summary>The departments (table Department) over 002's Logic.</summary>
    public class DepartmentCatalog
    {
        private readonly global::track.composition.Logic _logic;

        public DepartmentCatalog(global::track.composition.Logic logic)
        {
            _logic = logic;
        }

        /// <summary>The row shown for the people that are not persons (robots); it is not stored.</summary>
        public DepartmentDto Person_robots { get; } = new DepartmentDto { Name = Resources.ResourceManager.GetString("Person_robots") };

        public List<DepartmentDto> GetAll()
        {
            return _logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).OrderBy(d => d.Name).ToList();
        }

        public DepartmentDto GetById(Guid id)
        {
            var department = _logic.CrudService.Get<DepartmentDto>(id);
            return department == null || department.DeletedAt != null ? null : department;
        }

        /// <summary>Adds a new department or updates a stored one; null when another department has the same name.</summary>
        public DepartmentDto Save(DepartmentDto department)
        {
            if (GetAll().Any(d => d.Id != department.Id && string.Equals(d.Name, department.Name, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }
            if (department.Id == Guid.Empty || _logic.CrudService.Get<DepartmentDto>(department.Id) == null)
            {
                if (department.Id == Guid.Empty)
                {
                    department.Id = Guid.NewGuid();
                }
                _logic.CrudService.Add(department);
            }
            else
            {
                _logic.CrudService.Update(department);
            }
            return department;
        }

        /// <summary>The departments below the given one, at every level.</summary>
        public IList<DepartmentDto> FindDependents(DepartmentDto department)
        {
            var all = GetAll();
            var result = new List<DepartmentDto>();
            var parents = new Queue<Guid>(new[] { department.Id });
            while (parents.Count > 0)
            {
                Guid parent = parents.Dequeue();
                foreach (var child in all.Where(d => d.IdFather == parent && !result.Contains(d)))
                {
                    result.Add(child);
                    parents.Enqueue(child.Id);
                }
            }
            return result;
        }

        /// <summary>Marks the department deleted (deletedAt).</summary>
        public bool Delete(Guid id)
        {
            var department = _logic.CrudService.Get<DepartmentDto>(id);
            if (department == null)
            {
                return false;
            }
            department.DeletedAt = DateTime.Now;
            return _logic.CrudService.Update(department);
        }
    }

    /// <summary>The department list of the screens that show departments.</summary>
    public class DepartmentManager
    {
        public static DepartmentManager Default { get; } = new DepartmentManager();

        public List<DepartmentDto> Departments { get; private set; } = new List<DepartmentDto>();

        public void PopulateList()
        {
            Departments = new DepartmentCatalog(Parametro.appLogic.Logic).GetAll();
        }
    }

    /// <summary>
    /// The cost centres (table CostCenter): a tree by CostCenterParentId, a null parent at the top.
    /// Removing (switching off) marks a centre and the centres below it deleted.
    /// </summary>
    public class CostCentersServices
    {
        public static CostCentersServices Default { get; } = new CostCentersServices();

        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        public IEnumerable<CostCenterDto> getCostCenters()
        {
            return Logic.CrudService.GetAll<CostCenterDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.Name).ToList();
        }

        /// <summary>Stores a new centre; one placed under the tree's root (the empty id) has no parent.</summary>
        public void AddNewCost(CostCenterDto costCenter)
        {
            if (costCenter.CostCenterParentId == Guid.Empty)
            {
                costCenter.CostCenterParentId = null;
            }
            if (costCenter.Id == Guid.Empty)
            {
                costCenter.Id = Guid.NewGuid();
                Logic.CrudService.Add(costCenter);
            }
            else
            {
                Logic.CrudService.Update(costCenter);
            }
        }

        /// <summary>Moves a centre under another entry.</summary>
        public void SetCenterToDepartment(CostCenterDto costCenter)
        {
            AddNewCost(costCenter);
        }

        public void UpdateDepartmentAndCenter(CostCenterDto costCenter)
        {
            Logic.CrudService.Update(costCenter);
        }

        /// <summary>The centres below the given one, at every level.</summary>
        public List<CostCenterDto> GetCenters(Guid id)
        {
            var all = getCostCenters().ToList();
            var result = new List<CostCenterDto>();
            var parents = new Queue<Guid>(new[] { id });
            while (parents.Count > 0)
            {
                Guid parent = parents.Dequeue();
                foreach (var child in all.Where(c => c.CostCenterParentId == parent))
                {
                    result.Add(child);
                    parents.Enqueue(child.Id);
                }
            }
            return result;
        }

        public void SwitchCostCenters(Guid id)
        {
            foreach (var costCenter in GetCenters(id).Concat(Logic.CrudService.GetByColumn<CostCenterDto>(id, "idCostCenter")))
            {
                costCenter.DeletedAt = DateTime.Now;
                Logic.CrudService.Update(costCenter);
            }
        }

        public void SwitchAll()
        {
            foreach (var costCenter in getCostCenters())
            {
                costCenter.DeletedAt = DateTime.Now;
                Logic.CrudService.Update(costCenter);
            }
        }
    }

    public class CostCenterQueries
    {
        public static CostCenterQueries Default { get; } = new CostCenterQueries();

        public CostCenterDto GetCostCenter(Guid id)
        {
            return Parametro.appLogic.Logic.CrudService.Get<CostCenterDto>(id);
        }
    }
}

namespace time.track.enums
{
    /// <summary>What an undo step holds.</summary>
    public enum UndoObjectType
    {
        DepartmentList
    }
}

namespace DevUtils
{
    public static class Enums
    {
        /// <summary>The elements whose dependencies are checked before a delete, as bits.</summary>
        [System.Flags]
        public enum DeviceElement
        {
            None = 0,
            Department = 1
        }
    }
}

namespace time.track.Common
{
    /// <summary>The shared background worker; screens skip reloading while it is busy.</summary>
    public static class WinBackgroundWorker
    {
        public static System.ComponentModel.BackgroundWorker Worker { get; set; }

        public static bool IsBusy => Worker != null && Worker.IsBusy;
    }
}

namespace time.track
{
    internal static class DataObjectExtensions
    {
        /// <summary>GetData with the auto-convert flag given as a number (non-zero: convert), as the cost-centre screen calls it.</summary>
        public static object GetData(this System.Windows.Forms.IDataObject data, string format, int autoConvert)
        {
            return data.GetData(format, autoConvert != 0);
        }
    }
}
