using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Reporting
{
    /// <summary>
    /// Base of the report builders: holds the logic context they read through, with shortcuts to
    /// the CRUD service and the work resume repository.
    /// </summary>
    public abstract class ReportBase
    {
        protected ReportBase(ILogicContext logic)
        {
            pLogic = logic;
        }

        protected ILogicContext pLogic { get; }

        protected ICrudService CrudService => pLogic.CrudService;

        protected IWorkResumeRepository WorkResumeRepository => pLogic.WorkResumeRepository;

        protected Logic.Core Core => pLogic.Core;

        /// <summary>
        /// The employees of the list, by number, for the reports that are given employee ids.
        /// </summary>
        protected List<EmployeeDto> LoadEmployees(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<EmployeeDto>();

            return CrudService.GetByFilter<EmployeeDto>(
                CrudFilter.In(nameof(EmployeeDto.IdEmployees), idEmployeesList.Distinct()),
                CrudOrderBy.Ascending(nameof(EmployeeDto.Number))) ?? new List<EmployeeDto>();
        }

        protected string GetDepartmentName(Guid idDepartment)
        {
            return pLogic.AuxiliarTables?.Departments?.FirstOrDefault(d => d.IdDepartment == idDepartment)?.Name ?? string.Empty;
        }
    }
}
