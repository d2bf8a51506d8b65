/*
 * Declares the user service contract, which mirrors the user repository member for member. It
 * covers lookup by credentials, username, id, employee or visitor, the user's role and its
 * functions, and departments, cost centers, sectors, employees and tasks scoped to a user, plus a
 * user listing and count.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IUserService
   {
      /// <summary>
      /// Takes password where IUserRepository.GetByCredentials takes passwordHash.
      /// </summary>
      UserDto GetByCredentials(string username, string password);
      UserDto GetByUsername(string username);
      UserDto GetById(Guid idUsers);
      UserDto GetByEmployeeId(Guid employeeId);
      UserDto GetByVisitorId(Guid visitorId);
      RoleDto GetRoleByUserDto(Guid idUsers);
      List<FunctionDto> GetFunctionListDto(Guid idRoles);
      /// <summary>
      /// isAdmin defaults to false here and in GetCostCenterListDtoByUser, while the repository
      /// members require it.
      /// </summary>
      List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin = false);
      List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin = false);
      List<SectorDto> GetSectorListDtoByUser(Guid idUsers);
      List<EmployeeAggregateDto> GetEmployeeListDtoByUser(Guid idUsers, bool isAdmin, bool onlyIsData, Guid idEmployees);
      List<TaskManagementDto> GetTaskManagementListDtoByUser(Guid idUsers, bool isAdmin);
      List<UserWithRoleDto> GetUserWithRoleListDto();
      int GetUsersCount();
   }
}
