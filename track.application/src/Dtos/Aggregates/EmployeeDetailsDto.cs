using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

/// <summary>
/// Aggregates everything a view needs about one employee in context, plus the lists it may choose
/// from; most computed members read Employee, Department or a list without null checks, so those
/// must be set before they are read.
/// </summary>
public class EmployeeDetailsDto
{
    /// <summary>
    /// Main data about employee (name, definitive number, picture, etc).
    /// </summary>
    public EmployeeDto Employee { get; set; }

    /// <summary>
    /// Extra information about employee (picture, phone numbers, etc).
    /// </summary>
    public EmployeePictureDto EmployeePicture { get; set; }

    /// <summary>
    /// The IdEmployee from Employee.IdEmployee
    /// </summary>
    public Guid IdEmployee
    {
        get
        {
            // Throws if Employee has not been assigned.
            return Employee.IdEmployees;
        }
    }

    /// <summary>
    /// The IdEmployee from Employee in a list
    /// </summary>
    public List<Guid> IdEmployeeList
    {
        get
        {
            // Always a fresh one-element list, so callers may modify it without touching the
            // employee.
            return [Employee.IdEmployees];
        }
    }

    /// <summary>
    /// The EmployeeReportDto with the basic information
    /// </summary>
    public List<EmployeeReportDto> EmployeeReportList
    {
        get
        {
            // A single report row built from Employee and Department; both must be set.
            // IdDepartment is left at its default, Guid.Empty.
            return
            [
                new()
                {
                    IdEmployees = Employee.IdEmployees,
                    Name = Employee.Name,
                    DepartmentName = Department.Name,
                    Number = Employee.Number,
                    RhEmployeeNumber = Employee.RhEmployeeNumber
                }
            ];
        }
    }

    /// <summary>
    /// Department entity of employee.
    /// </summary>
    public DepartmentDto Department { get; set; }

    /// <summary>
    /// User entity (logged user) in context.
    /// </summary>
    public UserDto User { get; set; }

    /// <summary>
    /// Set of parameters for employee.
    /// </summary>
    public EmployeeParameterSettings EmployeeParameters { get; set; }

    /// <summary>
    /// Global employee parameters.
    /// </summary>
    public ParameterSettings Parameters { get; set; }

    /// <summary>
    /// Role entity (User access) in context.
    /// </summary>
    public RoleDto Role { get; set; }

    /// <summary>
    /// List of systems functions and access for current employee.
    /// </summary>
    public List<FunctionDto> FunctionList { get; set; }

    /// <summary>
    /// Reason of absences list.
    /// </summary>
    public List<ReasonDto> ReasonList { get; set; }

    /// <summary>
    /// List of employee sectors.
    /// </summary>
    public List<SectorDto> SectorList { get; set; }

    /// <summary>
    /// List of employee scales.
    /// </summary>
    public List<ScaleServiceDto> ScaleServiceList { get; set; }

    /// <summary>
    /// Cost Centro of employee department.
    /// </summary>
    public List<CostCenterDto> CostCenterList { get; set; }

    /// <summary>
    /// List of employee departments (in context).
    /// </summary>
    public List<DepartmentDto> DepartmentList { get; set; }

    /// <summary>
    /// List of employee devices (in context).
    /// </summary>
    public List<DeviceDto> DeviceList { get; set; }

    /// <summary>
    /// List of employee devices to be processed, enabled and of a valid type.
    /// </summary>
    public List<DeviceDto> DeviceToProcessList
    {
        get
        {
            // Keeps only devices that are enabled and whose Type is listed in
            // ValidDeviceTypes.ValidTypes. Each read rebuilds the list, so later changes to
            // DeviceList show up on the next read.
            return
            [
                .. DeviceList.Where(x => x.Enable && ValidDeviceTypes.ValidTypes.Contains(x.Type))
            ];
        }
    }

    /// <summary>
    /// List of employee devices enabled.
    /// </summary>
    public List<DeviceDto> DeviceEnabledList
    {
        get
        {
            return
            [
                .. DeviceList.Where(x => x.Enable)
            ];
        }
    }

    /// <summary>
    /// List of employee devices enabled without the system.
    /// </summary>
    public List<DeviceDto> DeviceEnabledWithoutSystemList
    {
        get
        {
            // Excludes the device whose id equals AppIdentifiers.idDevices, even when it is
            // enabled.
            return
            [
                .. DeviceList.Where(x => x.Enable && x.IdDevices != AppIdentifiers.idDevices)
            ];
        }
    }

    /// <summary>
    /// List of employees with personal information.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeeList { get; set; }

    /// <summary>
    /// List of employees with personal information enabled.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeeEnabledList
    {
        get
        {
            // Enabled means Enable is true and TypeOfApproval is 0, 3 or 4; employees with any
            // other approval value appear in neither this list nor the disabled list.
            return
            [
                .. EmployeeList.Where(x => x.Employee.Enable
                && (x.Employee.TypeOfApproval == 0 || x.Employee.TypeOfApproval == 3 || x.Employee.TypeOfApproval == 4))
            ];
        }
    }

    /// <summary>
    /// List of employees with personal information disabled.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeeDisabledList
    {
        get
        {
            // Same approval filter as the enabled list, so the two lists do not overlap.
            return
            [
                .. EmployeeList.Where(x => !x.Employee.Enable
                && (x.Employee.TypeOfApproval == 0 || x.Employee.TypeOfApproval == 3 || x.Employee.TypeOfApproval == 4))
            ];
        }
    }

    /// <summary>
    /// List of employee hierarchical superiors (in context).
    /// </summary>
    public List<EmployeeSuperiorDto> EmployeeSuperiorList { get; set; }

    /// <summary>
    /// List of employee subordinates (hierarchical inverted).
    /// </summary>
    public List<EmployeeSuperiorDto> EmployeeSubordinatesList { get; set; }

    /// <summary>
    /// List of profiles.
    /// </summary>
    public List<ProfileDto> ProfileList { get; set; }

    /// <summary>
    /// List of profiles enabled.
    /// </summary>
    public List<ProfileDto> ProfileEnabledList
    {
        get
        {
            return
            [
                .. ProfileList.Where(x => x.Enabled)
            ];
        }
    }

    /// <summary>
    /// List of profiles enabled without the system.
    /// </summary>
    public List<ProfileDto> ProfileEnabledWithoutSystemList
    {
        get
        {
            return
            [
                .. ProfileList.Where(x => x.Enabled && x.IdProfile != AppIdentifiers.idProfile)
            ];
        }
    }

    /// <summary>
    /// List of profiles without the system.
    /// </summary>
    public List<ProfileDto> ProfileWithoutSystemList
    {
        get
        {
            return
            [
                .. ProfileList.Where(x => x.IdProfile != AppIdentifiers.idProfile)
            ];
        }
    }

    /// <summary>
    /// List of schedules.
    /// </summary>
    public List<ScheduleDto> ScheduleList { get; set; }

    /// <summary>
    /// List of schedules enabled.
    /// </summary>
    public List<ScheduleDto> ScheduleEnabledList
    {
        get
        {
            return
            [
                .. ScheduleList.Where(x => x.Enabled)
            ];
        }
    }

    /// <summary>
    /// List of schedules enabled without the system.
    /// </summary>
    public List<ScheduleDto> ScheduleEnabledWithoutSystemList
    {
        get
        {
            return
            [
                .. ScheduleList.Where(x => x.Enabled && x.IdSchedules != AppIdentifiers.idSchedules)
            ];
        }
    }

    /// <summary>
    /// List of tasks management.
    /// </summary>
    public List<TaskManagementDto> TaskManagementList { get; set; }

    /// <summary>
    /// List of tasks management enabled.
    /// </summary>
    public List<TaskManagementDto> TaskManagementEnabledList
    {
        get
        {
            return
            [
                .. TaskManagementList.Where(x => x.Active == 1)
            ];
        }
    }

    /// <summary>
    /// List of system menus.
    /// </summary>
    public List<MenuItem> MenuItems { get; set; }

    /// <summary>
    /// List of employees menus.
    /// </summary>
    public List<MenuItem> MenuItemsAccess { get; set; }

    /// <summary>
    /// Header name for view.
    /// </summary>
    public string HeaderName { get; set; }

    /// <summary>
    /// Url home.
    /// </summary>
    public string HomeUrl { get; set; }

    /// <summary>
    /// Url home for function from AccessFunction.
    /// </summary>
    public string HomeUrlAccess { get; set; }

    /// <summary>
    /// CSS file of chosen color style.
    /// </summary>
    public string CompanyCSS { get; set; }

    /// <summary>
    /// Start date for view filter.
    /// </summary>
    public DateTime StartDateFilters { get; set; }

    /// <summary>
    /// End date for view filter.
    /// </summary>
    public DateTime EndDateFilters { get; set; }

    /// <summary>
    /// Quoted ids of the department entities (in context), comma separated.
    /// </summary>
    public string DepartmentIds
    {
        // Each id is wrapped in single quotes and joined with ", ", for example "'a', 'b'"; an
        // empty DepartmentList gives an empty string.
        get { return String.Join(", ", DepartmentList.Select(d => $"'{d.IdDepartment}'")); }
    }

    public List<TreeDto> TreeDepartmentsList { get; set; }

    public List<TreeDto> TreeDepartmentsEmployeesList { get; set; }

    public List<TreeDto> TreeCostCenterList { get; set; }

    public List<TreeDto> TreeCostCenterTasksList { get; set; }

    public List<TreeDto> TreeCanteenPlatesTypeList { get; set; }

    public List<TreeDto> TreeEmployeesSectorsAddMovementsList { get; set; }

    public List<TreeDto> TreeEmployeesSelectedList { get; set; }

    public List<TreeDto> TreeDepartmentsEmployeesAllList { get; set; }

    public List<TreeDto> TreeDepartmentsEmployeesOfTheDepartmentList { get; set; }

    public List<TreeDto> TreeSectorsMovementsList { get; set; }

    public List<TreeDto> TreeCanteenPlatesList { get; set; }

    public List<ColorDto> ColorsList { get; set; }

    /// <summary>
    /// Faz uma busca ampla de todos os filhos de um departamento.
    /// </summary>
    public List<Guid> GetDepartmentAndChildrenIds()
    {
        // Maps each parent id to its direct children, so the walk does not rescan the whole list
        // for each node.
        var childDepartments = DepartmentList
            .GroupBy(x => x.IdFather)
            .ToDictionary(
                g => g.Key,
                g => g.Select(d => d.IdDepartment).ToList()
            );

        var result = new List<Guid>();
        var queue = new Queue<Guid>();
        // The walk starts at the employee's own department, which is therefore always first in the
        // result, even when DepartmentList does not contain it.
        queue.Enqueue(Department.IdDepartment);

        // Breadth first: with A the parent of B and C, and B the parent of D, the result is A, B,
        // C, D. There is no visited set, so a cycle in IdFather would keep enqueuing forever.
        while (queue.Count > 0)
        {
            var currentId = queue.Dequeue();
            result.Add(currentId);

            if (childDepartments.TryGetValue(currentId, out var children))
            {
                foreach (var child in children)
                {
                    queue.Enqueue(child);
                }
            }
        }

        return result;
    }
}
