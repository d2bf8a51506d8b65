/*
 * Reads and writes nationalities, parameters, profiles, reasons, roles, daily statistics, overtime
 * types and users by building SQL Server command text as strings and passing it to the inherited
 * ExecuteScalar, GetFromDB and GetFromDBDataTable helpers. Most caller text is run through
 * EscapeSqlValue before it is placed between single quotes, and the inline commands mostly start
 * with SET DATEFORMAT ymd so the 'yyyy-MM-dd HH:mm:ss' timestamps from Conversions are read year
 * first. Readers filter on deletedAt IS NULL, and delProfile marks a row deleted by stamping
 * deletedAt instead of removing it. New keys are fresh Guid strings made in C#, which addProfile,
 * addRoles and addUsers hand back to the caller. Passwords pass through Conversions.GetMd5Hash
 * when written, and the login lookups compare against that hash.
 */
using System;
using System.Diagnostics;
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
        /// Doubles each single quote so a value can sit inside a '...' SQL literal: it's becomes
        /// it''s, which SQL Server reads back as it's. Only quotes are changed. A null input
        /// returns null, which string.Format and + concatenation then emit as an empty string, so a
        /// null argument becomes the literal ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        #region Nationality

        /// <summary>
        /// Renames one nationality by formatting SQL_UPDATE_Nationality with the escaped name as
        /// {0}, the escaped id as {1} and the current timestamp as {2}. The ExecuteScalar result is
        /// not used, so callers get 0 rather than a row count or a status.
        /// </summary>
        public int changeNationality(string idNationality, string name)
        {
            string sql = string.Format(SQL_UPDATE_Nationality , EscapeSqlValue(name), EscapeSqlValue(idNationality), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Formats SQL_DEL_Nationality with the escaped id as {0} and the current timestamp as {1}.
        /// Unlike the neighbouring writers it sends the finished SQL to the info log before running
        /// it. It returns 0, not the ExecuteScalar result.
        /// </summary>
        public int delNationality(string idNationality)
        {
            string sql = string.Format(SQL_DEL_Nationality , EscapeSqlValue(idNationality), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            AppLog.Log.Info(sql);
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Returns id and name for each nationality whose deletedAt is null, sorted by name.
        /// Argument 0 to GetFromDBDataTable is the same one every list reader in this class passes.
        /// </summary>
        public DataTable GetAllNationalities()
        {
            string sql = "SET DATEFORMAT ymd "
                       + "SELECT [idNationality], [name] "
                       + "FROM Nationality "
                       + "WHERE deletedAt IS NULL "
                       + "ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Exact match with = on the escaped name, not a pattern match. Several rows come back if
        /// undeleted nationalities share the name, and an empty table means none match.
        /// </summary>
        public DataTable GetNationalitiesByName(string name)
        {
            string sql = "SET DATEFORMAT ymd " +
                          "SELECT [idNationality], [name] " +
                          "FROM Nationality " +
                          "WHERE deletedAt IS NULL AND Name = '" + EscapeSqlValue(name) + "'";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetNationalitiesById(string idNationality)
        {
            // Same columns and deleted filter as GetAllNationalities, narrowed to one id. The
            // interpolated string embeds the escaped id directly, so a null id compares against
            // the empty string.
            string sql = $@"SET DATEFORMAT ymd 
                            SELECT [idNationality], [name] 
                            FROM Nationality 
                            WHERE deletedAt IS NULL 
                            AND idNationality = '{EscapeSqlValue(idNationality)}'";
            return GetFromDBDataTable(sql, 0);
        }
        #endregion

        #region Settings

        /// <summary>
        /// Returns both the current value and defaultValue of each undeleted parameter, sorted by
        /// name, so a caller can show or compare them side by side.
        /// </summary>
        public DataTable GetAllParameters()
        {
            string sql = "SET DATEFORMAT ymd "
                       + "SELECT [idParameters], [name], [value], [defaultValue] "
                       + "FROM Parameters "
                       + "WHERE deletedAt IS NULL "
                       + "ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Updates a parameter found by its name rather than its key. SQL_UPDATE_ParametersByName
        /// receives the escaped value as {0}, the escaped name as {1} and the timestamp as {2}. The
        /// method returns 0 whatever ExecuteScalar yields.
        /// </summary>
        public int changeParametersByName(string name, string value)
        {
            string sql = string.Format(SQL_UPDATE_ParametersByName , EscapeSqlValue(value), EscapeSqlValue(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Unlike changeParametersByName, this passes the ExecuteScalar result back to the caller.
        /// The format items sit out of order in the text: {0} is the new value, {2} the updatedAt
        /// timestamp and {1} the id in the WHERE clause. This matches the order of the arguments
        /// after the string, so reordering either side breaks the statement.
        /// </summary>
        public int changeParameters(string idParameters, string value)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd 
                                        UPDATE [Parameters] 
                                        SET value = '{0}', updatedAt = '{2}' 
                                        WHERE idParameters = '{1}'", EscapeSqlValue(value), EscapeSqlValue(idParameters), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(sql, false, false, false);
        }

        /// <summary>
        /// Formats SQL_RESET_Parameters with the escaped id as {0} and the current timestamp as
        /// {1}, runs it and returns 0.
        /// </summary>
        public int setParametersDefault(string idParameters)
        {
            string sql = string.Format(SQL_RESET_Parameters, EscapeSqlValue(idParameters), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        #endregion

        #region Profile

        public string addProfile(string name, string description, string workType, string code, bool availableToAllDepartments, bool enabled)
        {
            // The key is generated before the insert, so the method can return it without reading
            // the new row back.
            string id = Guid.NewGuid().ToString();
            string sql = @"
                SET DATEFORMAT ymd 
                INSERT INTO [Profile] (
                    idProfile, 
                    name, 
                    description, 
                    workType, 
                    createdAt, 
                    code, 
                    availableToAllDepartments, 
                    enabled
                ) VALUES (
                    '{0}', 
                    '{1}', 
                    '{2}', 
                    '{3}', 
                    '{4}', 
                    '{5}', 
                    '{6}', 
                    '{7}'
                )";
            // Arguments follow the column order of the INSERT: {0} is the id and {4} the createdAt
            // timestamp. The two flags go through Conversions.BoolToInt and, like every other
            // value, are written as quoted literals.
            string sqlFinal = string.Format(sql, id, EscapeSqlValue(name), EscapeSqlValue(description), EscapeSqlValue(workType), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(code), Conversions.BoolToInt(availableToAllDepartments), Conversions.BoolToInt(enabled));
            ExecuteScalar(sqlFinal, false, false, false);
            return id;

        }

        /// <summary>
        /// Overwrites every editable column of one profile and sets updatedAt, leaving createdAt
        /// and deletedAt as they are. The id is the first parameter but the last format item, {7},
        /// so it lands in the WHERE clause. The method returns 0 regardless of how many rows
        /// matched.
        /// </summary>
        public int changeProfile(string idProfile, string name, string description, string workType, string code, bool availableToAllDepartments, bool enabled)
        {
            string sql = @"
                SET DATEFORMAT ymd 
                UPDATE [Profile] 
                SET name = '{0}', 
                    description = '{1}', 
                    worktype = '{2}', 
                    updatedAt = '{3}', 
                    code = '{4}', 
                    availableToAllDepartments = '{5}', 
                    enabled = '{6}' 
                WHERE idProfile = '{7}'";
            string sqlFinal = string.Format(sql, EscapeSqlValue(name), EscapeSqlValue(description), EscapeSqlValue(workType), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(code), Conversions.BoolToInt(availableToAllDepartments), Conversions.BoolToInt(enabled), EscapeSqlValue(idProfile));
            ExecuteScalar(sqlFinal, false, false, false);
            return 0;

        }

        /// <summary>
        /// Changes only name and updatedAt, leaving the other profile columns untouched, and passes
        /// the ExecuteScalar result back instead of a fixed 0.
        /// </summary>
        public int UpdateProfileName(string idProfile, string name)
        {
            string sql = "SET DATEFORMAT ymd " +
                          "UPDATE [Profile] SET name = '" + EscapeSqlValue(name) + "', " +
                          "updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' " +
                          "WHERE idProfile = '" + EscapeSqlValue(idProfile) + "'";
            return ExecuteScalar(sql, false, false, false);

        }

        /// <summary>
        /// Soft delete: it only stamps deletedAt. The deletedAt IS NULL guard means a second call
        /// on the same profile matches no row, so the first deletion time is kept. Placeholders are
        /// {0} for the id and {1} for the timestamp, the reverse of their order in the text.
        /// </summary>
        public int delProfile(string idProfile)
        {
            string sql = string.Format("SET DATEFORMAT ymd " +
                                       "UPDATE Profile " +
                                       "SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idProfile = '{0}'", EscapeSqlValue(idProfile), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(sql, false, false, false);

        }

        public DataTable GetAllProfiles(string filter)
        {
            // The default query, used when filter is the empty string, lists every undeleted
            // profile.
            string sql = "SET DATEFORMAT ymd " +
                         "SELECT * " +
                         "FROM Profile " +
                         "WHERE deletedAt IS NULL " +
                         "ORDER BY Name";
            
            // A non-empty filter is placed as given inside IN (...), so it must already be a valid
            // SQL list of department ids, each quoted, such as 'a','b'. A profile then qualifies
            // if it is available to all departments, or is the profile held in
            // AppIdentifiers.idProfile, or is linked to one of those departments through
            // ProfileDepartments.
            if (filter != "")
            {
                sql = string.Format("SET DATEFORMAT ymd "
                        + "SELECT * "
                        + "FROM Profile "
                        + "WHERE deletedAt IS NULL AND (availableToAllDepartments = 1 OR "
                        + "idProfile = '{0}' OR "
                        + "idProfile in (SELECT idProfile FROM ProfileDepartments WHERE idDepartment in ({1}))) "
                        + "ORDER BY name ", 
                        AppIdentifiers.idProfile, 
                        filter);
            }

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Returns the first column of the first row from SQL_GET_Profile_WorkType for the given
        /// profile. It returns an empty string when there is no DataSet, no table or no row.
        /// </summary>
        public string getProfileWorktype(string idProfile)
        {
            string sql = string.Format(SQL_GET_Profile_WorkType, EscapeSqlValue(idProfile));
            DataSet dsQuery = GetFromDB(sql);
            // Checks run left to right, and && stops at the first false one, so Tables[0] and
            // Rows[0] are only read once they are known to exist. A missing profile therefore
            // takes the logging branch instead of throwing.
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0) && (dsQuery.Tables[0].Rows.Count > 0))
            {
                return dsQuery.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("Error getting profile worktype.", null);
                return string.Empty;
            }
        }

        #endregion

        #region Reasons
        /// <summary>
        /// Returns every column of the undeleted reasons whose name equals the escaped argument
        /// exactly. An empty table means there is no match.
        /// </summary>
        public DataTable GetReasonsByName(string name)
        {
            string sql = "SET DATEFORMAT ymd " +
                         "SELECT * " +
                         "FROM Reasons " +
                         "WHERE name = '" + EscapeSqlValue(name) + "' AND deletedAt IS NULL";
            return GetFromDBDataTable(sql, 0);
        }
        #endregion

        #region Roles

        /// <summary>
        /// SQL_INSERT_Roles receives the new id as {0}, the escaped name as {1}, the escaped
        /// description as {2}, the creation timestamp as {3} and the three flags from BoolToInt as
        /// {4}, {5} and {6}. The generated id is returned so the caller can refer to the new role.
        /// </summary>
        public string addRoles(string name, string description, bool timeRole, bool accessRole, bool onlyIsData)
        {
            string id = Guid.NewGuid().ToString();
            string sqlFinal = string.Format(SQL_INSERT_Roles, id, EscapeSqlValue(name), EscapeSqlValue(description), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.BoolToInt(timeRole), Conversions.BoolToInt(accessRole), Conversions.BoolToInt(onlyIsData));
            ExecuteScalar(sqlFinal, false, false, false);
            return id;
        }

        /// <summary>
        /// The argument order differs from addRoles: the escaped id is {2} and the timestamp {3},
        /// after name and description. The flags follow as {4} to {6}. The method returns 0
        /// whatever the update affects.
        /// </summary>
        public int changeRoles(string idRoles, string name, string description, bool timeRole, bool accessRole, bool onlyIsData)
        {
            string sqlFinal = string.Format(SQL_UPDATE_Roles, EscapeSqlValue(name), EscapeSqlValue(description), EscapeSqlValue(idRoles), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), Conversions.BoolToInt(timeRole), Conversions.BoolToInt(accessRole), Conversions.BoolToInt(onlyIsData));
            ExecuteScalar(sqlFinal, false, false, false);
            return 0;
        }

        /// <summary>
        /// Formats SQL_DEL_Roles with the escaped id as {0} and the current timestamp as {1}, and
        /// returns 0.
        /// </summary>
        public int delRoles(string idRoles)
        {
            string sql = string.Format(SQL_DEL_Roles, EscapeSqlValue(idRoles), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);

            return 0;
        }

        /// <summary>
        /// Returns every column of the undeleted roles, sorted by name, as one table.
        /// </summary>
        public DataTable GetAllRoles()
        {
            string sql = "SET DATEFORMAT ymd " +
                         "SELECT * " +
                         "FROM Roles " +
                         "WHERE deletedAt IS NULL " +
                         "ORDER BY Name";
            return GetFromDBDataTable(sql, 0);

        }

        /// <summary>
        /// Unlike GetAllRoles it selects named columns, including system and the three flags. It
        /// returns the first table even when it has no rows, so an empty table means no match. It
        /// returns null, after logging the SQL, only when GetFromDB gives no DataSet or no tables.
        /// </summary>
        public DataTable GetRolesByName(string name)
        {
            string sqlQ = string.Format(@"SET DATEFORMAT ymd 
                                          SELECT [idRoles], [name], [description], [system], timeRole, accessRole, onlyIsData 
                                          FROM Roles 
                                          WHERE deletedAt IS NULL AND name = '{0}' 
                                          ORDER BY Name", EscapeSqlValue(name));
            DataSet dsQuery = GetFromDB(sqlQ);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
                return dsQuery.Tables[0];
            else
            {
                AppLog.Log.Info(sqlQ);
                AppLog.Log.Error("Error getting all Roles", null);
                return null;
            }
        }

        #endregion

        #region Statistics

        //ADD NEW STATISTIC
        public int addStatistic(DateTime date, string employeesIn, string employeesLate, string employeesLateOut, string employeesOnBreak, string employeesFault, string employeesVacation, string employeesAbsences, string employeesExtraHours, string connectedDevices, string employeesOthers)
        {
            string id = Guid.NewGuid().ToString();
            // date.Date drops the time of day: a value at 14:30 is stored as 00:00:00 of the same
            // day. That keeps the stored date inside the 00:00:00 to 23:59:59 window
            // GetStatisticsFromDate searches.
            string sql = @"
                SET DATEFORMAT ymd 
                INSERT INTO [Statistics] (
                    idStatistics, 
                    date, 
                    employeesIn, 
                    employeesLate, 
                    employeesLateOut, 
                    employeesOnBreak, 
                    employeesFault, 
                    employeesVacation, 
                    employeesAbsences, 
                    employeesExtraHours, 
                    connectedDevices, 
                    createdAt, 
                    employeesOthers
                ) VALUES (
                    '" + id + @"', 
                    '" + Conversions.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss") + @"', 
                    '" + EscapeSqlValue(employeesIn) + @"', 
                    '" + EscapeSqlValue(employeesLate) + @"', 
                    '" + EscapeSqlValue(employeesLateOut) + @"', 
                    '" + EscapeSqlValue(employeesOnBreak) + @"', 
                    '" + EscapeSqlValue(employeesFault) + @"', 
                    '" + EscapeSqlValue(employeesVacation) + @"', 
                    '" + EscapeSqlValue(employeesAbsences) + @"', 
                    '" + EscapeSqlValue(employeesExtraHours) + @"', 
                    '" + EscapeSqlValue(connectedDevices) + @"', 
                    '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"', 
                    '" + EscapeSqlValue(employeesOthers) + @"'
                )";
                            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        //CHANGE STATISTIC
        public int changeStatistics(string idStatistics, DateTime date, string employeesIn, string employeesLate, string employeesLateOut, string employeesOnBreak, string employeesFault, string employeesVacation, string employeesAbsences, string employeesExtraHours, string connectedDevices, string employeesOthers)
        {
            string sql = @"
                SET DATEFORMAT ymd
                UPDATE [Statistics] 
                SET date = '" + Conversions.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss") + @"', 
                    employeesIn = '" + EscapeSqlValue(employeesIn) + @"', 
                    employeesLate = '" + EscapeSqlValue(employeesLate) + @"', 
                    employeesLateOut = '" + EscapeSqlValue(employeesLateOut) + @"', 
                    employeesOnBreak = '" + EscapeSqlValue(employeesOnBreak) + @"', 
                    employeesFault = '" + EscapeSqlValue(employeesFault) + @"', 
                    employeesVacation = '" + EscapeSqlValue(employeesVacation) + @"', 
                    employeesAbsences = '" + EscapeSqlValue(employeesAbsences) + @"', 
                    employeesExtraHours = '" + EscapeSqlValue(employeesExtraHours) + @"', 
                    connectedDevices = '" + EscapeSqlValue(connectedDevices) + @"', 
                    updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', " +
                    "employeesOthers = '" + EscapeSqlValue(employeesOthers) + @"' 
                WHERE idStatistics = '" + EscapeSqlValue(idStatistics) + "'";
            ExecuteScalar(sql, false, false, false);
            return 0;

        }

        //GET STATISTICS FROM DATE
        public DataSet GetStatisticsFromDate(DateTime date)
        {

            // Both bounds come from the date part of the argument, so any time of day selects the
            // same window. They are formatted at second precision and passed to
            // SQL_GET_Statistics_From_Date as {0} and {1}.
            var startTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);     //'2019-08-22 00:00:00'
            var endTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);     //'2019-08-22 23:59:59'
            string sqlQ = string.Format(SQL_GET_Statistics_From_Date, Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"));
            DataSet dsQuery = GetFromDB(sqlQ);

            // The whole DataSet is returned, not just its first table, so callers see every result
            // set the query produces.
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
                return dsQuery;
            else
            {
                AppLog.Log.Info(sqlQ);
                AppLog.Log.Error("Error getting Statistics From Date", null);
                return null;
            }
        }

        //GET ACCESS STATISTICS FROM DATE
        public DataSet GetAccessStatisticsFromDate(DateTime date, string idDevice = "")
        {

            // filterDevice is used where Moviments is aliased M. A given idDevice narrows to that
            // device. An empty or null one restricts to devices listed in
            // AuthenticationPathDevices with deviceType = 0.
            string filterDevice = "";
            if (!string.IsNullOrEmpty(idDevice))
            {
               filterDevice = filterDevice + " AND M.device = '" + EscapeSqlValue(idDevice) + "' ";
               
            }
            else
            {
               filterDevice = " AND  M.device in (select idDevices from AuthenticationPathDevices WHERE deviceType = 0) ";
              
            }
            string filterDevice2 = "";
            // filterDevice2 applies the same rule without the M. prefix. It goes inside the
            // correlated subquery, where the unqualified device must resolve to the inner
            // Moviments row, not the outer M.
            if (!string.IsNullOrEmpty(idDevice))
            {
                filterDevice2 = filterDevice2 + " AND device = '" + EscapeSqlValue(idDevice) + "' ";

            }
            else
            {
                filterDevice2 = " AND  device in (select idDevices from AuthenticationPathDevices WHERE deviceType = 0) ";

            }


            var startTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);     //'2019-08-22 00:00:00'
            var endTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);     //'2019-08-22 23:59:59'

            // Counts distinct employees who have a movement of the fixed direction id and movement
            // type in the window, through the device filter. It drops any employee whose latest
            // movement of that type that day, found by the TOP 1 ... ORDER BY date DESC subquery,
            // carries the other fixed direction id. The day bounds {0} and {1} are used both in
            // the subquery and in the outer query.
            string sqlQ = string.Format(@"Select Count(DISTINCT E.idEmployees) AS employeesIn
            From Moviments M, Employees E
            Where idMovimentsDirection = '9e2bd17b-a423-48be-b412-8d1b898cd3df'
            AND M.movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4'
            AND M.idEmployee = E.idEmployees
            {2}
            AND 'd4a7affe-5bb3-421f-a164-9165291a737f' not in 
(Select Top 1 idMovimentsDirection 
FROM Moviments Where M.idEmployee = idEmployee AND movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4' 
{3}
AND Date Between  '{0}' and '{1}' order by date desc)
            AND Date Between  '{0}' and '{1}'", Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"), filterDevice, filterDevice2);
            // Counts every movement row, not distinct employees, with the second direction id and
            // the same type and device filter in the window. The result is named
            // employeesMovimentsOut.
            sqlQ += string.Format(@" Select Count(*) AS employeesMovimentsOut
            From Moviments M
            Where idMovimentsDirection = 'd4a7affe-5bb3-421f-a164-9165291a737f'
            AND M.movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4'
            {2}
            AND Date Between  '{0}' and '{1}'", Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"), filterDevice);
            // Same as the previous count, using the first direction id and named
            // employeesMovimentsIn. The leading space keeps each appended statement separate from
            // the end of the previous one.
            sqlQ += string.Format(@" Select Count(*) AS employeesMovimentsIn
            From Moviments M
            Where idMovimentsDirection = '9e2bd17b-a423-48be-b412-8d1b898cd3df'
            AND M.movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4'
            {2}
            AND Date Between  '{0}' and '{1}'", Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss"), filterDevice);


            // All three statements run in one GetFromDB call. The check below only needs at least
            // one table, so a caller reading the second or third count should check Tables.Count
            // itself.
            DataSet dsQuery = GetFromDB(sqlQ);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
                return dsQuery;
            else
            {
                AppLog.Log.Info(sqlQ);
                AppLog.Log.Error("Error getting Statistics From Date", null);
                return null;
            }
        }

        #endregion

        #region Typeextrahours

        /// <summary>
        /// Inserts an overtime type with a new Guid key. numberHours is not set here; only
        /// ChangeTypeExtraHours writes it. The method returns 0 and does not return the new id.
        /// </summary>
        public int AddTypeExtraHours(string code, string description, string factor)
        {
            // The factor is stored as text with a dot decimal separator whatever separator the
            // caller used: "1,5" becomes "1.5". factor must not be null, since Replace is called
            // on it directly.
            factor = factor.Replace(',', '.');
            string id = Guid.NewGuid().ToString();
            string sqlQ = @"SET DATEFORMAT ymd 
                            INSERT INTO TypeExtraHours (
                                idTypeExtraHours, 
                                code, 
                                description, 
                                factor, 
                                createdAt
                            ) VALUES (
                                '{0}', 
                                '{1}', 
                                '{2}', 
                                '{3}', 
                                '{4}'
                            )";
            string sql = string.Format(sqlQ, id, EscapeSqlValue(code), EscapeSqlValue(description), EscapeSqlValue(factor), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Updates code, factor, numberHours and updatedAt, but not description. The placeholders
        /// are numbered out of order: {2} is the id in the WHERE clause and {3}, {4} are the
        /// timestamp and numberHours. This matches the argument order in the Format call below.
        /// numberHours is an int, so it needs no escaping and is written as a quoted number.
        /// </summary>
        public int ChangeTypeExtraHours(string idTypeExtraHours, string code, string factor, int numberHours)
        {
            factor = factor.Replace(',', '.');
            string sqlQ = @"SET DATEFORMAT ymd 
                            UPDATE [TypeExtraHours] 
                            SET code = '{0}', 
                                factor = '{1}', 
                                updatedAt = '{3}', 
                                numberHours = '{4}'
                            WHERE idTypeExtraHours = '{2}'";
            string sql = string.Format(sqlQ, EscapeSqlValue(code), EscapeSqlValue(factor), EscapeSqlValue(idTypeExtraHours), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), numberHours);
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Returns the undeleted overtime types, including numberHours, sorted by code rather than
        /// name.
        /// </summary>
        public DataTable GetAllTypeExtraHours()
        {
            string sql = "SET DATEFORMAT ymd "
                       + "SELECT [idTypeExtraHours], [code], [description], [factor], numberHours "
                       + "FROM TypeExtraHours "
                       + "WHERE deletedAt IS NULL "
                       + "ORDER BY code";

            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Adds a per-country variant that points at an overtime type through idTypeExtraHours and
        /// at a country through idCountry. The factor gets the same comma-to-dot change as
        /// AddTypeExtraHours. The method returns the ExecuteScalar result, not the new key.
        /// </summary>
        public int AddTypeExtraHoursByCountry(string idTypeExtraHours, string idCountry, string code, string description, string factor)
        {
            factor = factor.Replace(',', '.');
            string id = Guid.NewGuid().ToString();
            string sql = "SET DATEFORMAT ymd "
                       + "INSERT INTO TypeExtraHoursByCountry (idTypeExtraHoursByCountry, idTypeExtraHours, idCountry, code, description, factor, createdAt ) "
                       + "VALUES ('" + id + "', '" + EscapeSqlValue(idTypeExtraHours) + "', '" + EscapeSqlValue(idCountry) + "', '" + EscapeSqlValue(code) + "', '" + EscapeSqlValue(description) + "', '" + EscapeSqlValue(factor) + "', '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "')";
            return ExecuteScalar(sql, false, false, false);
        }

        /// <summary>
        /// Updates code, factor, numberHours and updatedAt of one per-country row, with the id as
        /// the last placeholder, {4}. The method returns the ExecuteScalar result.
        /// </summary>
        public int ChangeTypeExtraHoursByCountry(string idTypeExtraHoursByCountry, string code, string factor, int numberHours)
        {
            factor = factor.Replace(',', '.');
            string sql = string.Format("SET DATEFORMAT ymd " +
                                       "UPDATE [TypeExtraHoursByCountry] " +
                                       "SET code = '{0}', factor = '{1}', numberHours = '{2}', updatedAt = '{3}' WHERE idTypeExtraHoursByCountry = '{4}'", EscapeSqlValue(code), EscapeSqlValue(factor), numberHours, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(idTypeExtraHoursByCountry));
            return ExecuteScalar(sql, false, false, false);
        }

        /// <summary>
        /// Returns the first table, which may be empty, of the undeleted per-country rows for one
        /// country, sorted by code. When GetFromDB gives no DataSet or no tables it returns null
        /// without logging anything.
        /// </summary>
        public DataTable GetTypeExtraHoursByCountry(string idCountry)
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM TypeExtraHoursByCountry WHERE deletedAt IS NULL AND idCountry = '" + EscapeSqlValue(idCountry) + "' ORDER BY code";
            DataSet dsQuery = GetFromDB(sql);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
                return dsQuery.Tables[0];
            else
                return null;
        }

        #endregion

        #region Users

        /// <summary>
        /// Creates a user with a new Guid key and returns that key. The employee link is stored in
        /// idEmployees, and the login lookups below join on it, so a user whose employee row is
        /// missing or deleted cannot be found by them.
        /// </summary>
        public string addUsers(string name, string email, string username, string password, bool active, string phone, string idEmployee, string usernameAD, bool automaticApproval, bool changePasswordNextLogin, bool adminApproval, bool need2FA, bool allReasonsAvailable, bool allSectorsAvailable, bool allowCloseTasks, bool allScalesAvailable, bool showAllTasks, bool showAllSectorOnSectorsAddMovements, bool notAppearOnSectorsAddMovements)
        {
            string id = Guid.NewGuid().ToString();
            string sql = @"
                SET DATEFORMAT ymd 
                INSERT INTO [Users] (
                    idUsers, 
                    name, 
                    email, 
                    username, 
                    password, 
                    active, 
                    phone, 
                    idEmployees, 
                    createdAt, 
                    usernameAD, 
                    automaticApproval, 
                    changePasswordNextLogin, 
                    adminApproval, 
                    need2FA, 
                    allReasonsAvailable,
                    allSectorsAvailable,
                    allowCloseTasks,
                    allScalesAvailable,
                    showAllTasks,
                    showAllSectorOnSectorsAddMovements,
                    notAppearOnSectorsAddMovements
                ) VALUES (
                    '{0}', 
                    '{1}', 
                    '{2}', 
                    '{3}', 
                    '{4}', 
                    '{5}', 
                    '{6}', 
                    '{7}', 
                    '{8}', 
                    '{9}', 
                    '{10}', 
                    '{11}', 
                    '{12}', 
                    '{13}', 
                    '{14}', 
                    '{15}', 
                    '{16}', 
                    '{17}', 
                    '{18}', 
                    '{19}', 
                    '{20}'
                )";
            // The password is written as Conversions.GetMd5Hash(password), not as given. That is
            // the form GetUsers compares against after hashing the login input. Each boolean goes
            // through BoolToInt and lands in the column matching its position, {10} to {20}.
            string sqlFinal = string.Format(sql, id, EscapeSqlValue(name), EscapeSqlValue(email), EscapeSqlValue(username), Conversions.GetMd5Hash(password), Conversions.BoolToInt(active), EscapeSqlValue(phone), EscapeSqlValue(idEmployee), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(usernameAD), Conversions.BoolToInt(automaticApproval), Conversions.BoolToInt(changePasswordNextLogin), Conversions.BoolToInt(adminApproval), Conversions.BoolToInt(need2FA), Conversions.BoolToInt(allReasonsAvailable), Conversions.BoolToInt(allSectorsAvailable), Conversions.BoolToInt(allowCloseTasks), Conversions.BoolToInt(allScalesAvailable), Conversions.BoolToInt(showAllTasks), Conversions.BoolToInt(showAllSectorOnSectorsAddMovements), Conversions.BoolToInt(notAppearOnSectorsAddMovements));
            ExecuteScalar(sqlFinal, false, false, false);
            return id;
        }

        /// <summary>
        /// Rewrites every user column except password, createdAt and deletedAt. Passwords change
        /// only through changeUsersPass. idUser is the seventh parameter but the last format item,
        /// {19}, used in the WHERE clause. The method returns 0.
        /// </summary>
        public int changeUsers(string name, string email, string username, bool active, string phone, string idEmployee, string idUser, string usernameAD, bool automaticApproval, bool changePasswordNextLogin, bool adminApproval, bool need2FA, bool allReasonsAvailable, bool allSectorsAvailable, bool allowCloseTasks, bool allScalesAvailable, bool showAllTasks, bool showAllSectorOnSectorsAddMovements, bool notAppearOnSectorsAddMovements)
        {
            string sql = @"
                SET DATEFORMAT ymd 
                UPDATE [Users] 
                SET name = '{0}', 
                    email = '{1}', 
                    username = '{2}', 
                    active = '{3}', 
                    phone = '{4}', 
                    idEmployees = '{5}', 
                    updatedAt = '{6}', 
                    usernameAD = '{7}', 
                    automaticApproval = '{8}', 
                    changePasswordNextLogin = '{9}', 
                    adminApproval = '{10}', 
                    need2FA = '{11}', 
                    allReasonsAvailable = '{12}', 
                    allSectorsAvailable = '{13}', 
                    allowCloseTasks = '{14}', 
                    allScalesAvailable = '{15}', 
                    showAllTasks = '{16}', 
                    showAllSectorOnSectorsAddMovements = '{17}', 
                    notAppearOnSectorsAddMovements = '{18}' 
                WHERE idUsers = '{19}'";
            string sqlFinal = string.Format(sql, EscapeSqlValue(name), EscapeSqlValue(email), EscapeSqlValue(username), Conversions.BoolToInt(active), EscapeSqlValue(phone), EscapeSqlValue(idEmployee), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSqlValue(usernameAD), Conversions.BoolToInt(automaticApproval), Conversions.BoolToInt(changePasswordNextLogin), Conversions.BoolToInt(adminApproval), Conversions.BoolToInt(need2FA), Conversions.BoolToInt(allReasonsAvailable), Conversions.BoolToInt(allSectorsAvailable), Conversions.BoolToInt(allowCloseTasks), Conversions.BoolToInt(allScalesAvailable), Conversions.BoolToInt(showAllTasks), Conversions.BoolToInt(showAllSectorOnSectorsAddMovements), Conversions.BoolToInt(notAppearOnSectorsAddMovements), EscapeSqlValue(idUser));
            ExecuteScalar(sqlFinal, false, false, false);
            return 0;

        }

        public int changeUsersPass(string idUser, string password)
        {
            // SQL_UPDATE_UsersPass receives the hashed password as {0}, the escaped user id as {1}
            // and the timestamp as {2}, so the stored value stays in the same hashed form that
            // addUsers writes.
            string sql = string.Format(SQL_UPDATE_UsersPass, Conversions.GetMd5Hash(password), EscapeSqlValue(idUser), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Formats SQL_DEL_Users with the escaped id as {0} and the current timestamp as {1}, and
        /// returns 0.
        /// </summary>
        public int delUsers(string idUsers)
        {
            string sql = string.Format(SQL_DEL_Users, EscapeSqlValue(idUsers), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Matches only the username column, not usernameAD, among undeleted users. It returns the
        /// whole DataSet, whose first table may hold zero or several idUsers rows, or null when
        /// GetFromDB gives no tables.
        /// </summary>
        public DataSet getIdUser(string login)
        {
            DataSet dsIdUser;
            string sql = string.Format(@"SET DATEFORMAT ymd 
                                        SELECT idUsers 
                                        FROM USERS 
                                        WHERE deletedAt IS NULL 
                                        AND (userName = '{0}')", EscapeSqlValue(login)); 
            DataSet dsQuery = GetFromDB(sql);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
            {
                try
                {
                    dsIdUser = dsQuery;
                }
                catch (Exception ex)
                {
                    AppLog.Log.Info(sql);
                    AppLog.Log.Error("Error getting user id", ex);
                    dsIdUser = null;
                }
            }
            else
            {
                dsIdUser = null;
            }
            return dsIdUser;
        }

        /// <summary>
        /// Returns the first column of the first row from SQL_GET_User_IdEmployee, or the string
        /// "-1" when nothing is found. Callers must check for "-1" rather than null or empty.
        /// </summary>
        public string getIdEmployee(string idUser)
        {
            string idEmployee;
            string sql = string.Format(SQL_GET_User_IdEmployee, EscapeSqlValue(idUser));
            DataSet dsQuery = GetFromDB(sql);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
            {
                try
                {
                    // When the table has no rows, Rows[0] throws. The catch below turns that into
                    // a logged error and the "-1" result, so an unknown user does not raise an
                    // exception to the caller.
                    idEmployee = dsQuery.Tables[0].Rows[0][0].ToString();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Info(sql);
                    AppLog.Log.Error("Error getting user idEmployee", ex);
                    idEmployee = "-1";
                }
            }
            else
            {
                idEmployee = "-1";
            }
            return idEmployee;
        }

        /// <summary>
        /// Looks up an undeleted employee by number, using the same "-1" result as getIdEmployee
        /// when no row exists. Because number is an int, it is formatted directly without escaping;
        /// 42 produces number = '42'.
        /// </summary>
        public string getIdEmployeeByNumber(int number)
        {
            string idEmployee;
            string sql = "SET DATEFORMAT ymd SELECT idEmployees FROM Employees WHERE deletedAt IS NULL AND number = '{0}'";
            string sqlFinal = string.Format(sql, number);
            DataSet dsQuery = GetFromDB(sqlFinal);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
            {
                try
                {
                    idEmployee = dsQuery.Tables[0].Rows[0][0].ToString();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Info(sqlFinal);
                    AppLog.Log.Error("Error getting user idEmployee", ex);
                    idEmployee = "-1";
                }
            }
            else
            {
                idEmployee = "-1";
            }
            return idEmployee;
        }

        /// <summary>
        /// Login check: hashes the supplied password and requires an undeleted user with that exact
        /// username and hash, joined to an undeleted employee. The employee's enable flag and photo
        /// come back alongside the user fields. An empty first table means the credentials did not
        /// match.
        /// </summary>
        public DataSet GetUsers(string username, string password)
        {
            string pass = Conversions.GetMd5Hash(password);
            string sql = string.Format(@"SET DATEFORMAT ymd 
                                        SELECT u.[idUsers], u.[name], u.[email], u.[username], u.[password], 
                                               u.[active], u.[phone], u.[idEmployees], u.[usernameAD], 
                                               u.automaticApproval, u.need2FA, u.changePasswordNextLogin, 
                                               u.adminApproval, u.allReasonsAvailable, 
                                               e.enable, e.photo, u.allSectorsAvailable, u.allowCloseTasks,
                                               u.allScalesAvailable, u.showAllTasks, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements
                                        FROM Users u, Employees e 
                                        WHERE u.deletedAt IS NULL 
                                        AND e.deletedAt IS NULL 
                                        AND e.idEmployees = u.idEmployees 
                                        AND (u.password = '{1}') 
                                        AND (u.username = '{0}')", EscapeSqlValue(username), pass);
            DataSet dsQuery = GetFromDB(sql);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
                return dsQuery;
            else
            {
                AppLog.Log.Error("Error getting user detail.", null);
                return null;
            }
        }

        /// <summary>
        /// isEncrypted true means password is already the stored hash and is compared as given.
        /// Otherwise it is hashed first, as in the two-argument overload. Unlike that overload,
        /// this one does not return the employee photo or need2FA.
        /// </summary>
        public DataSet GetUsers(string username, string password, bool isEncrypted, string pToken, bool licenseTeleWork, bool licenseTemp)
        {         
            string pass = password;
            if (!isEncrypted)
            {
                pass = Conversions.GetMd5Hash(password);
            }
            string sql = string.Format(@"SET DATEFORMAT ymd 
                                        SELECT u.[idUsers], u.[name], u.[email], u.[username], u.[password], 
                                        u.[active], u.[phone], u.[idEmployees], u.[usernameAD], u.automaticApproval, 
                                        u.changePasswordNextLogin, u.adminApproval, e.enable, u.allReasonsAvailable, u.allSectorsAvailable, u.allowCloseTasks,
                                        u.allScalesAvailable, u.showAllTasks, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements 
                                        FROM Users u, Employees e 
                                        WHERE u.deletedAt IS NULL 
                                        AND e.deletedAt IS NULL 
                                        AND e.idEmployees = u.idEmployees 
                                        AND u.password = '{1}' AND (u.username = '{0}')", EscapeSqlValue(username), EscapeSqlValue(pass));
            DataSet dsQuery = GetFromDB(sql);
            if ((dsQuery != null) && (dsQuery.Tables.Count > 0))
            {
                // The three extra columns exist only in the returned DataSet. They carry the token
                // and licence flags handed in by the caller, so code reading the result can take
                // them from the user row itself.
                dsQuery.Tables[0].Columns.Add("pToken", typeof(string));
                dsQuery.Tables[0].Columns.Add("TeleWorkLicense", typeof(bool));
                dsQuery.Tables[0].Columns.Add("TemperatureLicense", typeof(bool));
                AppLog.Log.Debug("table count: " + dsQuery.Tables.Count.ToString());
                // Every matching row gets the same three values. With no matching user the columns
                // exist but the loop does not run, and the DataSet is returned with an empty first
                // table.
                foreach (DataRow r in dsQuery.Tables[0].Rows)
                {
                    r["pToken"] = pToken;
                    AppLog.Log.Debug("pToken assigned.");
                    r["TeleWorkLicense"] = licenseTeleWork;
                    AppLog.Log.Debug("TeleWorkLicense: " + r["TeleWorkLicense"]?.ToString());
                    r["TemperatureLicense"] = licenseTemp;
                    AppLog.Log.Debug("TemperatureLicense: " + r["TemperatureLicense"]?.ToString());
                }

                return dsQuery;
            }
            else
            {
                AppLog.Log.Error("Error getting user detail.", null);
                return null;
            }
        }

        /// <summary>
        /// Same credential handling as the isEncrypted overload, but it returns a single table. It
        /// adds need2FA and the employee's company and personal phone and email columns. It does no
        /// null check or logging of its own and hands back whatever GetFromDBDataTable returns.
        /// </summary>
        public DataTable GetUsers(string username, string password, bool isEncrypted)
        {         
            string pass = password;
            if (!isEncrypted)
            {
                pass = Conversions.GetMd5Hash(password);
            }

            string sql = string.Format(@"SET DATEFORMAT ymd 
                                        SELECT u.[idUsers], u.[name], u.[email], u.[username], u.[password], u.[active], u.[phone], u.[idEmployees], u.[usernameAD], u.automaticApproval, u.changePasswordNextLogin, u.adminApproval, u.need2FA, e.enable, e.companyMobilePhone, e.companyEmail, e.personalMobilePhone, e.personalEmail, u.allReasonsAvailable, u.allSectorsAvailable, u.allowCloseTasks,
                                               u.allScalesAvailable, u.showAllTasks, u.showAllSectorOnSectorsAddMovements, u.notAppearOnSectorsAddMovements 
                                        FROM Users u, Employees e 
                                        WHERE u.deletedAt IS NULL 
                                        AND e.deletedAt IS NULL 
                                        AND e.idEmployees = u.idEmployees 
                                        AND u.password = '{1}' 
                                        AND (u.username = '{0}')", EscapeSqlValue(username), EscapeSqlValue(pass));

            return GetFromDBDataTable(sql, 0);
        }


        #endregion
    }
}
