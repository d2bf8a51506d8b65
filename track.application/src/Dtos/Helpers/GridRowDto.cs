using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A row of the portal's assignment grids, which list employees, groups or visitors in one grid
    /// keyed by "Id" (the employee's, group's or visitor's id).
    /// </summary>
    public class GridRowDto
    {
        public Guid Id { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }

        public static List<GridRowDto> MapEmployeesAggregate(IEnumerable<EmployeeAggregateDto> employees) =>
            (employees ?? Enumerable.Empty<EmployeeAggregateDto>()).Where(x => x.Employee != null)
                .Select(x => new GridRowDto { Id = x.Employee.IdEmployees, Number = x.Employee.Number, Name = x.Employee.Name, Department = x.Department?.Name })
                .ToList();

        public static List<GridRowDto> MapGroups(IEnumerable<GroupDto> groups) =>
            (groups ?? Enumerable.Empty<GroupDto>()).Select(x => new GridRowDto { Id = x.IdGroups, Name = x.Name }).ToList();

        public static List<GridRowDto> MapVisitors(IEnumerable<VisitorDto> visitors) =>
            (visitors ?? Enumerable.Empty<VisitorDto>()).Select(x => new GridRowDto { Id = x.IdVisitors, Number = x.Number, Name = x.Name }).ToList();
    }
}
