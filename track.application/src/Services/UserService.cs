/*
 * Provides user lookups and the user's role and functions, plus the departments, cost centers,
 * sectors, employees and task items tied to a user, each through a single call to the injected
 * IUserRepository. Only GetByCredentials changes its input before delegating. Every other method
 * forwards its arguments and returns the repository's result as it comes.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Services
{
    /// <summary>
    /// Holds no state besides the repository, so results for unknown ids or empty lists are
    /// whatever the repository returns.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly IUserRepository _userRepository;

        public UserService(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public UserDto GetByCredentials(string username, string password)
        {
            // The password is passed through Conversions.GetMd5Hash, and only that result reaches
            // the repository, so the lookup must match values in the same form. The username is
            // passed as given.
            var passwordEncrypted = Conversions.GetMd5Hash(password);
            return _userRepository.GetByCredentials(username, passwordEncrypted);
        }

        public UserDto GetByUsername(string username)
        {
            return _userRepository.GetByUsername(username);
        }

        public UserDto GetById(Guid idUsers)
        {
            return _userRepository.GetById(idUsers);
        }

        public UserDto GetByEmployeeId(Guid employeeId)
        {
            return _userRepository.GetByEmployeeId(employeeId);
        }

        public UserDto GetByVisitorId(Guid visitorId)
        {
            return _userRepository.GetByVisitorId(visitorId);
        }

        public RoleDto GetRoleByUserDto(Guid idUsers)
        {
            return _userRepository.GetRoleByUserDto(idUsers);
        }

        public List<FunctionDto> GetFunctionListDto(Guid idRoles)
        {
            return _userRepository.GetFunctionListDto(idRoles);
        }

        /// <summary>
        /// isAdmin defaults to false here and is forwarded unchanged; what it changes in the result
        /// is decided by the repository.
        /// </summary>
        public List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin = false)
        {
            return _userRepository.GetDepartmentListDtoByUser(idUsers, isAdmin);
        }

        public List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin = false)
        {
            return _userRepository.GetCostCenterListDtoByUser(idUsers, isAdmin);
        }

        public List<SectorDto> GetSectorListDtoByUser(Guid idUsers)
        {
            return _userRepository.GetSectorListDtoByUser(idUsers);
        }

        public List<EmployeeAggregateDto> GetEmployeeListDtoByUser(Guid idUsers, bool isAdmin, bool onlyIsData,
            Guid idEmployees)
        {
            return _userRepository.GetEmployeeListDtoByUser(idUsers, isAdmin, onlyIsData, idEmployees);
        }

        public List<TaskManagementDto> GetTaskManagementListDtoByUser(Guid idUsers, bool isAdmin)
        {
            return _userRepository.GetTaskManagementListDtoByUser(idUsers, isAdmin);
        }

        public List<UserWithRoleDto> GetUserWithRoleListDto()
        {
            return _userRepository.GetUserWithRoleListDto();
        }

        public int GetUsersCount()
        {
            return _userRepository.GetUsersCount();
        }
    }
}
