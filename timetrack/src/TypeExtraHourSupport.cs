using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The overtime types of the overtime-type table (TypeExtraHours through 002's CrudService):
    /// create, edit and delete are staged and run by Save, as the table screen commits them.
    /// </summary>
    public class TypeExtraHourBLL
    {
        private readonly global::track.composition.Logic _logic;
        private readonly List<Action> _pending = new List<Action>();

        public TypeExtraHourBLL(global::track.composition.Logic logic)
        {
            _logic = logic;
        }

        public List<TypeExtraHourDto> GetAll()
        {
            return _logic.CrudService.GetAll<TypeExtraHourDto>().OrderBy(t => t.Description).ToList();
        }

        public bool Exists(Guid id)
        {
            return _logic.CrudService.Get<TypeExtraHourDto>(id) != null;
        }

        public Guid create(TypeExtraHourDto type, Guid id)
        {
            type.Id = id;
            _pending.Add(() => _logic.CrudService.Add(type));
            return id;
        }

        public void edit(TypeExtraHourDto type)
        {
            _pending.Add(() => _logic.CrudService.Update(type));
        }

        public void Delete(Guid id)
        {
            _pending.Add(() => _logic.CrudService.Delete<TypeExtraHourDto>(id));
        }

        public void Save()
        {
            foreach (Action action in _pending)
            {
                action();
            }
            _pending.Clear();
        }
    }

    /// <summary>The parameters that give an overtime type to employees or countries (their own factors and hours).</summary>
    public class ParametersBLL
    {
        private readonly global::track.composition.Logic _logic;

        public ParametersBLL(global::track.composition.Logic logic)
        {
            _logic = logic;
        }

        /// <summary>Whether an employee's or a country's overtime parameters name the type.</summary>
        public bool IfExistsTypeExtraHoursParameters(Guid idTypeExtraHours)
        {
            return _logic.CrudService.GetByColumn<EmployeeTypeExtraHourDto>(idTypeExtraHours, "IdTypeExtraHours").Any(e => e.DeletedAt == null)
                || _logic.CrudService.GetByColumn<TypeExtraHourByCountryDto>(idTypeExtraHours, "IdTypeExtraHours").Any(c => c.DeletedAt == null);
        }
    }
}
