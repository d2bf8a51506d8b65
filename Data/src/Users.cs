/*
 * Handles data access for user accounts. Each method fills a constant SQL template through
 * string.Format, passing text arguments through EscapeSql, and runs it with the inherited
 * GetFromDB or ExecuteScalar. Reads skip soft-deleted rows with deletedAt IS NULL, and deletes
 * only stamp deletedAt with the current time as yyyy-MM-dd HH:mm:ss, which suits the SET
 * DATEFORMAT ymd prefix on most templates. Passwords go through Conversions.GetMd5Hash both when
 * stored and when checked, so a login lookup compares hashes. The two user-list methods ask
 * AuxTables whether the caller holds the admin role and, if not, narrow the query to the caller's
 * departments or to the caller's employee and subordinates.
 */
using System;
using track.domain;
using track.domain.Helpers;

using System.Security.Cryptography;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using track.infrastructure.logging;

namespace Data
{
    /// <summary>
    /// Uses the connection stored on the MainObject base, so the inherited query helpers here take
    /// only SQL text.
    /// </summary>
    public class Users : MainObject
    {
        /// <summary>
        /// Shares this class's connection string and is used only by GetAllUsersSemRole and
        /// GetAllUsers for role, department and employee lookups.
        /// </summary>
        AuxTables aux;
        public Users(string conn)
        {
            // Stores the connection before any query runs, because GetFromDB and ExecuteScalar
            // below are given no connection of their own.
            this.SetConnection(conn);

            aux = new AuxTables(conn);
        }

        /// <summary>
        /// Every {n} placeholder sits inside single quotes, so each text argument is passed through
        /// EscapeSql first. Hash output and BoolToInt values are inserted as they are.
        /// </summary>
        readonly string SQL_GET_User_IdEmployee = "SET DATEFORMAT ymd SELECT idEmployees FROM Users WHERE deletedAt IS NULL AND idUsers = '{0}'";
        readonly string SQL_GET_User  = "SET DATEFORMAT ymd SELECT [idUsers], [name], [email], [username] ,[password] ,[active] ,[phone] ,[idEmployees], [usernameAD] FROM Users WHERE deletedAt IS NULL AND username = '{0}' AND password = '{1}'";
        /// <summary>
        /// Matches the user by username and by UsersExternal.key, and only while that row's date is
        /// under one hour old. For example, a date of 10:00 passes until getdate() reaches 11:00.
        /// </summary>
        readonly string SQL_GET_UserExternal  = "SET DATEFORMAT ymd SELECT     Users.idUsers, Users.name, Users.email, Users.username, Users.password, Users.active, Users.phone, Users.idEmployees, Users.usernameAD FROM Users INNER JOIN UsersExternal ON Users.username = UsersExternal.login WHERE Users.deletedAt IS NULL AND (Users.username = '{0}') AND (UsersExternal.[key] = '{1}') AND (DATEADD(hh,1,UsersExternal.date) > getdate())";
 
        readonly string SQL_GET_UserDepartment = "SET DATEFORMAT ymd SELECT d.idDepartment,d.name,d.idFather,d.description FROM Users as u, UsersDepartment as ud, Department as d WHERE u.deletedAt IS NULL AND u.idUsers=ud.idUsers AND ud.idDepartment=d.idDepartment AND u.idUsers= '{0}'";
        readonly string SQL_GET_UserRoles = "SELECT r.idRoles ,r.name ,r.description FROM Roles as r, UsersRoles as ur, Users as u WHERE u.deletedAt IS NULL AND ur.deletedAt IS NULL AND r.idRoles=ur.idRoles AND ur.idUsers=u.idUsers AND u.idUsers= '{0}'";
        readonly string SQL_GET_UserByDepartment = "SET DATEFORMAT ymd SELECT u.idUsers, u.name, u.email, u.username, u.password, u.active, u.phone, u.idEmployees, u.usernameAD FROM Users as u,UsersDepartment as ud,Department as d WHERE u.deletedAt IS NULL AND ud.idDepartment = d.idDepartment AND u.idUsers=ud.idUsers AND d.idDepartment= '{0}'";
        readonly string SQL_GET_AllFunctions = "SELECT idFunctions ,name ,description FROM Functions WHERE deletedAt IS NULL ";
        readonly string SQL_GET_AllRoles = "SELECT idRoles ,name ,description ,system FROM Roles WHERE deletedAt IS NULL ";

        readonly string SQL_VERIFY_USER = "SET DATEFORMAT ymd SELECT idUsers FROM USERS WHERE deletedAt IS NULL AND userName = '{0}'";

        /// <summary>
        /// Placeholders run in column order: {0} the new GUID, {4} the hash, {5} 0 or 1 for active,
        /// {8} createdAt, {9} usernameAD.
        /// </summary>
        readonly string SQL_INSERT_Users = "SET DATEFORMAT ymd INSERT INTO [Users] (idUsers, name, email, username, password, active, phone, idEmployees, createdAt, usernameAD) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}') ";
        /// <summary>
        /// The numbers do not follow the SET order: {6} is the idUsers in WHERE, {7} updatedAt and
        /// {8} usernameAD, and ChangeUsers passes its arguments in that numeric order.
        /// </summary>
        readonly string SQL_UPDATE_Users = "SET DATEFORMAT ymd UPDATE [Users] SET name = '{0}', email = '{1}', username = '{2}', active = '{3}', phone = '{4}', idEmployees = '{5}', updatedAt = '{7}', usernameAD = '{8}' WHERE idUsers = '{6}'";
        readonly string SQL_UPDATE_UsersPass = "SET DATEFORMAT ymd UPDATE [Users] SET password = '{0}', updatedAt = '{2}' WHERE idUsers = '{1}'";

        /// <summary>
        /// The deletedAt IS NULL filter keeps the first deletion time when a user that is already
        /// deleted is deleted again.
        /// </summary>
        readonly string SQL_DEL_Users = "SET DATEFORMAT ymd UPDATE Users SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";
        readonly string SQL_DEL_UsersRoles = "SET DATEFORMAT ymd UPDATE UsersRoles SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";

        /// <summary>
        /// Doubles each single quote, so it's becomes it''s inside a quoted literal. Null stays
        /// null, and string.Format renders it as an empty string, giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        /// <summary>
        /// Returns an empty schema only. The fingers column holds a nested DataTable per row.
        /// </summary>
        public DataTable GenerateUserInformationTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("dwEnrollNumber", typeof(String));
            dt.Columns.Add("name", typeof(String));
            dt.Columns.Add("password", typeof(String));
            dt.Columns.Add("privilege", typeof(int));
            dt.Columns.Add("enabled", typeof(bool));
            dt.Columns.Add("card", typeof(String));

            dt.Columns.Add("fingers", typeof(DataTable));

            return dt;
        }
        /// <summary>
        /// This overload builds an empty three-column table and runs no query. The string overload
        /// below reads the user's roles from the database.
        /// </summary>
        public System.Data.DataTable GetUserRoles()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idRoles", typeof(System.String));
            dt.Columns.Add("name", typeof(System.String));
            dt.Columns.Add("description", typeof(System.String));

            return dt;
        }
        public System.Data.DataTable GetUserFunctions()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idFunctions", typeof(System.String));
            dt.Columns.Add("name", typeof(System.String));
            dt.Columns.Add("description", typeof(System.String));

            return dt;
        }
        public System.Data.DataTable GetUserDepartments()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idDepartment", typeof(System.String));
            dt.Columns.Add("name", typeof(System.String));
            dt.Columns.Add("idFather", typeof(System.String));
            dt.Columns.Add("description", typeof(System.String));

            return dt;

        }
        /// <summary>
        /// The template has no placeholders, so Format returns it unchanged. Like the other
        /// readers, on a null DataSet or no tables it logs the query and a generic error and
        /// returns null, so callers must check for null. An empty result still comes back as an
        /// empty table.
        /// </summary>
        public System.Data.DataTable GetAllFunctions()
        {
            string query = string.Format(SQL_GET_AllFunctions);
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public System.Data.DataTable GetAllRoles()
        {
            string query = string.Format(SQL_GET_AllRoles);
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public System.Data.DataTable GetUserByDepartment(String idDep)
        {
            string query = string.Format(SQL_GET_UserByDepartment, EscapeSql(idDep));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public System.Data.DataTable GetUserRoles(string idUser)
        {
            string query = string.Format(SQL_GET_UserRoles, EscapeSql(idUser));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public System.Data.DataTable GetUserDepartments(string idUser)
        {
            string query = string.Format(SQL_GET_UserDepartment, EscapeSql(idUser));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
        /// <summary>
        /// Soft-deletes every active UsersRoles row of the user, as DelAllUserRoles does, and
        /// returns 0 whatever ExecuteScalar did.
        /// </summary>
        public int DelUserRoles(string idUsers)
        {
            string query = string.Format(SQL_DEL_UsersRoles, EscapeSql(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        public int DelAllUserRoles(string idUser)
        {
            string query = string.Format(SQL_DEL_UsersRoles, EscapeSql(idUser), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        public int AddUsers(string name,string email,string username,string password,bool active,string phone,string idEmployee,string usernameAD)
        {
            // The key is generated here as a new GUID string and is not returned; the method
            // returns 0.
            string id = Guid.NewGuid().ToString();
            string query = string.Format(SQL_INSERT_Users,
                                        id,
                                        EscapeSql(name),
                                        EscapeSql(email),
                                        EscapeSql(username),
                                        Conversions.GetMd5Hash(password),
                                        Conversions.BoolToInt(active),
                                        EscapeSql(phone),
                                        EscapeSql(idEmployee),
                                        Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false),
                                        EscapeSql(usernameAD));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        public int ChangeUsers(string name, string email, string username, bool active, string phone, string idEmployee, string idUser, string usernameAD)
        {
            // The argument order follows the placeholder numbers, not the column order, so idUser
            // comes seventh as {6}.
            string query = string.Format(SQL_UPDATE_Users, EscapeSql(name), EscapeSql(email), EscapeSql(username),  Conversions.BoolToInt(active), EscapeSql(phone), EscapeSql(idEmployee), EscapeSql(idUser), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSql(usernameAD));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        public int ChangeUsersPass(string idUser, string password)
        {
            // The stored value is the hash of the new password. idUser fills {1} and the timestamp
            // fills {2}.
            string query = string.Format(SQL_UPDATE_UsersPass, Conversions.GetMd5Hash(password), EscapeSql(idUser), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        public int DelUsers(string idUsers)
        {
            // Marks only the Users row. Role rows need DelUserRoles separately.
            string query = string.Format(SQL_DEL_Users, EscapeSql(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            this.ExecuteScalar(query, false, false);

            return 0;
        }
        /// <summary>
        /// Returns the idUsers of active users with this login, as a table that is empty when the
        /// login is free.
        /// </summary>
        public DataTable GetIdUser(string login)
        {
            string query = string.Format(SQL_VERIFY_USER, EscapeSql(login));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( query);
            AppLog.Log.Error("Error select !");
            return null;
        }
           /// <summary>
           /// Returns the first column of the first row as a string, or "-1" when the query gives
           /// no table or no rows. A NULL idEmployees comes back as an empty string, not "-1",
           /// since DBNull.ToString() is empty.
           /// </summary>
           public string GetIdEmployee(string idUser)
        {

            string query = string.Format(SQL_GET_User_IdEmployee, EscapeSql(idUser));
            // Starts with an empty table so that a failed query falls through to Rows.Count 0 and
            // the "-1" branch.
            System.Data.DataTable dt = new System.Data.DataTable();
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                dt = ds.Tables[0];

            if (dt != null && dt.Rows.Count > 0)
            {
                try
                {
                    string usersemployees = dt.Rows[0][0].ToString();
                    dt.Dispose();
                    return usersemployees;
                }
                catch
                {
                    return "-1";
                }
            }
            else
            {
                return "-1";
            }
        }
        public System.Data.DataTable GetUsers(string username,string password)
        {
            // The username is escaped and the password hashed, so a wrong password yields an empty
            // table, not null.
            string query = string.Format(SQL_GET_User, EscapeSql(username), Conversions.GetMd5Hash(password));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            // Rebuilds the query with *** in place of the hash so the log does not hold it.
            AppLog.Log.Info(string.Format(SQL_GET_User, EscapeSql(username), "***"));
            AppLog.Log.Error("Error select !");
            return null;
        }
        public System.Data.DataTable GetUsersExternal(string username, string key)
        {
            // The key is escaped but not hashed; it must equal the stored UsersExternal.key text.
            string query = string.Format(SQL_GET_UserExternal, EscapeSql(username), EscapeSql(key));
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            // Logs the query with *** in place of the key.
            AppLog.Log.Info(string.Format(SQL_GET_UserExternal, EscapeSql(username), "***"));
            AppLog.Log.Error("Error select !");
            return null;
        }
        public DataTable GetAllUsersSemRole(string idUser, string idRole, string checkedNodes)
        {
            bool hasAccess = false;
            // Only the first role row is compared, lowercased, with AppIdentifiers.idRolesAdmin. A
            // user whose admin role is not in row 0 is treated as non-admin.
            System.Data.DataTable dtUR = aux.GetUserRoles(idUser);
            if (dtUR != null && dtUR.Rows.Count > 0 && dtUR.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
            {
                hasAccess = true;
            }

            DataSet ds;

            // DISTINCT is needed because the UsersDepartment join repeats a user once per
            // department. Users holding role idRole are excluded.
            string sql = string.Format("SET DATEFORMAT ymd SELECT distinct u.idUsers, u.name, u.email, u.username, u.password, u.active, u.phone, u.idEmployees, r.name as roleName, u.usernameAD FROM Users as u, Employees as e, UsersRoles as ur, Roles as r, UsersDepartment as ud WHERE u.deletedAt IS NULL AND r.idRoles=ur.idRoles AND e.idEmployees = u.idEmployees AND u.idUsers=ur.idUsers AND ud.idUsers=u.idUsers AND ur.idRoles <> '{0}' ", EscapeSql(idRole));

            // checkedNodes is appended as given inside parentheses, so it must be a complete SQL
            // boolean expression.
            sql = sql + " AND (" + checkedNodes+")";
            

            // Admins see every match. Others get extra conditions on alias e before the query
            // runs.
            if (!hasAccess)
            {
                ds = aux.getUserDepartments(idUser);

                // Stays empty when the department lookup returns nothing, which leads to the
                // employee and subordinate filter below.
                System.Data.DataTable dtUD = new System.Data.DataTable();

                if (ds != null && ds.Tables.Count > 0)
                {
                    dtUD = ds.Tables[0];
                }

                if (dtUD != null)
                {
                    string idEmployee = aux.getIdEmployee(idUser);

                    if (dtUD.Rows.Count > 0)
                    {
                        // Passes the department rows, the Employees alias "e" and the caller's
                        // employee id to Parameters, which returns the widened SQL.
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dtUD, "e", idEmployee, true);
                    }
                    else
                    {
                        // With no departments the caller sees only their own employee and the
                        // employees whose active EmployeeSuperior row names them as superior.
                        sql = sql + string.Format(" AND (e.idEmployees = '{0}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{0}')) ", idEmployee);
                    }
                }
                else
                {
                    return null;
                }
            }

            // The SQL now has every condition added, so it runs once here.
            ds = GetFromDB(sql);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( sql);
            AppLog.Log.Error("Error select !");
            return null;
        }
        /// <summary>
        /// Follows the same admin and department narrowing as GetAllUsersSemRole, but without the
        /// role exclusion, the extra condition and DISTINCT.
        /// </summary>
        public DataTable GetAllUsers(string idUser)
        {
            bool hasAccess = false;
            System.Data.DataTable dtUR = aux.GetUserRoles(idUser);
            if (dtUR != null && dtUR.Rows.Count>0 && dtUR.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
            {
                hasAccess = true;
            }

             // Without DISTINCT, a user with several UsersRoles rows appears once per role, each
             // with its roleName.
             string sql = "SET DATEFORMAT ymd SELECT u.idUsers, u.name, u.email, u.username, u.password, u.active, u.phone, u.idEmployees, r.name as roleName, u.usernameAD FROM Users as u, Employees as e, UsersRoles as ur, Roles as r WHERE u.deletedAt IS NULL AND r.idRoles=ur.idRoles AND e.idEmployees = u.idEmployees AND u.idUsers=ur.idUsers ";
            DataSet ds;
            if (!hasAccess)
            {
                ds = aux.getUserDepartments(idUser);

                System.Data.DataTable dtUD = new System.Data.DataTable();

                if(ds!=null && ds.Tables.Count>0)
                {
                    dtUD = ds.Tables[0];
                }

                if (dtUD != null)
                {
                    string idEmployee = aux.getIdEmployee(idUser);

                    if (dtUD.Rows.Count > 0)
                    {
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dtUD, "e", idEmployee, true);
                    }
                    else
                    {
                        sql = sql + string.Format(" AND (e.idEmployees = '{0}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{0}')) ", idEmployee);
                    }
                }
                else
                {
                    return null;
                }
            }
            
            // Runs whichever SQL was built: unfiltered for admins, narrowed otherwise.
            ds = GetFromDB(sql);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( sql);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public DataTable GetUserData(string idUser)
        {
            // Built by concatenation rather than a template, with the same quote escaping of
            // idUser.
            string sql = "SET DATEFORMAT ymd SELECT [idUsers], [name], [email], [username] ,[password] ,[active] ,[phone] ,[idEmployees], usernameAD FROM Users WHERE deletedAt IS NULL AND idUsers = '" + EscapeSql(idUser) + "' ";
            DataSet ds = GetFromDB(sql);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( sql);
            AppLog.Log.Error("Error select !");
            return null;
        }
        public DataTable GetUserDataByIdEmployee(string IdEmployee)
        {
             // The inner join to UsersRoles returns one row per active role, and no rows for a
             // user with no active role.
             string sql = "SET DATEFORMAT ymd SELECT Users.[idUsers], Users.[name], Users.[email], Users.[username] ,Users.[password] ,Users.[active] ,Users.[phone] ,Users.[idEmployees], UsersRoles.[idRoles], Users.[usernameAD], automaticApproval, changePasswordNextLogin, adminApproval, need2FA, allReasonsAvailable, allSectorsAvailable, allowCloseTasks, allScalesAvailable, showAllTasks, showAllSectorOnSectorsAddMovements, notAppearOnSectorsAddMovements FROM Users, UsersRoles WHERE Users.deletedAt IS NULL AND UsersRoles.deletedAt IS NULL AND Users.[idUsers]=UsersRoles.[idUsers] AND Users.[idEmployees] ='" + EscapeSql(IdEmployee) + "' ";
            DataSet ds = GetFromDB(sql);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            AppLog.Log.Info( sql);
            AppLog.Log.Error("Error select !");
            return null;
        }
    }
}
