/*
 * Reads users and the data linked to them (roles, functions, departments, cost centers, sectors,
 * tasks and employees) through the shared GenericRepository, filtering out rows whose deletedAt is
 * set. Single-user lookups return the first matching row, or null when none matches. Several list
 * methods take an isAdmin flag that drops the per-user junction filter and returns all active rows
 * instead. The task list combines four queries and hands them to TaskManagementPortalListHelper.
 * The employee list cuts each joined row into employee, department, city, profile and scale parts
 * and builds an aggregate from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class UserRepository : IUserRepository
    {
        /// <summary>
        /// Shared query executor supplied by the constructor and used by every method here.
        /// </summary>
        private readonly GenericRepository _genericRepository;

        /// <summary>
        /// Receives the last segment of each employee row, the HasAutomaticScale and
        /// ScaleServiceName columns, so the mapper can copy both onto the aggregate.
        /// </summary>
        private sealed class EmployeeListScaleInfo
        {
            public bool HasAutomaticScale { get; set; }
            public string ScaleServiceName { get; set; } = string.Empty;
        }

        /// <summary>
        /// Construtor da classe UserRepository.
        /// </summary>
        public UserRepository(GenericRepository genericRepository)
        {
            _genericRepository = genericRepository;
        }

        /// <summary>
        /// Obtém um utilizador por credenciais.
        /// </summary>
        /// <param name="username">Nome de utilizador.</param>
        /// <param name="passwordHash">Hash da palavra-passe.</param>
        /// <returns>Objeto UserDto.</returns>
        public UserDto GetByCredentials(string username, string passwordHash)
        {
            // The hash passed in is compared directly with the stored password column, so callers
            // must hash the plain password the same way first. An unknown pair, or a soft-deleted
            // user, yields null.
            string strQuery = @"SELECT * FROM Users WHERE deletedAt IS NULL AND password = @PasswordHash AND username = @Username";
            return _genericRepository.QueryCustom<UserDto>(strQuery, new { PasswordHash = passwordHash, Username = username }).FirstOrDefault();
        }

        /// <summary>
        /// Obtém um utilizador pelo nome de utilizador.
        /// </summary>
        /// <param name="username">Nome de utilizador (username ou usernameAD).</param>
        /// <returns>Objeto UserDto.</returns>
        public UserDto GetByUsername(string username)
        {
            // One value is matched against both username and usernameAD. If several rows match,
            // the query has no ORDER BY, so which one comes first is not fixed.
            string strQuery = @"SELECT * FROM Users WHERE deletedAt IS NULL AND (username = @Username OR usernameAD = @Username)";
            return _genericRepository.QueryCustom<UserDto>(strQuery, new { Username = username }).FirstOrDefault();
        }

        /// <summary>
        /// Obtém um utilizador pelo ID.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <returns>Objeto UserDto.</returns>
        public UserDto GetById(Guid idUsers)
        {
            // Returns null both for an unknown id and for a user whose deletedAt is set.
            string strQuery = @"SELECT * FROM Users WHERE deletedAt IS NULL AND idUsers = @IdUsers";
            return _genericRepository.QueryCustom<UserDto>(strQuery, new { IdUsers = idUsers }).FirstOrDefault();
        }

        /// <summary>
        /// Obtém um utilizador pelo ID do funcionário.
        /// </summary>
        /// <param name="employeeId">ID do funcionário.</param>
        /// <returns>Objeto UserDto.</returns>
        public UserDto GetByEmployeeId(Guid employeeId)
        {
            // Matches on the idEmployees column; if several active users share that employee, only
            // the first row returned is used.
            string strQuery = @"SELECT * FROM Users WHERE deletedAt IS NULL AND idEmployees = @EmployeeId";
            return _genericRepository.QueryCustom<UserDto>(strQuery, new { EmployeeId = employeeId }).FirstOrDefault();
        }

        /// <summary>
        /// Obtém um utilizador pelo ID do visitante.
        /// </summary>
        /// <param name="visitorId">ID do visitante.</param>
        /// <returns>Objeto UserDto.</returns>
        public UserDto GetByVisitorId(Guid visitorId)
        {
            // Same pattern as GetByEmployeeId, but keyed on the idVisitors column.
            string strQuery = @"SELECT * FROM Users WHERE deletedAt IS NULL AND idVisitors = @VisitorId";
            return _genericRepository.QueryCustom<UserDto>(strQuery, new { VisitorId = visitorId }).FirstOrDefault();
        }

        /// <summary>
        /// Obtém o papel associado a um utilizador pelo ID do utilizador.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <returns>Objeto RoleDto.</returns>
        public RoleDto GetRoleByUserDto(Guid idUsers)
        {
            // A user can hold several roles. Ordering puts the admin role first and the rest by
            // name, so FirstOrDefault returns the admin role when the user has it, otherwise the
            // alphabetically first role, or null with no active role.
            string strQuery = @"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM Roles AS r
                INNER JOIN UsersRoles AS ur ON ur.idRoles = r.idRoles
                WHERE r.deletedAt IS NULL
                  AND ur.deletedAt IS NULL
                  AND ur.idUsers = @IdUsers
                ORDER BY CASE WHEN r.idRoles = @AdminRoleId THEN 0 ELSE 1 END, r.name";
            return _genericRepository.QueryCustom<RoleDto>(strQuery, new { IdUsers = idUsers, AdminRoleId = AppIdentifiers.idRolesAdmin }).FirstOrDefault();
        }

        /// <summary>
        /// Counts active UsersRoles links between the user and the admin role; any count above zero
        /// means admin. GetTaskManagementListDtoByUser uses it to recheck a caller whose isAdmin
        /// flag was false.
        /// </summary>
        private bool IsUserInAdminRole(Guid idUsers)
        {
            string sql = @"SET DATEFORMAT ymd;
                  SELECT COUNT(1)
                  FROM UsersRoles ur
                  INNER JOIN Roles r ON r.idRoles = ur.idRoles
                  WHERE ur.deletedAt IS NULL
                    AND r.deletedAt IS NULL
                    AND ur.idUsers = @IdUsers
                    AND r.idRoles = @AdminRoleId";
            return _genericRepository.QueryScalar<int>(sql, new { IdUsers = idUsers, AdminRoleId = AppIdentifiers.idRolesAdmin }) > 0;
        }

        /// <summary>
        /// Obtém uma lista de funções associadas a um papel.
        /// </summary>
        /// <param name="idRoles">ID do papel.</param>
        /// <returns>Lista de FunctionDto.</returns>
        public List<FunctionDto> GetFunctionListDto(Guid idRoles)
        {
            string strQuery;
            // Stays null for the admin query, which takes no parameters.
            object param = null;
            // The admin role bypasses FunctionsRoles and gets every active function except those
            // whose names match the four excluded patterns, sorted by name. Any other role gets
            // only the functions linked to it, in no fixed order.
            if (idRoles == AppIdentifiers.idRolesAdmin)
            {
                strQuery = @"
                    SET DATEFORMAT ymd;
                    SELECT *
                    FROM Functions
                    WHERE deletedAt IS NULL
                      AND name NOT LIKE 'APP access%'
                      AND name NOT LIKE 'Funcionário'
                      AND name NOT LIKE 'Gestor'
                      AND name NOT LIKE 'Total'
                    ORDER BY Name";
            }
            else
            {
                strQuery = @"
                    SET DATEFORMAT ymd;
                    SELECT f.*
                    FROM FunctionsRoles AS fr
                    INNER JOIN Functions AS f ON fr.idFunctions = f.idFunctions
                    WHERE fr.deletedAt IS NULL
                      AND f.deletedAt IS NULL
                      AND fr.idRoles = @IdRoles";
                param = new { IdRoles = idRoles };
            }
            return _genericRepository.QueryCustom<FunctionDto>(strQuery, param).ToList();
        }

        /// <summary>
        /// Obtém uma lista de departamentos associados a um utilizador.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <param name="isAdmin">Indica se é administrador.</param>
        /// <returns>Lista de DepartmentDto.</returns>
        public List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string strQuery;
            // Admins get every active department sorted by name. Other users get only the
            // departments linked to them through active UsersDepartment rows.
            if (isAdmin)
            {
                strQuery = @"
                    SELECT *
                    FROM Department
                    WHERE deletedAt IS NULL
                    ORDER BY name";
            }
            else
            {
                strQuery = @$"
                    SELECT d.*
                    FROM Department d
                    JOIN UsersDepartment ud ON d.idDepartment = ud.idDepartment
                    WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                    ORDER BY d.name";
            }

            return _genericRepository.QueryCustom<DepartmentDto>(strQuery).ToList();
        }

        /// <summary>
        /// Obtém uma lista de centros de custo associados a um utilizador.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <param name="isAdmin">Indica se é administrador.</param>
        /// <returns>Lista de CostCenterDto.</returns>
        public List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string strQuery;
            // Same split as the department list: admins see all active cost centers, while others
            // see only those linked through active UsersCostCenter rows.
            if (isAdmin)
            {
                strQuery = @"
                    SELECT *
                    FROM CostCenter
                    WHERE deletedAt IS NULL
                    ORDER BY name";
            }
            else
            {
                strQuery = @$"
                    SELECT cc.*
                    FROM CostCenter cc
                    JOIN UsersCostCenter ucc ON cc.idCostCenter = ucc.idCostCenter
                    WHERE cc.deletedAt IS NULL AND ucc.deletedAt IS NULL AND ucc.idUsers = '{idUsers}'
                    ORDER BY cc.name";
            }
            return _genericRepository.QueryCustom<CostCenterDto>(strQuery).ToList();
        }

        /// <summary>
        /// Obtém uma lista de setores associados a um utilizador.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <returns>Lista de SectorDto.</returns>
        public List<SectorDto> GetSectorListDtoByUser(Guid idUsers)
        {
            // There is no admin branch here, so every caller, admin or not, gets only the sectors
            // linked through active UsersSectors rows.
            string strQuery = @$"
                SET DATEFORMAT ymd;
                SELECT s.*
                FROM Sectors AS s
                JOIN UsersSectors AS us ON s.idSectors = us.idSectors
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = '{idUsers}'
                ORDER BY s.name";
            return _genericRepository.QueryCustom<SectorDto>(strQuery).ToList();
        }

        /// <summary>
        /// Loads all active tasks, task profiles and cost centers, plus the user's own cost centers
        /// for non-admins. It then lets TaskManagementPortalListHelper.FilterPortalTaskList pick
        /// the visible tasks, passing true as the last argument.
        /// </summary>
        public List<TaskManagementDto> GetTaskManagementListDtoByUser(Guid idUsers, bool isAdmin)
        {
            // A false flag is rechecked against the database, so a user holding the admin role is
            // treated as admin even when the caller passed false. A true flag is never rechecked.
            if (!isAdmin)
                isAdmin = IsUserInAdminRole(idUsers);

            // Tasks come sorted by code. The profiles and the full cost-center list are filtered
            // only by soft deletion.
            var allTasks = _genericRepository.QueryCustom<TaskManagementDto>(
                "SET DATEFORMAT ymd; SELECT * FROM TaskManagement WHERE deletedAt IS NULL ORDER BY code").ToList();
            var profiles = _genericRepository.QueryCustom<TaskManagementProfileDto>(
                "SET DATEFORMAT ymd; SELECT * FROM TaskManagementProfile WHERE deletedAt IS NULL").ToList();
            var portalUserCcs = _genericRepository.QueryCustom<CostCenterDto>(
                "SET DATEFORMAT ymd; SELECT * FROM CostCenter WHERE deletedAt IS NULL").ToList();
            // Admins skip the per-user cost-center query and pass an empty list in its place.
            var userCostCenters = isAdmin
                ? new List<CostCenterDto>()
                : _genericRepository.QueryCustom<CostCenterDto>(@"SELECT cc.*
                      FROM CostCenter cc
                      INNER JOIN UsersCostCenter ucc ON ucc.idCostCenter = cc.idCostCenter
                      WHERE cc.deletedAt IS NULL 
                        AND ucc.deletedAt IS NULL 
                        AND ucc.idUsers = @IdUsers", new { IdUsers = idUsers }).ToList();
            return TaskManagementPortalListHelper.FilterPortalTaskList(
                allTasks,
                profiles,
                portalUserCcs,
                isAdmin,
                userCostCenters,
                true);
        }

        /// <summary>
        /// Obtém uma lista de funcionários associados a um utilizador.
        /// </summary>
        /// <param name="idUsers">ID do utilizador.</param>
        /// <param name="isAdmin">Indica se é administrador.</param>
        /// <param name="onlyIsData">Filtra apenas o próprio funcionário.</param>
        /// <param name="idEmployees">ID do funcionário.</param>
        /// <returns>Lista de EmployeeAggregateDto.</returns>
        public List<EmployeeAggregateDto> GetEmployeeListDtoByUser(
            Guid idUsers,
            bool isAdmin,
            bool onlyIsData,
            Guid idEmployees
        )
        {
            string filterIsAdmin;
            // isAdmin is checked before onlyIsData, so it wins when both are true. Admins see
            // employees with typeOfApproval 0, 3 or 4 except the AppIdentifiers.idEmployee record.
            // onlyIsData limits the list to the given idEmployees.
            if (isAdmin)
            {
                filterIsAdmin = $"AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{AppIdentifiers.idEmployee}'";
            }
            else if (onlyIsData)
            {
                filterIsAdmin = $"AND e.idEmployees = '{idEmployees}'";
            }
            else
            {
                // The default filter applies the same typeOfApproval values, then keeps employees
                // in one of the user's active departments, direct subordinates of idEmployees in
                // EmployeeSuperior, or idEmployees itself.
                filterIsAdmin = $@"AND e.typeOfApproval IN (0, 3, 4)
                    AND (
                        e.idDepartment IN (SELECT idDepartment FROM UsersDepartment WHERE deletedAt IS NULL AND idUsers = '{idUsers}')
                        OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployees}')
                        OR e.idEmployees = '{idEmployees}'
                    ) ";
            }
            // One timestamp string is taken once and reused in every date window below, so the
            // profile, automatic-scale and scale-service checks all test the same instant.
            string nowParamEmp = DateTimeHelper.DateTimeNowToString();
            // Empty Split1 to Split4 columns mark where each table's columns begin, so the row can
            // be cut into five objects. Inner joins drop employees without a matching department
            // or city. Each OUTER APPLY keeps the employee when nothing matches. The profile block
            // takes one profile whose dataInit to dataEnd span covers now. HasAutomaticScale is 1
            // only when an AiEmployeeParameters row is open at now. ScaleServiceName comes from
            // the latest scale service covering now, otherwise an empty string.
            string strQuery = @"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*, '' AS Split2, c.*, '' AS Split3, p.*, '' AS Split4,
                       CAST(CASE WHEN ai.idEmployee IS NOT NULL THEN 1 ELSE 0 END AS bit) AS HasAutomaticScale,
                       ISNULL(ss.Name, '') AS ScaleServiceName
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN City c ON e.city = c.idCity
                OUTER APPLY (
                    SELECT TOP 1 ep.idProfile
                    FROM EmployeeProfile ep
                    WHERE ep.deletedAt IS NULL 
                      AND ep.idEmployee = e.idEmployees
                      AND '" + nowParamEmp + @"' BETWEEN ep.dataInit AND ep.dataEnd
                      AND EXISTS (SELECT 1 FROM Profile p2 WHERE p2.idProfile = ep.idProfile AND p2.deletedAt IS NULL)
                ) ep
                LEFT JOIN Profile p ON p.idProfile = ep.idProfile AND p.deletedAt IS NULL
                OUTER APPLY (
                    SELECT TOP 1 a.idEmployee
                    FROM AiEmployeeParameters a
                    WHERE a.deletedAt IS NULL
                      AND a.idEmployee = e.idEmployees
                      AND a.startDate <= '" + nowParamEmp + @"'
                      AND (a.endDate IS NULL OR a.endDate >= '" + nowParamEmp + @"')
                    ORDER BY a.startDate DESC
                ) ai
                OUTER APPLY (
                    SELECT TOP 1 s.name AS Name
                    FROM EmployeesScalesServices es
                    INNER JOIN ScalesServices s ON s.id_ScalesServices = es.id_ScalesServices AND s.deletedAt IS NULL
                    WHERE es.deletedAt IS NULL
                      AND es.idEmployees = e.idEmployees
                      AND '" + nowParamEmp + @"' BETWEEN es.startDate AND es.endDate
                    ORDER BY es.startDate DESC
                ) ss

                WHERE e.deletedAt IS NULL " + filterIsAdmin + @"
                ORDER BY e.number;";

            // objects holds the five parts in the order of the type array. Null profile or scale
            // parts are replaced by an empty ProfileDto and a default EmployeeListScaleInfo,
            // giving false and an empty name.
            return _genericRepository.QueryMultipleObjects<EmployeeAggregateDto>(
                strQuery,
                new[] { typeof(EmployeeDto), typeof(DepartmentDto), typeof(CityDto), typeof(ProfileDto), typeof(EmployeeListScaleInfo) },
                objects => new EmployeeAggregateDto
                {
                    Employee = (EmployeeDto)objects[0],
                    Department = (DepartmentDto)objects[1],
                    City = (CityDto)objects[2],
                    Profile = (ProfileDto)objects[3] ?? new ProfileDto(),
                    HasAutomaticScale = ((EmployeeListScaleInfo)objects[4] ?? new EmployeeListScaleInfo()).HasAutomaticScale,
                    ScaleServiceName = ((EmployeeListScaleInfo)objects[4] ?? new EmployeeListScaleInfo()).ScaleServiceName ?? string.Empty
                },
                splitOn: "Split1,Split2,Split3,Split4"
            ).ToList();
        }

        /// <summary>
        /// Obtém uma lista de utilizadores com os seus respetivos papéis.
        /// </summary>
        /// <returns>Lista de UserWithRoleDto.</returns>
        public List<UserWithRoleDto> GetUserWithRoleListDto()
        {
            // Inner joins return one row per active user-role link, so a user with two roles
            // appears twice and a user with no active role does not appear. The list has no ORDER
            // BY.
            string strQuery = @"
                SET DATEFORMAT ymd;
                SELECT u.*, '' AS Split1, r.*
                FROM Users u
                JOIN UsersRoles ur ON u.idUsers = ur.idUsers
                JOIN Roles r ON ur.idRoles = r.idRoles
                WHERE u.deletedAt IS NULL AND ur.deletedAt IS NULL AND r.deletedAt IS NULL ";
            // Split1 separates the user columns from the role columns, and each row becomes one
            // UserWithRoleDto.
            return _genericRepository.QueryMultipleObjects<UserWithRoleDto>(
                strQuery,
                new[] { typeof(UserDto), typeof(RoleDto) },
                objects => new UserWithRoleDto
                {
                    User = (UserDto)objects[0],
                    Role = (RoleDto)objects[1]
                },
                splitOn: "Split1"
            ).ToList();
        }

        /// <summary>
        /// Counts active users whose linked employee is active, enabled and has typeOfApproval 0, 3
        /// or 4. The inner join leaves out users with no employee link.
        /// </summary>
        public int GetUsersCount()
        {
            string strQuery = @"SET DATEFORMAT ymd
            SELECT COUNT(*)
            FROM Users as u
            JOIN Employees as e ON e.idEmployees = u.idEmployees
            WHERE  u.deletedAt IS NULL AND e.deletedAt IS NULL AND u.active = 1 
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4) ";
            // Reading the count as a nullable int lets a null result fall back to 0.
            return _genericRepository.QueryScalar<int?>(strQuery) ?? 0;
        }
    }
}
