/*
 * Maintains the application's reference and lookup tables in SQL Server, covering academic
 * degrees, break types, cities, countries, departments, device types, functions and roles,
 * holidays and nationalities, and also runs database version checks, creation, backup, restore and
 * script deployment. Every query is built as a text string: values are pasted in after EscapeSql
 * doubles their single quotes, and timestamps are formatted as "yyyy-MM-dd HH:mm:ss". Many queries
 * start with SET DATEFORMAT ymd so the server reads those timestamps in year-month-day order.
 * Deletes are soft: they stamp deletedAt, and the read queries skip rows where deletedAt is set.
 * Execution and reading go through helpers inherited from MainObject, such as ExecuteScalar,
 * GetFromDB and GetFromDBDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        /// <summary>
        /// Format template for reading one non-deleted profile's name, description and workType;
        /// {0} takes the profile id and ends up inside quotes.
        /// </summary>
        private readonly string SQL_Get_PROFILE_BY_ID = @"SET DATEFORMAT ymd SELECT name, description, workType FROM Profile WHERE deletedAt IS NULL AND idProfile= '{0}'";

        public AuxTables(string conn) => SetConnection(conn);

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// it's becomes it''s; a null input returns null, which string interpolation and
        /// string.Format then render as an empty string.
        /// </summary>
        private static string EscapeSql(string value) => value?.Replace("'", "''");

        /// <summary>
        /// Decides whether a script fragment holds nothing but blank lines and "--" line comments,
        /// so RunScripts can skip it instead of sending it to the server.
        /// </summary>
        private static bool IsCommentOnly(string batch)
        {
            // Splitting on both CRLF and LF handles scripts saved with either line ending;
            // StringSplitOptions.None keeps blank lines, which the trim check below then ignores.
            foreach (string line in batch.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                string trimmed = line.Trim();
                if (trimmed.Length > 0 && !trimmed.StartsWith("--"))
                {
                    return false;
                }
            }
            // Reached when no line has content, so an empty or whitespace-only fragment also
            // counts as comment-only.
            return true;
        }

        public string GetDatabaseVersion()
        {
            // SELECT * means the value read below is whatever column comes first in the DBVersion
            // table's definition.
            string sql = "SELECT * FROM DBVersion WHERE app = 'time' ";
            DataSet dt = GetFromDB(sql);
            if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
            {
                // Only the first row's first column is returned; when the query yields no table or
                // no row, the caller receives an empty string instead of null.
                return dt.Tables[0].Rows[0][0].ToString();
            }
            return "";
        }

        public bool CheckDatabaseExists()
        {
            // sys.databases is a server-wide catalog view, so the lookup goes through
            // GetFromDBMaster and uses the name from GetDatabaseName.
            string sql =
                $"SELECT database_id FROM sys.databases WHERE Name = '{GetDatabaseName()}'; ";
            DataSet dt = GetFromDBMaster(sql);
            if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
            {
                // At least one matching row means a database with that name exists on the server.
                return true;
            }
            return false;
        }

        public int UpdateDatabaseVersion(string version)
        {
            // The version text is escaped and written only to the row where app = 'time'; the
            // caller receives ExecuteScalar's result unchanged.
            string sql = $"UPDATE DBVersion SET version = '{EscapeSql(version)}' WHERE app = 'time' ";
            return ExecuteScalar(sql, false, false, false);
        }

        public int CreateDatabase()
        {
            // The IF NOT EXISTS guard lets this be called again when the database already exists
            // without the CREATE failing; the name is inserted as is, without quotes or brackets.
            string sql =
                $"IF NOT EXISTS(SELECT * FROM sys.databases WHERE name = '{GetDatabaseName()}') CREATE DATABASE {GetDatabaseName()}; ";
            return ExecuteScalarMaster(sql, false);
        }

        public int BackupDataBase(string pathBKLocation)
        {
            // The escaped backup path fills the single placeholder of the SQL_BACKUP_DATABASE
            // template.
            string sql = string.Format(SQL_BACKUP_DATABASE, EscapeSql(pathBKLocation));
            // Passes 300 as the timeout argument, against 1800 for BackupDB and RestoreDB.
            return ExecuteScalarTimeOut(sql, false, false, 300, false);
        }

        public int BackupDB(string pathBKLocation, string dbName)
        {
            // The database name sits in square brackets and the file path inside a quoted literal,
            // so only the path goes through EscapeSql.
            string sql = $"BACKUP DATABASE [{dbName}] TO DISK = '{EscapeSql(pathBKLocation)}' ";
            return ExecuteScalarTimeOut(sql, true, false, 1800, false);
        }

        public int RestoreDB(string pathFile, string dbName)
        {
            // The steps must run in this order: SQL Server will not restore a database that is in
            // use, so the batch switches to master, forces single-user mode with ROLLBACK
            // IMMEDIATE to disconnect other sessions and roll back their transactions, overwrites
            // the database WITH REPLACE, reopens it to all users, and finally switches back to the
            // restored database.
            string sql = $@"
                    USE MASTER; 
                    ALTER DATABASE {dbName}
                    SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
                    RESTORE DATABASE {dbName}
                    FROM DISK = '{EscapeSql(pathFile)}'  WITH REPLACE;
                    ALTER DATABASE {dbName}
                    SET MULTI_USER;
                    USE {dbName}; ";
            return ExecuteScalarTimeOut(sql, true, false, 1800, false);
        }

        /// <summary>
        /// Loads one SQL script chosen by option, fills in the database name, splits the text into
        /// batches and runs them one at a time. It returns -2 when the script cannot be read, -1
        /// when a batch fails, 0 when an optional custom script is missing, and otherwise the
        /// result of the last batch it executed, or 1 if it executed none.
        /// </summary>
        public int RunScripts(int option, string path, string language)
        {
            FileInfo script = null;
            string scriptText = string.Empty;

            // Options 0 to 3 pick fixed script names under path plus "\Database\"; for any value
            // outside 0 to 5, script stays null and the read below throws, so the method returns
            // -2.
            if (option == 0)
            {
                script = new FileInfo(path + "\\Database\\sql.sql");
            }
            else if (option == 1)
            {
                script = new FileInfo(path + "\\Database\\data.sql");
            }
            else if (option == 2)
            {
                // Option 2 picks a data script by language code: "AO" and "MZ" have their own
                // files, and any other code, null included, falls back to PT_data.sql.
                if (language == "AO")
                {
                    script = new FileInfo(string.Format(path + "\\Database\\AO_data.sql", language));
                }
                else if (language == "MZ")
                {
                    script = new FileInfo(string.Format(path + "\\Database\\MZ_data.sql", language));
                }
                else
                {
                    script = new FileInfo(path + "\\Database\\PT_data.sql");
                }
            }
            else if (option == 3)
            {
                script = new FileInfo(path + "\\Database\\update.sql");
            }
            else if (option == 4)
            {
                // Options 4 and 5 are optional scripts: when the file is absent the method returns
                // 0 at once and nothing runs.
                if (!File.Exists(path + "Database\\customsql.sql"))
                {
                    return 0;
                }
                script = new FileInfo(path + "Database\\customsql.sql");
            }
            else if (option == 5)
            {
                if (!File.Exists(path + "Database\\customupdate.sql"))
                {
                    return 0;
                }
                script = new FileInfo(path + "Database\\customupdate.sql");
            }

            try
            {
                // The script is decoded with Windows code page 1252, so accented characters in the
                // file are read in that encoding.
                using (StreamReader streamReader = new StreamReader(script.FullName, Encoding.GetEncoding(1252)))
                {
                    scriptText = streamReader.ReadToEnd();
                }
                // A DB_NAME placeholder is replaced everywhere with the configured database name;
                // only a script without that placeholder that starts with "USE " is instead cut
                // down to the text from the first "IF".
                if (scriptText.Contains("DB_NAME"))
                {
                    scriptText = scriptText.Replace("DB_NAME", GetDatabaseName());
                }
                else if (scriptText.StartsWith("USE "))
                {
                    // If such a script contains no "IF", IndexOf returns -1 and Remove throws; the
                    // catch below then logs the error and returns -2.
                    scriptText = scriptText.Remove(0, scriptText.IndexOf("IF"));
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Cannot load Update Script!! ", ex);
                return -2;
            }

            int result = 1;
            try
            {
                // Batches are separated only by the exact token " GO " with a space on each side,
                // and RemoveEmptyEntries drops empty pieces between adjacent separators.
                string[] commands = scriptText.Split(new[] { " GO " }, StringSplitOptions.RemoveEmptyEntries);

                // Execute the SQL Commands accordingly
                for (int i = 0; i < commands.Length; i++)
                {
                    // Empty fragments, bare line breaks and fragments that hold only comments
                    // are not sent to the server.
                    if (commands[i] == string.Empty || commands[i] == "\r\n" || IsCommentOnly(commands[i]))
                    {
                        continue;
                    }
                    try
                    {
                        // Each batch is passed with a timeout argument of 300, and its return
                        // value is kept in result, which is what the method finally returns.
                        result = ExecuteScalarTimeOut(commands[i], true, true, 300, true);
                        if (result < 0)
                        {
                            // A failed batch that contains the check for a radius column on Zones
                            // is tolerated and the loop goes on; if it is the last batch, its
                            // negative result is what the method returns.
                            if (commands[i].Contains("select * from sys.columns where Name = N'radius' and Object_ID = Object_ID(N'Zones')"))
                            {
                                continue;
                            }
                            else
                            {
                                // Any other failed batch stops the run at once, and later batches
                                // are not executed.
                                return -1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The log entry holds the full text of the failing batch and the exception
                        // message; the same radius-column exception then applies as for a negative
                        // result.
                        string errorText = $"bool ProcessDump(Session pXpoSession, string pFilename, string pCommandSeparator, Dictionary<string, string> pReplaceables) :: Error executing Sql Command: [{commands[i]}]{Environment.NewLine}Exception: [{ex.Message}]";
                        AppLog.Log.Error($"{errorText} : {ex.Message}", ex);
                        if (commands[i].Contains("select * from sys.columns where Name = N'radius' and Object_ID = Object_ID(N'Zones')"))
                        {
                            continue;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only if something outside a single batch's own try throws; the whole
                // script text is logged at debug level before the error.
                result = -1;
                AppLog.Log.Debug("ExecuteScalar: " + scriptText);
                AppLog.Log.Error("ExecuteScalar: " + ex.Message, ex);
            }

            return result;
        }

        public int addAcademicDegree(string name, string description)
        {
            string idAcademicDegree = Guid.NewGuid().ToString();
            // A new GUID becomes the key, and the name and description are escaped; the creation
            // time is filled in by Conversions.DateTimeNowToString with the second argument false.
            string sql = string.Format(SQL_INSERT_AcademicDegree, idAcademicDegree, EscapeSql(name), EscapeSql(description), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            // Returns 0 whatever ExecuteScalar reports, so callers cannot tell from this value
            // whether the insert failed; change and delete for academic degrees behave the same
            // way.
            return 0;
        }

        public int changeAcademicDegree(string idAcademicDegree, string name, string description)
        {
            string sql = string.Format(SQL_UPDATE_AcademicDegree, EscapeSql(name), EscapeSql(description), EscapeSql(idAcademicDegree), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delAcademicDegree(string idAcademicDegree)
        {
            string sql = string.Format(SQL_DEL_AcademicDegree, EscapeSql(idAcademicDegree), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetAllAcademicDegree()
        {
            // SET DATEFORMAT ymd only affects how the server parses date strings in this batch;
            // here it precedes a plain read of all non-deleted rows, sorted by name.
            string sql = @"SET DATEFORMAT ymd SELECT * FROM AcademicDegree WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAcademicDegreeById(string idAcademicDegree)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM AcademicDegree WHERE idAcademicDegree = '{EscapeSql(idAcademicDegree)}' AND deletedAt IS NULL ";
            return GetFromDBDataTable(sql, 0);
        }

        public int addBreakType(string name, string description, DateTime duration)
        {
            string idBreakType = Guid.NewGuid().ToString();
            // The duration DateTime is stored as a full "yyyy-MM-dd HH:mm:ss" string, so its date
            // part is saved along with the time.
            string sql = string.Format(SQL_INSERT_BreakType, idBreakType, EscapeSql(name), EscapeSql(description), Conversions.DateTimeToString(duration, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int changeBreakType(string idBreakType, string name, string description, DateTime duration)
        {
            string sql = string.Format(SQL_UPDATE_BreakType, EscapeSql(name), EscapeSql(description), Conversions.DateTimeToString(duration, "yyyy-MM-dd HH:mm:ss"), EscapeSql(idBreakType), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delBreakType(string idBreakType)
        {
            string sql = string.Format(SQL_DEL_BreakType, EscapeSql(idBreakType), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetAllBreakType()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM Breaktype WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataSet GetBreakTypeById(string idBreakType)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM Breaktype WHERE deletedAt IS NULL AND idBreakType = '{EscapeSql(idBreakType)}' ";
            DataSet data = GetFromDB(sql);
            // A DataSet with at least one table is returned even when that table has no rows, so
            // callers must check the row count to tell "not found"; null means the read itself
            // produced no table, and that case is logged.
            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error selecting breaktypes!", null);
            return null;
        }

        public int addCity(string name)
        {
            //Insert new city
            string idCity = Guid.NewGuid().ToString();
            string sql = string.Format(SQL_INSERT_City, idCity, EscapeSql(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            // Unlike the other add methods here, addCity passes ExecuteScalar's result on to the
            // caller instead of returning a fixed 0.
            return ExecuteScalar(sql, false, false, false);
        }

        public int changeCity(string idCity, string name)
        {
            string sql = string.Format(SQL_UPDATE_City, EscapeSql(name), EscapeSql(idCity), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delCity(string idCity)
        {
            string sql = string.Format(SQL_DEL_City, EscapeSql(idCity), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetAllCities()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM City WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetCitiesByName(string name)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM City WHERE name = '{EscapeSql(name)}' AND deletedAt IS NULL ";
            return GetFromDBDataTable(sql, 0);
        }

        public DataSet GetCitiesById(string idCity)
        {
            // Only the id and name columns are read, not every column as in the other city
            // queries.
            string sql = $@"SET DATEFORMAT ymd SELECT [idCity], [name] FROM City WHERE idCity = '{EscapeSql(idCity)}' AND deletedAt IS NULL ";
            DataSet data = GetFromDB(sql);
            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error Selecting all cities!", null);
            return null;
        }

        public int addCountry(string name)
        {
            string idCountry = Guid.NewGuid().ToString();
            string sql = string.Format(SQL_INSERT_Country, idCountry, EscapeSql(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int changeCountry(string idCountry, string name)
        {
            string sql = string.Format(SQL_UPDATE_Country, EscapeSql(name), EscapeSql(idCountry), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delCountry(string idCountry)
        {
            string sql = string.Format(SQL_DEL_Country, EscapeSql(idCountry), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetAllCountries()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM Country WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetCountryByName(string countryName)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM [Country] WHERE deletedAt IS NULL AND name = '{EscapeSql(countryName)}'";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetCountryById(string idCountry)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM [Country] WHERE deletedAt IS NULL AND idCountry = '{EscapeSql(idCountry)}'";
            return GetFromDBDataTable(sql, 0);
        }

        public int unboundUsersDepart(string idDepartment)
        {
            // Soft-deletes every active user link to the department in one statement by stamping
            // deletedAt with the current time.
            string sql = $"UPDATE UsersDepartment SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' WHERE deletedAt IS NULL AND idDepartment = '{EscapeSql(idDepartment)}'";

            // Only a negative ExecuteScalar result is treated as failure; zero affected rows still
            // returns 0.
            if (ExecuteScalar(sql, false, false, false) < 0)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns the department id passed in when at least one non-deleted employee belongs to
        /// it, "0" when none does or the read gives no table, and "-1" when the query throws.
        /// </summary>
        public string hasEmployees(string idDepartment)
        {
            //returns the Department id if he have Employees else returns a "0"
            string sql = $@"SET DATEFORMAT ymd SELECT idEmployees From Employees Where deletedAt IS NULL AND idDepartment = '{EscapeSql(idDepartment)}'";
            try
            {
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    if (data.Tables.Count > 0)
                    {
                        if (data.Tables[0].Rows.Count != 0)
                        {
                            return idDepartment;
                        }
                    }
                }
            }
            catch
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("Error SQL_CheckForUsers!", null);
                return "-1";
            }

            return "0";
        }

        private int unboundEmployees(string Employees)
        {
            // Moves one employee to a fixed department id written as a literal here and stamps
            // updatedAt; the method returns 0 in every path.
            string sql = "UPDATE Employees SET idDepartment='623e6c22-5f51-469d-851e-818b95d5bf33', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idEmployees='" + EscapeSql(Employees) + "'";
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Reads the active employees of the department and reassigns each one through
        /// unboundEmployees; because that helper returns 0 in every path, the result is 0 unless
        /// the read throws, which gives -1.
        /// </summary>
        public int unboundEmployeesDepart(string idDepart)
        {
            //unbound the Employees from this Department
            int flag = 0;
            string sql = $@"SET DATEFORMAT ymd SELECT idEmployees From Employees Where deletedAt IS NULL AND idDepartment= '{EscapeSql(idDepart)}'";
            try
            {
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    if (data.Tables.Count > 0)
                    {
                        if (data.Tables[0].Rows.Count != 0)
                        {
                            for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                            {
                                // Each update runs as its own statement, one round trip per
                                // employee; there is no shared transaction, so a throw partway
                                // through leaves the earlier employees already moved.
                                int result = unboundEmployees(data.Tables[0].Rows[i]["idEmployees"].ToString());
                                if (result != 0)
                                {
                                    flag = -1;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("Error SQL_CheckForUsers!", null);
                return -1;
            }

            return flag;
        }

        public DataTable GetDepartmentName(string idDepart)
        {
            // Unlike the other department reads, this one has no deletedAt filter, so it also
            // returns the name of a soft-deleted department.
            string sql = $@"SET DATEFORMAT ymd SELECT name FROM Department WHERE idDepartment= '{EscapeSql(idDepart)}'";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetDepartmentsDetails(string idDepartment)
        {
            string sql =
                $@"SET DATEFORMAT ymd SELECT * FROM Department WHERE deletedAt IS NULL AND idDepartment= '{EscapeSql(idDepartment)}'";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable getDepartmentByCode(string code)
        {
            string sql =
                $@"SET DATEFORMAT ymd SELECT * FROM Department WHERE deletedAt IS NULL AND code = '{EscapeSql(code)}'";
            return GetFromDBDataTable(sql, 0);
        }

        /// <summary>
        /// Same contract as hasEmployees, but checks active rows in UsersDepartment: the id passed
        /// in when users are linked, "0" when none are, "-1" when the query throws.
        /// </summary>
        public string hasuser(string idDepartment)
        {
            //returns the Department id if he have users else returns a "0"
            string sql = $@"SET DATEFORMAT ymd SELECT idUsers From UsersDepartment Where deletedAt IS NULL AND idDepartment='{EscapeSql(idDepartment)}'";
            try
            {
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    if (data.Tables.Count > 0)
                    {
                        if (data.Tables[0].Rows.Count != 0)
                        {
                            return idDepartment;
                        }
                    }
                }
            }
            catch
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("Error SQL_CheckForUsers!", null);
                return "-1";
            }
            return "0";
        }

        public string addDepartment(string idFather, string name, string description, string code, string css)
        {
            string idDepartment = Guid.NewGuid().ToString();
            // Arguments fill the SQL_INSERT_Department template in this order: new id, father id,
            // name, description, timestamp, code, css.
            string sql = string.Format(SQL_INSERT_Department, idDepartment, EscapeSql(idFather), EscapeSql(name), EscapeSql(description), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSql(code), EscapeSql(css));
            // Returns the new department's GUID on success, or "-1" when ExecuteScalar reports a
            // negative result.
            return ExecuteScalar(sql, false, false, false) < 0 ? "-1" : idDepartment;
        }

        public int updateDepartment(string idDepartment, string name)
        {
            // Sets only the name, with no deletedAt filter and no updatedAt stamp, and returns 0
            // whatever ExecuteScalar reports.
            string sql = $"SET DATEFORMAT ymd UPDATE [Department] SET name = '{EscapeSql(name)}' WHERE idDepartment = '{EscapeSql(idDepartment)}'";
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public string GetDepartmentByName(string name)
        {
            string idDepartment = "-1";
            try
            {
                string sql = $@"SET DATEFORMAT ymd SELECT idDepartment,idFather,name,description, ISNULL([code], '') as code, ISNULL([css], '') as css FROM Department WHERE deletedAt IS NULL AND (name = '{EscapeSql(name)}') ";
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    // Tables[0] is read without checking the table count; if the query returns no
                    // table, the exception is caught and "-1" comes back, the same value as when
                    // no department has that name.
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        // With several active departments sharing a name, the id from whichever
                        // row the server returns first is used, since the query has no ORDER BY.
                        idDepartment = data.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error get Department by name!", ex);
                return "-1";
            }
            return idDepartment;
        }

        /// <summary>
        /// Returns the active child departments of idFather, or null both when there are none and
        /// when the read fails, so callers cannot tell those two cases apart by the result.
        /// </summary>
        public DataTable GetDepartmentChilds(string idFather)
        {
            //search all Departments, to see if they have idFather with a specific name
            try
            {
                string sql = $@"SET DATEFORMAT ymd SELECT idDepartment, idFather FROM Department WHERE deletedAt IS NULL AND (idFather = '{EscapeSql(idFather)}') ";
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        return data.Tables[0];
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error get Department by name!", ex);
                return null;
            }

            return null;
        }

        public DataTable GetDepartmentDataTableByName(string name)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT idDepartment,idFather,name,description, ISNULL([code], '') as code, ISNULL([css], '') as css FROM Department WHERE deletedAt IS NULL AND (name = '{EscapeSql(name)}') ";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetDepartmentDataTableById(string idDepartment)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT idDepartment,idFather,name,description, ISNULL([code], '') as code, ISNULL([css], '') as css FROM Department WHERE deletedAt IS NULL AND (idDepartment = '{EscapeSql(idDepartment)}') ";
            return GetFromDBDataTable(sql, 0);
        }

        public string GetDepartmentByNameAndFather(string name, string father)
        {
            string idDepartment = "-1";
            try
            {
                // Matches on the name and the father id together, so two departments with the same
                // name under different parents are told apart; "-1" means not found or an error.
                string sql = @"SET DATEFORMAT ymd SELECT idDepartment,idFather,name,description FROM Department WHERE deletedAt IS NULL AND (name = '{0}' and idFather = '{1}')";
                sql = string.Format(sql, EscapeSql(name), EscapeSql(father));
                DataSet data = GetFromDB(sql);
                if (data != null)
                {
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        idDepartment = data.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error get Department by name!", ex);
                return "-1";
            }

            return idDepartment;
        }

        public int changeDepartment(string idDepartment, string idFather, string name, string description, string code, string css)
        {
            // The argument order differs from the insert: father id, name, description, department
            // id, timestamp, code, css, matching the SQL_UPDATE_Department template's
            // placeholders.
            string sql = string.Format(SQL_UPDATE_Department, EscapeSql(idFather), EscapeSql(name), EscapeSql(description), EscapeSql(idDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSql(code), EscapeSql(css));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int ChangeDepartmentName(string idDepartment, string name)
        {
            string sql = string.Format(SQL_UPDATE_Department_Name, EscapeSql(name), EscapeSql(idDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delDepartment(string idDepartment)
        {
            string sql = string.Format(SQL_DEL_Department, EscapeSql(idDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Returns the active departments visible to the user: all of them for an administrator,
        /// otherwise only those allowed by the user's department permissions. It returns null when
        /// those permissions cannot be read.
        /// </summary>
        public DataTable getAllDepartments(string idUser)
        {
            bool isAdmin = false;

            DataTable rolesDT = GetUserRoles(idUser);
            // Admin status is decided from the first role row alone; Guid.Parse throws if that
            // idRoles value is not in GUID format.
            if (rolesDT != null && rolesDT.Rows.Count > 0 && Guid.Parse(rolesDT.Rows[0]["idRoles"].ToString()) == AppIdentifiers.idRolesAdmin)
            {
                isAdmin = true;
            }

            string sql = @"SET DATEFORMAT ymd SELECT [idDepartment], [idFather], [name], [description], ISNULL([code], '') as code, ISNULL([css], '') as css FROM Department WHERE deletedAt IS NULL";

            if (!isAdmin)
            {
                DataSet dataSet = getUserDepartments(idUser);
                if (dataSet.Tables.Count != 0)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Parameters.AddUserDepartmentsPermissions extends the query with the
                        // user's department filter and the employee id from getIdEmployee; the
                        // ORDER BY is appended afterwards so it stays at the end of the statement.
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dataSet.Tables[0], string.Empty, getIdEmployee(idUser), false, "");
                    }
                    else
                    {
                        // A user without department links gets an empty table with the same six
                        // columns as the real query, so code bound to those columns still works.
                        DataTable emptyDT = new DataTable();
                        emptyDT.Columns.Add("idDepartment", typeof(string));
                        emptyDT.Columns.Add("idFather", typeof(string));
                        emptyDT.Columns.Add("name", typeof(string));
                        emptyDT.Columns.Add("description", typeof(string));
                        emptyDT.Columns.Add("code", typeof(string));
                        emptyDT.Columns.Add("css", typeof(string));

                        return emptyDT;
                    }
                }
                else
                {
                    // A DataSet with no tables at all is treated as a failure to read the
                    // permissions, so the caller receives null.
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!", null);
                    return null;
                }
            }

            sql += " ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAllDevicesType()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM DevicesType WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAllDevicesTypeBrand()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM DevicesTypeBrand WHERE deletedAt IS NULL ";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetDevicesTypeModel(string idDevicesTypeBrand, string type)
        {
            string sqlWhereIdDevicesTypeBrand = "";
            // An empty string means "no filter" for either argument: for example ("", "X") keeps
            // only the deviceType filter; a null argument is not empty, so it adds a filter
            // against an empty literal.
            if (idDevicesTypeBrand != "")
            {
                sqlWhereIdDevicesTypeBrand = $" AND idDevicesTypeBrand = '{EscapeSql(idDevicesTypeBrand)}' ";

            }

            string sqlWhereDeviceType = "";
            if (type != "")
            {
                sqlWhereDeviceType = $" AND deviceType = '{EscapeSql(type)}' ";
            }

            string sql = $@"SET DATEFORMAT ymd SELECT * FROM DevicesTypeModel WHERE deletedAt IS NULL {sqlWhereIdDevicesTypeBrand} {sqlWhereDeviceType} ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAllExceptionType()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM ExceptionType WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAllFunctions()
        {
            //Get all functions
            string sql = "SET DATEFORMAT ymd SELECT [idFunctions], [name], [description] FROM Functions WHERE deletedAt IS NULL AND name NOT LIKE 'APP access%' AND name NOT LIKE 'Funcionário' AND name NOT LIKE 'Gestor' AND name NOT LIKE 'Total' ORDER BY Name";
            // NOT LIKE without a wildcard acts as plain inequality, so only the 'APP access'
            // pattern removes a whole prefix; the other three names are excluded exactly.
            return GetFromDBDataTable(sql, 0);
        }

        public DataSet GetAllFunctionsMobile()
        {
            //Get all functions of Mobile
            string sql = "SET DATEFORMAT ymd SELECT [idFunctions], [name], [description] FROM Functions WHERE deletedAt IS NULL AND name LIKE '%Mobile%' ORDER BY Name";
            DataSet data = GetFromDB(sql);
            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getiing all functions", null);
            return null;
        }

        public int addFunctionsRoles(string idFunction, string idRole)
        {
            //Insert new functionrole
            string idFunctionRole = Guid.NewGuid().ToString();
            // The fixed 0 fills the fourth placeholder of SQL_INSERT_FunctionsRoles, between the
            // role id and the timestamp.
            string sql = string.Format(SQL_INSERT_FunctionsRoles, idFunctionRole, EscapeSql(idFunction), EscapeSql(idRole), 0, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delFunctionsRoles(string idFunctionsRoles)
        {
            // Soft-deletes one function-role link by its own id, while DeleteFunctionsRolesByRole
            // below stamps every active link of a role at once.
            string sql = $"SET DATEFORMAT ymd UPDATE FunctionsRoles SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' WHERE deletedAt IS NULL AND idFunctionsRoles = '{EscapeSql(idFunctionsRoles)}'";
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int DeleteFunctionsRolesByRole(string idRoles)
        {
            string sql = $"SET DATEFORMAT ymd UPDATE FunctionsRoles SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' WHERE deletedAt IS NULL AND idRoles = '{EscapeSql(idRoles)}'";
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable getRoleFunctions(string idRole)
        {
            //Get functions from a determinate role
            string sql =
                $"SET DATEFORMAT ymd SELECT f.* FROM FunctionsRoles as fr, Functions as f WHERE fr.deletedAt IS NULL AND f.deletedAt IS NULL AND fr.idFunctions = f.idFunctions AND fr.idRoles = '{EscapeSql(idRole)}';";
            return GetFromDBDataTable(sql, 0);
        }

        public DataSet getRoleFunctionsMobile(string idRole)
        {
            string sql = string.Format(SQL_GET_ROLES_FunctionsMobile, EscapeSql(idRole));
            DataSet data = GetFromDB(sql);
            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error Getting Role Functions.", null);
            return null;
        }

        public string addHolidays(int day, int month, int year, bool fixe, string name, string description, string holidayCity, bool halfDay)
        {
            string idHolidays = Guid.NewGuid().ToString();
            // Integers and the BoolToInt flags are written as quoted strings and left to the
            // server to convert; the method returns the new GUID, or "-1" on a negative
            // ExecuteScalar result.
            string sql = $"SET DATEFORMAT ymd INSERT INTO [Holidays] (idHolidays, day, month, year, fixed, name, description, holidayCity, createdAt, halfDay) VALUES ('{idHolidays}', '{day}', '{month}', '{year}', '{Conversions.BoolToInt(fixe)}', '{EscapeSql(name)}', '{EscapeSql(description)}', '{EscapeSql(holidayCity)}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}', '{Conversions.BoolToInt(halfDay)}')";
            return ExecuteScalar(sql, false, false, false) < 0 ? "-1" : idHolidays;
        }

        public int changeHolidays(string idHolidays, int day, int month, int year, bool fixe, string name, string description, string holidayCity, bool halfDay)
        {
            // Rewrites every column of the holiday, including fixed and halfDay, and returns 0
            // whatever ExecuteScalar reports.
            string sql = $"SET DATEFORMAT ymd UPDATE [Holidays] SET day = '{day}', month = '{month}', year = '{year}', fixed = '{Conversions.BoolToInt(fixe)}', name = '{EscapeSql(name)}', description = '{EscapeSql(description)}', holidayCity= '{EscapeSql(holidayCity)}', updatedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}', halfDay = '{Conversions.BoolToInt(halfDay)}' WHERE idHolidays = '{EscapeSql(idHolidays)}'";
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int delHolidays(string idHolidays)
        {
            string sql = string.Format(SQL_DEL_Holidays, EscapeSql(idHolidays), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetAllHolidays()
        {
            //Get all holidays
            string sql = $@"SET DATEFORMAT ymd 
            SELECT h.*, c.name as city
            FROM Holidays h
            LEFT JOIN City c ON c.idCity = h.holidayCity
            WHERE h.deletedAt IS NULL
            ORDER BY month, day ";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetHolidaysByID(string idHoliday)
        {
            string sql = $"SET DATEFORMAT ymd SELECT * FROM Holidays where deletedAt IS NULL AND idHolidays = '{EscapeSql(idHoliday)}' ";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetHolidayFromDate(DateTime date)
        {
            // A holiday matches when its day and month equal the date's and either its year equals
            // the date's year or fixed = 1; for example, a date with day 25 and month 12 matches a
            // fixed holiday stored under any year, but a non-fixed one only when the years match.
            string sql = $"SET DATEFORMAT ymd SELECT [idHolidays], [day], [month], [year], [fixed], [name], [description], [holidayCity], halfDay FROM Holidays WHERE deletedAt IS NULL AND day = '{date.Day}' AND month = '{date.Month}' AND (year = '{date.Year}' OR fixed = 1)";
            return GetFromDBDataTable(sql, 0);
        }

        public DataTable GetAllMovimentsType()
        {
            string sql = @"SET DATEFORMAT ymd SELECT * FROM MovimentsType WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(sql, 0);
        }

        public int addNationality(string name)
        {
            //Insert new Nationality
            string idNationality = Guid.NewGuid().ToString();
            // Follows the same pattern as addCountry: a new GUID, the escaped name and a
            // timestamp, with 0 returned whatever ExecuteScalar reports.
            string sql = string.Format(SQL_INSERT_Nationality, idNationality, EscapeSql(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }
    }
}
