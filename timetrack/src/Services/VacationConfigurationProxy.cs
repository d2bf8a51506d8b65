using System;
using System.Collections.Generic;
using System.Linq;
using Entities = track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The vacation allowance rules by year range (VacationsConfiguration rows) as the vacation
    /// settings screen reads and writes them (FormMain.VacationConfigurationProxy), over 002's Logic.
    /// Each configuration carries the enhancement rules of its FirstYear (VacationEnhancementRule rows).
    /// </summary>
    public class VacationConfigurationProxy
    {
        private readonly global::track.composition.Logic logic;

        public VacationConfigurationProxy(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>The configurations not deleted, by first year, each with its enhancement rules.</summary>
        public List<VacationConfigurationDto> Get()
        {
            List<Entities.VacationEnhancementRuleDto> rules = logic.CrudService.GetAll<Entities.VacationEnhancementRuleDto>().ToList();
            return logic.CrudService.GetAll<Entities.VacationConfigurationDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.FirstYear)
                .Select(c => VacationConfigurationDto.From(c, rules.Where(r => r.FirstYear == c.FirstYear).Select(VacationEnhancementRuleDto.From).ToList())).ToList();
        }

        /// <summary>Stores the configurations (a new id for those without one) and returns those stored.</summary>
        public List<VacationConfigurationDto> Post(List<VacationConfigurationDto> configurations)
        {
            var saved = new List<VacationConfigurationDto>();
            foreach (VacationConfigurationDto configuration in configurations)
            {
                Entities.VacationConfigurationDto row = configuration.ToEntity();
                if (row.Id == Guid.Empty)
                {
                    row.Id = Guid.NewGuid();
                }
                if (logic.CrudService.Add(row))
                {
                    saved.Add(VacationConfigurationDto.From(row, new List<VacationEnhancementRuleDto>()));
                }
            }
            return saved;
        }

        /// <summary>Marks deleted the configurations with these ids and returns them.</summary>
        public List<VacationConfigurationDto> Delete(List<Guid> ids)
        {
            var deleted = new List<VacationConfigurationDto>();
            foreach (Guid id in ids)
            {
                Entities.VacationConfigurationDto row = logic.CrudService.Get<Entities.VacationConfigurationDto>(id);
                if (row == null || row.DeletedAt != null)
                {
                    continue;
                }
                row.DeletedAt = DateTime.Now;
                if (logic.CrudService.Update(row))
                {
                    deleted.Add(VacationConfigurationDto.From(row, new List<VacationEnhancementRuleDto>()));
                }
            }
            return deleted;
        }
    }

    /// <summary>The vacation enhancement rules (VacationEnhancementRule rows), over 002's Logic.</summary>
    public class VacationEnhancementRuleProxy
    {
        private readonly global::track.composition.Logic logic;

        public VacationEnhancementRuleProxy(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>Stores the rules (a new id for those without one) and returns those stored.</summary>
        public List<VacationEnhancementRuleDto> Post(List<VacationEnhancementRuleDto> rules)
        {
            var saved = new List<VacationEnhancementRuleDto>();
            foreach (VacationEnhancementRuleDto rule in rules)
            {
                Entities.VacationEnhancementRuleDto row = rule.ToEntity();
                if (row.Id == Guid.Empty)
                {
                    row.Id = Guid.NewGuid();
                }
                row.CreatedAt = DateTime.Now;
                if (logic.CrudService.Add(row))
                {
                    saved.Add(VacationEnhancementRuleDto.From(row));
                }
            }
            return saved;
        }

        /// <summary>Writes the changed rules and returns those written.</summary>
        public List<VacationEnhancementRuleDto> Put(List<VacationEnhancementRuleDto> rules)
        {
            return rules.Where(r => logic.CrudService.Update(r.ToEntity())).ToList();
        }

        /// <summary>Deletes the rules with these ids and returns them.</summary>
        public List<VacationEnhancementRuleDto> Delete(List<Guid> ids)
        {
            var deleted = new List<VacationEnhancementRuleDto>();
            foreach (Guid id in ids)
            {
                Entities.VacationEnhancementRuleDto row = logic.CrudService.Get<Entities.VacationEnhancementRuleDto>(id);
                if (row != null && logic.CrudService.Delete<Entities.VacationEnhancementRuleDto>(id))
                {
                    deleted.Add(VacationEnhancementRuleDto.From(row));
                }
            }
            return deleted;
        }
    }

    /// <summary>
    /// The general configuration: named values in the Parameters table. ConfigurationProxy.Put writes
    /// each setting of a ConfigurationDto under its property name; ProcessValidator reads one by name.
    /// </summary>
    public class ConfigurationProxy
    {
        private readonly global::track.composition.Logic logic;

        public ConfigurationProxy(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        public List<Entities.ConfigurationDto> Put(List<Entities.ConfigurationDto> configurations)
        {
            var saved = new List<Entities.ConfigurationDto>();
            foreach (Entities.ConfigurationDto configuration in configurations)
            {
                bool written = true;
                foreach (var property in typeof(Entities.ConfigurationDto).GetProperties())
                {
                    written &= SetValue(property.Name, Convert.ToString(property.GetValue(configuration)));
                }
                if (written)
                {
                    saved.Add(configuration);
                }
            }
            return saved;
        }

        private bool SetValue(string name, string value)
        {
            Entities.ParameterDto row = logic.CrudService.GetByColumn<Entities.ParameterDto>(name, "name").FirstOrDefault();
            if (row == null)
            {
                return logic.CrudService.Add(new Entities.ParameterDto { IdParameters = Guid.NewGuid(), CreatedAt = DateTime.Now, Name = name, Value = value });
            }
            row.Value = value;
            row.UpdatedAt = DateTime.Now;
            return logic.CrudService.Update(row);
        }
    }

    /// <summary>Reads the general configuration (FormMain.ProcessValidator).</summary>
    public class ProcessValidator
    {
        private readonly global::track.composition.Logic logic;

        public ProcessValidator(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>The value stored under this name (its default when it has none); null when there is no such entry.</summary>
        public string GetGeneralConfiguration(string name)
        {
            Entities.ParameterDto row = logic.CrudService.GetByColumn<Entities.ParameterDto>(name, "name").FirstOrDefault();
            return row == null ? null : row.Value ?? row.DefaultValue;
        }
    }
}
