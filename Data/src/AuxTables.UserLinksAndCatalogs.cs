/*
 * Data-access methods for users and their links to departments, cost centers, devices, roles and
 * functions, and for simple catalogs such as skills, contracts, career functions, aptitude exams,
 * operational requirements, profiles and task management records. Most methods build a SQL Server
 * statement as a string, pass text arguments through EscapeSqlValue, and hand it to GetFromDB,
 * GetFromDBDataTable or ExecuteScalar from the base class. Statements start with SET DATEFORMAT
 * ymd so that the yyyy-MM-dd HH:mm:ss timestamps produced by Conversions are read as
 * year-month-day. Deletes are soft: they stamp deletedAt with the current time, and most reads
 * keep only rows whose deletedAt IS NULL. GetAllUsers combines GetUserRoles, getUserDepartments
 * and getIdEmployee to narrow the user list for non-admin callers.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        /// <summary>
        /// Looks up non-deleted users joined to their non-deleted employee, matching the single
        /// argument against both usernameAD and username, so an Active Directory name and a local
        /// username resolve through the same call. A user whose idEmployees has no matching
        /// Employees row is not returned, because the join condition sits in the WHERE clause.
        /// </summary>
        public DataTable GetUsers(string username)
        {
            // The same escaped value fills both {0} placeholders, so one EscapeSqlValue call
            // covers both comparisons; the employee's enable flag and contact fields come back
            // alongside the user flags.
            string strSql = string.Format(@"SET DATEFORMAT ymd SELECT u.[idUsers], u.[name], u.[email], u.[username], u.[password], u.[active], u.[phone], u.[idEmployees], u.[usernameAD], u.automaticApproval, u.changePasswordNextLogin, u.adminApproval, u.need2FA, e.enable, e.companyMobilePhone, e.companyEmail, e.personalMobilePhone, e.personalEmail, u.allReasonsAvailable, u.allSectorsAvailable, u.allowCloseTasks, u.allScalesAvailable, u.showAllTasks, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements FROM Users u, Employees e WHERE u.deletedAt IS NULL AND e.deletedAt IS NULL AND e.idEmployees = u.idEmployees AND (u.usernameAD = '{0}' OR u.username = '{0}') ", EscapeSqlValue(username));

            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Same column list and soft-delete filters as GetUsers, but keyed on idUsers; the id is
        /// compared as quoted text, so a value that is not an existing id simply matches no rows.
        /// </summary>
        public DataTable GetUsersByIdUser(string idUser)
        {
            string strSql = string.Format(@"SET DATEFORMAT ymd SELECT u.[idUsers], u.[name], u.[email], u.[username], u.[password], u.[active], u.[phone], u.[idEmployees], u.[usernameAD], u.automaticApproval, u.changePasswordNextLogin, u.adminApproval, u.need2FA, e.enable, e.companyMobilePhone, e.companyEmail, e.personalMobilePhone, e.personalEmail, u.allReasonsAvailable, u.allSectorsAvailable, u.allowCloseTasks, u.allScalesAvailable, u.showAllTasks, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements FROM Users u, Employees e WHERE u.deletedAt IS NULL AND e.deletedAt IS NULL AND e.idEmployees = u.idEmployees AND (u.idUsers = '{0}') ", EscapeSqlValue(idUser));

            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Returns the users visible to idUser. An admin sees all non-deleted users except one
        /// fixed id. Anyone else is limited by their departments, or by themselves plus their
        /// direct subordinates when they have no departments. Null is returned, after logging, when
        /// the department lookup yields no table at all.
        /// </summary>
        public DataTable GetAllUsers(string idUser)
        {
            // Get  user screen permissions
            bool isAdmin = false;
            DataTable dtUserRoles = GetUserRoles(idUser);
            // Only the first role row is checked, and only the stored id is lowercased, so a match
            // also needs AppIdentifiers.idRolesAdmin.ToString() to be lowercase. GetUserRoles has
            // no ORDER BY, so for a user with several roles, the order the database returns
            // decides which role is tested.
            if (dtUserRoles != null && dtUserRoles.Rows.Count > 0 && dtUserRoles.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
            {
                isAdmin = true;
            }

            // The employee name is aliased as employeeName so it does not collide with u.name, and
            // the idUsers <> filter removes that one fixed account from every result of this
            // method, for admins and non-admins alike.
            string strSql = @"SET DATEFORMAT ymd SELECT u.idUsers, u.name, u.email, u.username, u.password, u.active, u.phone, u.idEmployees, u.usernameAD, u.automaticApproval, u.changePasswordNextLogin, u.adminApproval, u.need2FA, u.allReasonsAvailable, u.allSectorsAvailable, u.allowCloseTasks, u.allScalesAvailable, u.showAllTasks, e.name as employeeName, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements FROM Users as u, Employees as e WHERE e.idEmployees = u.idEmployees AND u.deletedAt IS NULL AND e.deletedAt IS NULL AND u.idUsers <> '4a4ba34f-3395-4544-843c-db227dd9c1fc' ";

            if (!isAdmin)
            {
                // A DataSet with no tables is treated as a failed lookup and ends the method with
                // null. A table with zero rows means the user has no departments, and the method
                // falls through to the hierarchy filter below.
                DataSet dsUserDepartments = getUserDepartments(idUser);
                if (dsUserDepartments.Tables.Count != 0)
                {
                    // The employee id is fetched once and used by both branches;
                    // Parameters.AddUserDepartmentsPermissions receives the department rows, the
                    // employee alias "e" and this id, and its return value replaces the query.
                    string idEmployee = getIdEmployee(idUser);
                    if (dsUserDepartments.Tables[0].Rows.Count != 0)
                    {
                        strSql = Parameters.AddUserDepartmentsPermissions(strSql, dsUserDepartments.Tables[0], "e", idEmployee);
                    }
                    else
                    {
                        // Without departments the user sees their own employee plus the employees
                        // listed in EmployeeSuperior with them as idEmployeesSuperior; the
                        // subquery is not recursive, so only one level of subordinates is
                        // included.
                        strSql += $@" AND (e.idEmployees = '{EscapeSqlValue(idEmployee)}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{EscapeSqlValue(idEmployee)}')) ";
                    }
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Chooses its WHERE clause by which arguments are non-empty, in priority order: idUsers
        /// first, then login together with password, then login alone. With none of them it returns
        /// null without querying. Example: GetUserData(login: "user1") matches username or
        /// usernameAD, while GetUserData(login: "user1", password: "x") matches username only, plus
        /// the hashed password.
        /// </summary>
        public DataTable GetUserData(string idUsers = "", string login = "", string password = "")
        {
            string strSql;
            if (!string.IsNullOrEmpty(idUsers))
            {
                strSql = "SET DATEFORMAT ymd SELECT * FROM Users WHERE deletedAt IS NULL AND idUsers = '" + EscapeSqlValue(idUsers) + "' ";
            }
            else if (!string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password))
            {
                // The password is passed through Conversions.GetMd5Hash before escaping, so the
                // Users.password column is compared against the hash string, not against the text
                // the caller supplied.
                strSql = "SET DATEFORMAT ymd SELECT * FROM Users WHERE deletedAt IS NULL AND password = '" +
                         EscapeSqlValue(Conversions.GetMd5Hash(password)) + "' AND (username = '" + EscapeSqlValue(login) + "')";
            }
            else if (!string.IsNullOrEmpty(login))
            {
                // With a login but no password, the query matches on either username or
                // usernameAD, which is the same either-name rule GetUsers uses.
                strSql = "SET DATEFORMAT ymd SELECT * FROM Users WHERE deletedAt IS NULL AND (username = '" + EscapeSqlValue(login) +
                         "' OR usernameAD = '" + EscapeSqlValue(login) + "') ";
            }
            else
            {
                return null;
            }

            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Inserts one user–department link with a fresh Guid key and the current time as
        /// createdAt, and returns whatever ExecuteScalar returns. The statement does not look for
        /// an existing active link, so a second call for the same pair adds another row unless the
        /// database rejects it.
        /// </summary>
        public int addUsersDepartment(string idUser, string idDepartment)
        {
            string idUsersDepartment = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [UsersDepartment] (idUsersDepartment, idUsers, idDepartment, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                idUsersDepartment, EscapeSqlValue(idUser), EscapeSqlValue(idDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// The argument is matched against the idUsers column, not idUsersDepartment. The call
        /// therefore soft-deletes every active department link of that user in one statement; links
        /// that are already deleted keep their original deletedAt.
        /// </summary>
        public int delUsersDepartment(string idUsersDepartment)
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd UPDATE UsersDepartment SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'",
                EscapeSqlValue(idUsersDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// Returns the user's active department links joined to the department name. A link whose
        /// department is soft-deleted is dropped by the d.deletedAt filter. GetAllUsers passes
        /// Tables[0] of this result to Parameters.AddUserDepartmentsPermissions.
        /// </summary>
        public DataSet getUserDepartments(string idUsers)
        {
            string strSql =
                "SET DATEFORMAT ymd SELECT ud.[idDepartment], d.[name] FROM UsersDepartment ud JOIN Department d ON ud.idDepartment = d.idDepartment WHERE ud.deletedAt IS NULL AND d.deletedAt IS NULL AND ud.idUsers = '" +
                EscapeSqlValue(idUsers) + "'";
            return GetFromDB(strSql);
        }

        /// <summary>
        /// Same pattern as addUsersDepartment for the UsersCostCenter table: a new Guid key,
        /// escaped ids, createdAt set to now, and ExecuteScalar's result passed through to the
        /// caller.
        /// </summary>
        public int addUsersCostCenter(string idUser, string idCostCenter)
        {
            string idUsersCostCenter = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [UsersCostCenter] (idUsersCostCenter, idUsers, idCostCenter, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                idUsersCostCenter, EscapeSqlValue(idUser), EscapeSqlValue(idCostCenter), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// Soft-deletes every active cost-center link of the user at once. The timestamp goes to
        /// {1}, which appears before {0} in the text, so the two arguments must stay in this order.
        /// </summary>
        public int deleteUsersCostCenter(string idUsers)
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd UPDATE UsersCostCenter SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'",
                EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// Returns the DataSet when it holds at least one table, otherwise logs the query at Info
        /// level and returns null. A table with zero rows still counts as success, so a user with
        /// no cost centers gets an empty table, not null.
        /// </summary>
        public DataSet getUsersCostCenter(string idUsers)
        {
            string strSql = string.Format(
                "SET DATEFORMAT ymd SELECT [idCostCenter] FROM UsersCostCenter WHERE deletedAt IS NULL AND idUsers = '{0}' ",
                EscapeSqlValue(idUsers));

            DataSet ds = GetFromDB(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds;
            }

            AppLog.Log.Info(strSql);
            return null;
        }

        /// <summary>
        /// Adds a UsersDevices link with a new Guid and a createdAt of now, returning
        /// ExecuteScalar's result; like the other link inserts, it does not check for duplicates.
        /// </summary>
        public int addUsersDevices(string idUser, string idDevices)
        {
            string idUsersDevices = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [UsersDevices] (idUsersDevices, idUsers, idDevices, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                idUsersDevices, EscapeSqlValue(idUser), EscapeSqlValue(idDevices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// Soft-deletes all active device links of the user in a single UPDATE, stamping each with
        /// the same current timestamp.
        /// </summary>
        public int deleteUsersDevices(string idUsers)
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd UPDATE UsersDevices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'",
                EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(strSql);
        }

        /// <summary>
        /// Joins the links to Devices to add the device name and ipAddress. Only the link's
        /// deletedAt is filtered, so a device row that is itself soft-deleted still appears while
        /// its link is active. Null is returned, after two Info log lines, only when no table comes
        /// back.
        /// </summary>
        public DataSet getUsersDevices(string idUsers)
        {
            string strSql = string.Format(
                "SET DATEFORMAT ymd SELECT ud.[idDevices], d.name, d.ipAddress FROM UsersDevices ud, Devices d WHERE ud.deletedAt IS NULL AND ud.idUsers = '{0}' AND ud.idDevices = d.idDevices ",
                EscapeSqlValue(idUsers));

            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds;
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Info("Error getting user departments.");
            return null;
        }

        /// <summary>
        /// Fills the SQL_GET_USER_FUNCTIONS template with the escaped user id as {0}. A DataSet
        /// with at least one table is returned as is; otherwise the query is logged at Info, an
        /// error naming the user is logged at Error, and null is returned.
        /// </summary>
        public DataSet GetUserFunctions(string idUser)
        {
            var strSql = string.Format(SQL_GET_USER_FUNCTIONS, EscapeSqlValue(idUser));

            var ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds;
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error get user(" + idUser + ") Functions!");
            return null;
        }

        /// <summary>
        /// Returns the full Roles rows for the user's active UsersRoles links, skipping
        /// soft-deleted roles and links; the trailing semicolon ends the single SELECT and changes
        /// nothing in the result.
        /// </summary>
        public DataTable GetUserRoles(string idUser)
        {
            string strSql = string.Format("SET DATEFORMAT ymd SELECT r.* FROM Roles as r, UsersRoles as ur WHERE r.deletedAt IS NULL AND ur.deletedAt IS NULL AND ur.idRoles = r.idRoles AND ur.idUsers = '{0}';", EscapeSqlValue(idUser));
            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Fills SQL_INSERT_UsersRoles with the new Guid, the escaped user id, the escaped role id
        /// and the timestamp as {0} to {3}. ExecuteScalar's result is discarded, and 0 is returned
        /// whenever the method completes.
        /// </summary>
        public int addUserRoles(string idUser, string idRole)
        {
            string idUsersRoles = Guid.NewGuid().ToString();
            string strSql = string.Format(SQL_INSERT_UsersRoles, idUsersRoles, EscapeSqlValue(idUser), EscapeSqlValue(idRole), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Same shape as addUserRoles, using SQL_INSERT_UsersFunctions with the new id, user id,
        /// function id and timestamp as {0} to {3}. It returns 0 regardless of what the database
        /// reports.
        /// </summary>
        public int AddUserFunctions(string idUsers, string idFunctions)
        {
            string idUsersFunctions = Guid.NewGuid().ToString();
            string strSql = string.Format(SQL_INSERT_UsersFunctions, idUsersFunctions, EscapeSqlValue(idUsers), EscapeSqlValue(idFunctions), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Passes the escaped user id as {0} and the current timestamp as {1} to
        /// SQL_DEL_UsersRoles, and returns 0 whatever the outcome.
        /// </summary>
        public int delUserRoles(string idUsers)
        {
            string strSql = string.Format(SQL_DEL_UsersRoles, EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Same as delUserRoles but with the SQL_DEL_UsersFunctions template; the return value
        /// carries no information about affected rows.
        /// </summary>
        public int DelUserFunctions(string idUsers)
        {
            string strSql = string.Format(SQL_DEL_UsersFunctions, EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Deletes all user roles
        /// </summary>
        public int DelAllUserRoles(string idUser)
        {
            string sSql;

            // The statement is written inline rather than taken from a template: every UsersRoles
            // row of the user that has deletedAt IS NULL gets the current timestamp, and rows that
            // are already deleted keep theirs.
            sSql = "SET DATEFORMAT ymd UPDATE UsersRoles SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";
            string strSql = string.Format(sSql, EscapeSqlValue(idUser), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Inserts a Skill row with a new Guid and createdAt. The generated id is not handed back;
        /// the method returns 0.
        /// </summary>
        public int addSkills(string name)
        {
            string idSkill = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [Skill] (idSkill, name, createdAt) VALUES ('{0}', '{1}', '{2}');",
                idSkill, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Renames a skill and stamps updatedAt. The WHERE clause has no deletedAt filter, so a
        /// soft-deleted skill is renamed too. Placeholder order is {0} name, {1} id, {2} timestamp,
        /// matching the argument list.
        /// </summary>
        public int changeSkills(string idSkills, string name)
        {
            string strSql = string.Format(
                "SET DATEFORMAT ymd UPDATE [Skill] SET name = '{0}', updatedAt = '{2}' WHERE idSkill = '{1}'",
                EscapeSqlValue(name), EscapeSqlValue(idSkills), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Stamps deletedAt only if the skill is still active, so repeating the call leaves the
        /// first deletion time in place.
        /// </summary>
        public int delSkills(string idSkills)
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd UPDATE Skill SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idSkill = '{0}'",
                EscapeSqlValue(idSkills), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable GetAllSkills()
        {
            // Lists non-deleted skills as id and name, sorted by name.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idSkill], [name] FROM Skill WHERE deletedAt IS NULL ORDER BY Name");
        }

        public DataTable GetAllProfessionalCategories()
        {
            // Lists non-deleted professional categories as id and name, sorted by name; this file
            // has no insert or update counterpart for them.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idProfessionalCategory], [name] FROM ProfessionalCategory WHERE deletedAt IS NULL ORDER BY Name");
        }


        /// <summary>
        /// Fills SQL_INSERT_Contracts with {0} the new id, {1} the escaped name and {2} the
        /// timestamp; it returns 0 regardless of the database result.
        /// </summary>
        public int addContracts(string name)
        {
            string idContract = Guid.NewGuid().ToString();
            string strSql = string.Format(SQL_INSERT_Contracts,
                idContract, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Fills SQL_UPDATE_Contracts with the name first and the id second, then the timestamp, so
        /// the template's placeholders must follow that order.
        /// </summary>
        public int changeContracts(string idContracts, string name)
        {

            string strSql = string.Format(SQL_UPDATE_Contracts,
                EscapeSqlValue(name), EscapeSqlValue(idContracts), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Passes the escaped contract id as {0} and now as {1} to SQL_DEL_Contracts; it returns 0.
        /// </summary>
        public int delContracts(string idContracts)
        {

            string strSql = string.Format(SQL_DEL_Contracts,
                EscapeSqlValue(idContracts), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable GetAllContracts()
        {
            // Lists non-deleted contracts as id and name, sorted by name.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idContract], [name] FROM Contracts WHERE deletedAt IS NULL ORDER BY Name");
        }

        /// <summary>
        /// Unlike the other catalog inserts, this method reports success. It returns the new Guid
        /// string only when ExecuteScalar gives a value greater than zero, and otherwise returns
        /// the string "-1". The code is passed as {3}, after the timestamp at {2}.
        /// </summary>
        public string addCareerFunctions(string name, string code)
        {
            string idCareerFunctions = Guid.NewGuid().ToString();
            string strSql = string.Format(SQL_INSERT_CareerFunctions,
                idCareerFunctions, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(code));

            if (ExecuteScalar(strSql) > 0) return idCareerFunctions;

            return "-1";
        }

        public int changeCareerFunctions(string idCareerFunctions, string name)
        {

            // Passes the name as {0}, the id as {1} and the timestamp as {2} to
            // SQL_UPDATE_CareerFunctions; only the name is changed, and the code stays as it was.
            string strSql = string.Format(SQL_UPDATE_CareerFunctions,
                EscapeSqlValue(name), EscapeSqlValue(idCareerFunctions), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public int delCareerFunctions(string idCareerFunctions)
        {

            // Passes the id as {0} and now as {1} to SQL_DEL_CareerFunctions and returns 0.
            string strSql = string.Format(SQL_DEL_CareerFunctions,
                EscapeSqlValue(idCareerFunctions), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));


            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable GetAllCareerFunctions()
        {
            // Lists non-deleted career functions as id and name only; the code column is not
            // included here.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idCareerFunction], [name] FROM CareerFunction WHERE deletedAt IS NULL ORDER BY Name");
        }

        /// <summary>
        /// Returns only idCareerFunction of the first matching row. If several active rows share a
        /// code, ORDER BY Name makes the one whose name sorts first win. When nothing matches, or
        /// no table comes back, it logs the query and an error and returns null, so null means not
        /// found.
        /// </summary>
        public string GetCareerFunctionsByCode(string code)
        {
            string strSql = string.Format("SET DATEFORMAT ymd SELECT [idCareerFunction], [name], [code] FROM CareerFunction WHERE deletedAt IS NULL AND code = '{0}' ORDER BY Name", EscapeSqlValue(code));

            var ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["idCareerFunction"].ToString();
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error selecting CareerFunctions!");
            return null;
        }

        /// <summary>
        /// Same lookup keyed on name. Because the rows are sorted by that same name, the query does
        /// not fix which of several same-named rows comes first.
        /// </summary>
        public string GetCareerFunctionsByName(string name)
        {
            string strSql = string.Format("SET DATEFORMAT ymd SELECT [idCareerFunction], [name], [code] FROM CareerFunction WHERE deletedAt IS NULL AND name = '{0}' ORDER BY Name", EscapeSqlValue(name));

            var ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["idCareerFunction"].ToString();
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error selecting CareerFunctions!");
            return null;
        }

        /// <summary>
        /// Inserts an AptitudeExams row with a new Guid and createdAt; the id is not returned.
        /// </summary>
        public int addAptitudeExams(string name)
        {
            string idAptitudeExams = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [AptitudeExams] (idAptitudeExams, name, createdAt) VALUES ('{0}', '{1}', '{2}');",
                idAptitudeExams, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Renames an aptitude exam and stamps updatedAt; with no deletedAt filter, a soft-deleted
        /// exam is renamed too.
        /// </summary>
        public int changeAptitudeExams(string idAptitudeExams, string name)
        {
            string strSql = string.Format(
                "SET DATEFORMAT ymd UPDATE [AptitudeExams] SET name = '{0}', updatedAt = '{2}' WHERE idAptitudeExams = '{1}'",
                EscapeSqlValue(name), EscapeSqlValue(idAptitudeExams), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Stamps deletedAt only on an exam that is still active, so a repeated call keeps the
        /// first deletion time.
        /// </summary>
        public int delAptitudeExams(string idAptitudeExams)
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd UPDATE AptitudeExams SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAptitudeExams = '{0}'",
                EscapeSqlValue(idAptitudeExams), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable GetAllAptitudeExams()
        {
            // Lists non-deleted aptitude exams as id and name, sorted by name.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idAptitudeExams], [name] FROM AptitudeExams WHERE deletedAt IS NULL ORDER BY Name");
        }

        /// <summary>
        /// Fills SQL_INSERT_OperationalRequirements with the new id, the escaped name and the
        /// timestamp, and returns 0.
        /// </summary>
        public int addOperationalRequirements(string name)
        {
            string idOperationalRequirements = Guid.NewGuid().ToString();
            string strSql = string.Format(SQL_INSERT_OperationalRequirements,
                idOperationalRequirements, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql); ;
            return 0;
        }

        public int changeOperationalRequirements(string idOperationalRequirements, string name)
        {
            // Passes the name as {0}, the id as {1} and the timestamp as {2} to
            // SQL_UPDATE_OperationalRequirements.
            string strSql = string.Format(SQL_UPDATE_OperationalRequirements,
                EscapeSqlValue(name), EscapeSqlValue(idOperationalRequirements), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql);
            return 0;
        }

        public int delOperationalRequirements(string idOperationalRequirements)
        {
            // Passes the id as {0} and now as {1} to SQL_DEL_OperationalRequirements and returns
            // 0.
            string strSql = string.Format(SQL_DEL_OperationalRequirements,
                EscapeSqlValue(idOperationalRequirements), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable GetAllOperationalRequirements()
        {
            // Lists non-deleted operational requirements as id and name, sorted by name.
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT [idOperationalRequirements], [name] FROM OperationalRequirements WHERE deletedAt IS NULL ORDER BY Name");
        }

        public DataTable GetOperationalRequirementsById(string idOperationalRequirements)
        {
            // Returns every column of one non-deleted requirement; an unknown or deleted id
            // matches no rows.
            string strSql = string.Format("SET DATEFORMAT ymd SELECT * FROM OperationalRequirements WHERE idOperationalRequirements = '{0}' AND deletedAt IS NULL", EscapeSqlValue(idOperationalRequirements));
            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// ISNULL turns missing code and css values into empty strings, so those two columns carry
        /// text in every row. idFather is returned unchanged. Null comes back, after logging, only
        /// when no table is returned.
        /// </summary>
        public DataSet getAllDepartmentsToMobile()
        {
            string strSql =
                "SET DATEFORMAT ymd SELECT [idDepartment], [idFather], [name], [description], ISNULL([code], '') as code, ISNULL([css], '') as css FROM Department WHERE deletedAt IS NULL ORDER BY name";

            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds;
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error Select Departments!");
            return null;
        }

        /// <summary>
        /// Runs the caller's SQL as given; nothing is escaped or prefixed here. It returns the
        /// first table. Both failure paths, no table or an exception, log the query and return an
        /// empty DataTable instead of null, so callers cannot tell a failed query from one that
        /// found no rows.
        /// </summary>
        public DataTable SelectQuery(string strSql)
        {
            try
            {
                DataSet ds = GetFromDB(strSql);

                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }

                AppLog.Log.Info(strSql);
                AppLog.Log.Error("Error getting employee all profiles!");
                return new DataTable();
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(strSql);
                AppLog.Log.Error("Error getting employee all profiles!", ex);
                return new DataTable();
            }
        }

        public int InsertQuery(string cmdText)
        {
            // Executes the given text and returns 1 whether or not any row was affected; there is
            // no try block, so any exception from ExecuteScalar reaches the caller.
            ExecuteScalar(cmdText);
            return 1;
        }

        public int UpateQuery(string cmdText)
        {
            // Same body as InsertQuery; only the name tells the two apart.
            ExecuteScalar(cmdText);
            return 1;
        }

        public int DeleteQuery(string cmdText)
        {
            // Same body as InsertQuery and UpateQuery; the fixed 1 says nothing about deleted
            // rows.
            ExecuteScalar(cmdText);
            return 1;
        }

        /// <summary>
        /// Returns the first table of SQL_Get_PROFILE_BY_ID filled with the escaped id, or null
        /// after logging when no table comes back. An id with no profile yields an empty table, not
        /// null.
        /// </summary>
        public DataTable GetProfilebyID(string IdProfile)
        {
            string strSql = string.Format(SQL_Get_PROFILE_BY_ID, EscapeSqlValue(IdProfile));

            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        public DataTable GetProfilebyCode(string code)
        {
            // Selects only idProfile, name, description and workType from non-deleted profiles
            // with the code; several matches all come back, in no set order.
            string strSql = string.Format("SET DATEFORMAT ymd SELECT idProfile, name, description, workType FROM Profile WHERE deletedAt IS NULL AND code = '{0}'", EscapeSqlValue(code));

            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        public DataTable GetProfileByName(string name)
        {
            // Same as GetProfilebyCode but matched on name; the caller decides what to do with
            // duplicates.
            string strSql = string.Format("SET DATEFORMAT ymd SELECT idProfile, name, description, workType FROM Profile WHERE deletedAt IS NULL AND name = '{0}'", EscapeSqlValue(name));

            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        /// <summary>
        /// Fills SQL_INSERT_TaskManagementProfile with a new Guid, the escaped name and the
        /// timestamp, and returns 0; the generated id is not handed back.
        /// </summary>
        public int addTaskManagementProfile(string name)
        {
            string id = Guid.NewGuid().ToString();
            string strSql = String.Format(SQL_INSERT_TaskManagementProfile,
                id, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSql);;
            return 0;
        }

        public int changeTaskManagementProfile(string idTaskManagementProfile, string name)
        {

            // Passes the name as {0}, the id as {1} and the timestamp as {2} to
            // SQL_UPDATE_TaskManagementProfile.
            string strSql = String.Format(SQL_UPDATE_TaskManagementProfile,
                EscapeSqlValue(name), EscapeSqlValue(idTaskManagementProfile), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public int deleteTaskManagementProfile(string idTaskManagementProfile)
        {

            // Passes the id as {0} and now as {1} to SQL_DEL_TaskManagementProfile and returns 0.
            string strSql = string.Format(SQL_DEL_TaskManagementProfile,
                EscapeSqlValue(idTaskManagementProfile), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable getAllTaskManagementProfile()
        {
            // Returns only id and name of non-deleted profiles, sorted by name.
            string strSql = "SET DATEFORMAT ymd SELECT [idTaskManagementProfile], [name] FROM TaskManagementProfile WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(strSql);
        }

        public DataTable getTaskManagementProfileById(string idTaskManagementProfile)
        {
            // Returns every column of one non-deleted profile; the lowercase SET dateformat is
            // read by T-SQL the same as the uppercase form.
            string strSql = string.Format("SET dateformat ymd SELECT * FROM TaskManagementProfile WHERE idTaskManagementProfile = '{0}' AND deletedAt IS NULL ", EscapeSqlValue(idTaskManagementProfile));
            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Inserts a TaskManagementUnits row with a new Guid and createdAt, returning 0 rather than
        /// the id.
        /// </summary>
        public int addTaskManagementUnits(string name)
        {
            string idTaskManagementUnits = Guid.NewGuid().ToString();
            string strSql = string.Format(
                @"SET DATEFORMAT ymd INSERT INTO [TaskManagementUnits] (idTaskManagementUnits, name, createdAt) VALUES ('{0}', '{1}', '{2}');",
                idTaskManagementUnits, EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public int changeTaskManagementUnits(string idTaskManagementUnits, string name)
        {
            // Renames a unit and stamps updatedAt without a deletedAt filter, so soft-deleted
            // units are renamed too.
            string strSql = string.Format(
                "SET DATEFORMAT ymd UPDATE [TaskManagementUnits] SET name = '{0}', updatedAt = '{2}' WHERE idTaskManagementUnits = '{1}'",
                EscapeSqlValue(name), EscapeSqlValue(idTaskManagementUnits), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public int deleteTaskManagementUnits(string idTaskManagementUnits)
        {
            // Stamps deletedAt only on a unit that is still active.
            string strSql = string.Format(@"SET DATEFORMAT ymd UPDATE TaskManagementUnits SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idTaskManagementUnits = '{0}'",
                EscapeSqlValue(idTaskManagementUnits), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        public DataTable getAllTaskManagementUnits() 
        {
            // Returns all columns of non-deleted units, with no ORDER BY, unlike the sorted
            // catalog lists above.
            string strSql = "SET dateformat ymd SELECT * FROM TaskManagementUnits WHERE deletedAt IS NULL ";
            return GetFromDBDataTable(strSql);
        }

        public DataTable getTaskManagementUnitsById(string idTaskManagementUnits) 
        {
            // Returns every column of one non-deleted unit, or no rows when the id is unknown or
            // deleted.
            string strSql = string.Format("SET dateformat ymd SELECT * FROM TaskManagementUnits WHERE idTaskManagementUnits = '{0}' AND deletedAt IS NULL ", EscapeSqlValue(idTaskManagementUnits));
            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Inserts one production record and returns its new Guid whatever ExecuteScalar reports,
        /// so a returned id does not by itself show that the row was written. Start and end dates
        /// use Conversions.DateTimeToString with the same pattern as createdAt, and
        /// countToPackageHours is stored through Conversions.BoolToInt.
        /// </summary>
        public string addTaskManagementProduction(string idTaskManagement, string idTaskManagementUnits, string idEmployees, DateTime startDate, DateTime endDate, double quantity, double average, double numberMinutes, double indexProduction, double packageHours, double waste, bool countToPackageHours, string observations) 
        {
            string idTaskManagementProduction = Guid.NewGuid().ToString();
            // The fifteen values fill {0} to {14} in column order, with createdAt at {7} between
            // quantity and average. Numbers are written with ToString and a comma-to-dot swap, so
            // under a comma-decimal culture 12.5 becomes "12,5" and then "12.5". Numeric values
            // are inserted as quoted strings, which the database converts.
            string strSql = string.Format(
                @"SET DATEFORMAT ymd 
            INSERT INTO [TaskManagementProduction] (idTaskManagementProduction, idTaskManagement, idTaskManagementUnits, idEmployees, startDate, endDate, quantity, createdAt, average, numberMinutes, indexProduction, packageHours, waste, countToPackageHours, observations) 
            VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}');",
                idTaskManagementProduction, EscapeSqlValue(idTaskManagement), EscapeSqlValue(idTaskManagementUnits), EscapeSqlValue(idEmployees), Conversions.DateTimeToString(startDate,"yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), quantity.ToString().Replace(",","."), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), average.ToString().Replace(",","."), numberMinutes.ToString().Replace(",","."), indexProduction.ToString().Replace(",","."), packageHours.ToString().Replace(",","."), waste.ToString().Replace(",","."), Conversions.BoolToInt(countToPackageHours), EscapeSqlValue(observations));

            ExecuteScalar(strSql);
            
            return idTaskManagementProduction;
        }

        /// <summary>
        /// Updates only indexProduction, packageHours and updatedAt. The arguments are ordered id,
        /// index, timestamp, packageHours to match {0} to {3}, so any new column must keep the
        /// placeholder numbers aligned. Numbers get the same comma-to-dot conversion as in the
        /// insert.
        /// </summary>
        public int changeTaskManagementProduction(string idTaskManagementProduction, double indexProduction, double packageHours) 
        {
            string strSql = string.Format(
                @"SET DATEFORMAT ymd 
            UPDATE [TaskManagementProduction] 
            SET indexProduction = '{1}', updatedAt = '{2}', packageHours = '{3}'
            WHERE idTaskManagementProduction = '{0}'",
                EscapeSqlValue(idTaskManagementProduction), indexProduction.ToString().Replace(",", "."), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false),packageHours.ToString().Replace(",", "."));
            ExecuteScalar(strSql); ;
            return 0;
        }

        public int deleteTaskManagementProduction(string idTaskManagementProduction) 
        {
            // Stamps deletedAt only on a production record that is still active, returning 0.
            string strSql = string.Format(@"SET DATEFORMAT ymd UPDATE TaskManagementProduction SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idTaskManagementProduction = '{0}'",
                EscapeSqlValue(idTaskManagementProduction), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSql); ;
            return 0;
        }

        /// <summary>
        /// Returns every non-deleted production record, with no filter by task or employee and no
        /// ordering; null, after logging, only when no table is returned.
        /// </summary>
        public DataSet getAllTaskManagementProduction() 
        {
            string strSql = "SET dateformat ymd SELECT * FROM TaskManagementProduction WHERE deletedAt IS NULL ";
            DataSet ds = GetFromDB(strSql);

            if (ds != null && ds.Tables.Count > 0)
            {
                return ds;
            }

            AppLog.Log.Info(strSql);
            AppLog.Log.Error("Error selecting TaskManagementProduction!");
            return null;
        }
    }
}
