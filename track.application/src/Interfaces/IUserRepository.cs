using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IUserRepository
   {
      /// <summary>
      /// Takes a password hash, while IUserService.GetByCredentials takes the plain password.
      /// </summary>
      UserDto GetByCredentials(string username, string passwordHash);
      UserDto GetByUsername(string username);
      UserDto GetById(Guid idUsers);
      /// <summary>First WebAdmin user linked to an employee (using the impersonation flow will have multiple;
      /// the first one wins, which is acceptable for read-only impersonation).</summary>
      UserDto GetByEmployeeId(Guid employeeId);
      /// <summary>Visitors are not represented in WebAdmin Users (deviceType differs), so this returns
      /// null in normal deployments — the impersonation handler treats that as "no WebAdmin user".</summary>
      UserDto GetByVisitorId(Guid visitorId);
      RoleDto GetRoleByUserDto(Guid idUsers);
      List<FunctionDto> GetFunctionListDto(Guid idRoles);
      List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin);
      List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin);
      List<SectorDto> GetSectorListDtoByUser(Guid idUsers);
      /// <summary>
      /// idEmployees is used when onlyIsData restricts the list to that one employee.
      /// </summary>
      List<EmployeeAggregateDto> GetEmployeeListDtoByUser(Guid idUsers, bool isAdmin, bool onlyIsData, Guid idEmployees);
      List<TaskManagementDto> GetTaskManagementListDtoByUser(Guid idUsers, bool isAdmin);
      /// <summary>
      /// Lists every user with their role, with no filter.
      /// </summary>
      List<UserWithRoleDto> GetUserWithRoleListDto();
      int GetUsersCount();
   }
}
