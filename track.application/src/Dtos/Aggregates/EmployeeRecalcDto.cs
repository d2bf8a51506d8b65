/*
 * Bundles an employee with their department, per-employee parameter settings and schedule list;
 * every property starts null until a caller assigns it.
 */
using System.Collections.Generic;
using track.application.Dtos.Helpers;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class EmployeeRecalcDto
{
    public EmployeeDto Employee { get; set; }
    public DepartmentDto Department { get; set; }
    public EmployeeParameterSettings EmployeeParameters { get; set; }
    public List<ScheduleDto> ScheduleList { get; set; }
}
