/*
 * Declares group lookups by a set of employees, by one employee or by one visitor, plus the
 * reverse lookup of the employees in a group.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IGroupRepository
    {
        List<GroupDto> GetGroupListDto(List<Guid> idEmployeesList);

        List<GroupDto> GetGroupListDtoByEmployee(Guid idEmployee);

        List<GroupDto> GetGroupListDtoByVisitor(Guid idVisitor);

        List<EmployeeDto> GetEmployeeDtoByGroup(Guid idGroup);
    }
}
