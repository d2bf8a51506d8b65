/*
 * Reads and writes SQL Server rows for cloud service staff and tasks, app versions, QR-code
 * lookups, task assignments, user reasons, material requests with their files and messages, and
 * warnings. Each method builds one SQL string with string.Format or concatenation, passes text
 * values through SqlText or SqlTextList first, and runs it with GetFromDB, GetFromDBDataTable,
 * ExecuteScalar or ExecuteNonQuery. Most readers return the first result table, or log the query
 * and return null when no table comes back. Rows are soft-deleted by stamping deletedAt, and most
 * reads filter on deletedAt IS NULL. A material request is inserted under a new GUID before its
 * files and first message are stored under that GUID, so those rows always follow the request row.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;
using track.domain;
using track.infrastructure.logging;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        /// <summary>
        /// Escapes one value for a single-quoted SQL literal by doubling each quote, so O'Brien
        /// becomes O''Brien. A null input stays null, which string.Format then writes as an empty
        /// string between the quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated list into quoted SQL literals for an IN clause. For example, a,
        /// 'b', c'd becomes 'a', 'b', 'c''d'.
        /// </summary>
        private static string SqlTextList(string values)
        {
            // Null or empty input is returned unchanged, without quotes.
            if (string.IsNullOrEmpty(values))
                return values;

            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // An item already wrapped in quotes is unwrapped and its doubled quotes are
                // collapsed, so that SqlText does not escape it twice. A lone quote is shorter
                // than 2 characters and is escaped as it is; an empty item from ",," becomes ''.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                items[i] = "'" + SqlText(item) + "'";
            }
            return string.Join(", ", items);
        }

        /// <summary>
        /// Links an employee to a cloud service under a new GUID and stamps createdAt with the
        /// current time.
        /// </summary>
        public int AddCloudServiceEmployees(string idEmployee, string idCloudService)
        {
            string guid = System.Guid.NewGuid().ToString();

            // SET DATEFORMAT ymd makes SQL Server read the yyyy-MM-dd HH:mm:ss createdAt literal
            // as year-month-day.
            string query = string.Format(@"SET DATEFORMAT ymd INSERT INTO CloudServiceEmployees (idCloudServiceEmployees, idEmployees, idCloudService, createdAt) " +
               "Values('{0}', '{1}', '{2}', '{3}')", guid, SqlText(idEmployee), SqlText(idCloudService), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            ExecuteScalar(query);

            // Returns 0 whatever ExecuteScalar reports, so callers cannot detect a failed insert
            // from this value.
            return 0;
        }

        /// <summary>
        /// Joins each active link to its employee, adding the employee's number and name to the
        /// link columns. The query result is handed back from GetFromDBDataTable as is.
        /// </summary>
        public DataTable GetCloudServiceEmployees(string idCloudService)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT cse.*, e.number, e.name FROM CloudServiceEmployees cse, Employees e WHERE cse.deletedAt IS NULL AND cse.idEmployees = e.idEmployees AND cse.idCloudService = '{0}' ", SqlText(idCloudService));
            return GetFromDBDataTable(query);
        }

        /// <summary>
        /// Lists a cloud service's task rows, newest first. It returns null, after logging the
        /// query, when no table comes back.
        /// </summary>
        public DataTable GetCloudServiceTask(string idCloudService)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT * FROM CloudServiceTask WHERE idCloudService = '{0}' ORDER BY createdAt DESC", SqlText(idCloudService));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Error("GetCloudServiceTask", null);
            return null;
        }

        /// <summary>
        /// Same as GetCloudServiceTask, but finds the service by its name through a join on
        /// CloudService. If several services share the name, their tasks are merged into one list.
        /// </summary>
        public DataTable GetCloudServiceTaskByName(string name)
        {
            string query = string.Format(@"SET DATEFORMAT ymd 
            SELECT cst.*
            FROM CloudServiceTask cst, CloudService cs
            WHERE cst.idCloudService = cs.idCloudService AND cs.name = '{0}'
            ORDER BY cst.createdAt DESC", SqlText(name));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Error("GetCloudServiceTaskByName!", null);
            return null;
        }

        /// <summary>
        /// Upserts one version row per app and hardwareID pair. The first call for a pair inserts
        /// it, and later calls overwrite version, ip and port.
        /// </summary>
        public int UpdateAppsVersion(string app, string version, string hardwareID, string ip)
        {
            // Placeholders {0} and {2} appear in both the EXISTS test and the write, so the key
            // being tested is the key being written. Port is always written as the integer literal
            // supplied as {4}.
            string query = string.Format(@"IF NOT EXISTS (SELECT * FROM AppsVersion WHERE app = '{0}' AND hardwareID = '{2}')
            BEGIN
            INSERT INTO AppsVersion(app, version, hardwareID, ip, port) VALUES('{0}', '{1}', '{2}', '{3}', '{4}')
            END
            ELSE
            BEGIN
            UPDATE AppsVersion SET version = '{1}', ip = '{3}', port = '{4}' WHERE app = '{0}' AND hardwareID = '{2}'
            END ", SqlText(app), SqlText(version), SqlText(hardwareID), SqlText(ip), 8220);

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Returns every version row for an app, one per hardwareID written by UpdateAppsVersion.
        /// </summary>
        public DataTable GetAppsVersion(string app)
        {
            string query = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM AppsVersion
            WHERE app = '{0}' ", SqlText(app));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Error("GetCloudServiceTaskByName!", null);
            return null;
        }

        /// <summary>
        /// Resolves a QR code image name to the idEmployees of an employee whose QR row and
        /// employee row are both active. An empty string stands for "not found" and for every
        /// failure.
        /// </summary>
        public string getIdEmployeeByQrCodeNumber(string EmployeesQRCode)
        {
            try
            {
                {
                    // The link through Employees drops QR codes whose employee has been
                    // soft-deleted.
                    string query = string.Format("SET DATEFORMAT ymd SELECT QR.idEmployees FROM EmployeesQRCode QR, Employees E " +
             "WHERE QR.deletedAt IS NULL AND E.deletedAt IS NULL AND QR.idEmployees = E.idEmployees AND imageName = '{0}'", SqlText(EmployeesQRCode));

                    // The query is logged on every call, not only when it fails.
                    AppLog.Log.Info(query);

                    DataSet ds = GetFromDB(query);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            try
                            {
                                // Only the first column of the first row is read. With no matching
                                // row, Rows[0] throws, and the inner catch turns that into a
                                // logged empty string.
                                return ds.Tables[0].Rows[0][0].ToString();
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Info(query);
                                AppLog.Log.Error("Error getting user idEmployee", ex);
                                return "";
                            }
                        }
                    }
                    return "";
                }
            }
            catch
            {
                // Catches any other exception, for example one raised while the query runs, and
                // returns an empty string without logging it.
                return "";
            }
        }

        /// <summary>
        /// Lists the tasks assigned to an employee, sorted by task name. Each row has both tables'
        /// columns plus a display column codeName.
        /// </summary>
        public DataTable GetEmployeesTaskManagement(string idEmployees)
        {
            string query;
            // codeName joins code and name with " - ", so code A1 and name Paint give "A1 -
            // Paint".
            query = string.Format(@"SET DATEFORMAT ymd SELECT *, (tm.[code] + ' - ' + tm.[name]) as codeName FROM EmployeesTaskManagement ez, TaskManagement tm WHERE ez.deletedAt IS NULL AND ez.idTaskManagement = tm.idTaskManagement AND ez.idEmployees = '{0}' ORDER BY tm.name ", SqlText(idEmployees));

            DataSet ds = GetFromDB(query);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Error("Error getting GetEmployeesTaskManagement", null);
            return null;
        }

        /// <summary>
        /// Adds one user-to-reason link under a new GUID. The ExecuteScalar result is passed back
        /// to the caller.
        /// </summary>
        public int AddUsersReasons(string idUser, string idReasons)
        {
            string guid = System.Guid.NewGuid().ToString();

            string query = string.Format("SET DATEFORMAT ymd INSERT INTO [UsersReasons] (idUsersReasons, idUsers, idReasons, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                guid, SqlText(idUser), SqlText(idReasons), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Soft-deletes every active reason link of the user in one statement, so GetUsersReasons
        /// returns nothing for that user afterwards.
        /// </summary>
        public int DeleteUsersReasons(string idUsers)
        {
            string query = string.Format("SET DATEFORMAT ymd UPDATE UsersReasons SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'",
                SqlText(idUsers), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Returns each active reason of the user, with the full Reasons row and the user id,
        /// sorted by reason name.
        /// </summary>
        public DataTable GetUsersReasons(string idUsers)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT ur.[idUsers], r.* FROM UsersReasons ur, Reasons r WHERE ur.deletedAt IS NULL AND ur.idUsers = '{0}' AND ur.idReasons = r.idReasons order by r.name", SqlText(idUsers));
            return GetFromDBDataTable(query);
        }

        /// <summary>
        /// Soft-deletes all active attachments of a material request at once.
        /// GetMaterialRequestFiles and GetMaterialRequestFileByIdRequestFile then skip them.
        /// </summary>
        public int DeleteMaterialRequestFiles(string idMaterialRequest)
        {
            string query = string.Format(@"SET DATEFORMAT ymd UPDATE MaterialRequestFiles SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idMaterialRequest = '{0}' AND deletedAt IS NULL ", SqlText(idMaterialRequest), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Lists material requests created between startDate and endDate (inclusive) that the user
        /// may see. option 1, 2 and 3 filter on status 0, 1 and 2; any other value keeps all
        /// statuses.
        /// </summary>
        public DataTable GetMaterialRequestByUser(string idUser, DateTime startDate, DateTime endDate, int option)
        {
            string condition = "";
            bool isAdminWithAccessToEverything = false;
            if (option == 1) //Em processamento
            {
                condition = "AND mr.status = 0";
            }
            else if (option == 2) //Em procesamento final
            {
                condition = "AND mr.status = 1";
            }
            else if (option == 3) //Concluídos
            {
                condition = "AND mr.status = 2";
            }

            // The status condition is placed right after the date range. Permission clauses are
            // appended next and ORDER BY last, so each addition stays inside the WHERE clause.
            string query = string.Format(@"SET DATEFORMAT ymd SELECT e.number, e.name, mr.*, e.photo as photoName FROM MaterialRequest mr, Employees e WHERE mr.deletedAt IS NULL AND mr.idEmployees = e.idEmployees AND mr.createdAt BETWEEN '{1}' AND '{2}' {3}", idUser, track.domain.Helpers.Conversions.DateTimeToString(startDate), track.domain.Helpers.Conversions.DateTimeToString(endDate), condition);

            bool isOnlyData = false;
            // Only the first role row is used. It decides both the own-data restriction and the
            // admin check.
            DataTable userPermissions = GetUserRoles(idUser);
            if (userPermissions != null && userPermissions.Rows.Count > 0)
            {
                if (userPermissions.Rows.Count > 0)
                {
                    // An onlyIsData value of 1 limits the list to requests of the user's own
                    // employee record. It also skips the department scoping below, even for an
                    // admin.
                    if (Convert.ToInt32(userPermissions.Rows[0]["onlyIsData"]) == 1)
                    {
                        isOnlyData = true;
                        query += " AND e.idEmployees = '" + getIdEmployee(idUser) + "' ";
                    }
                    // The stored role id is lower-cased before it is compared with the admin role
                    // identifier's string form.
                    string idRole = userPermissions.Rows[0]["idRoles"].ToString().ToLower();
                    if (idRole == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        isAdminWithAccessToEverything = true;
                    }
                }
            }

            // Users who are neither admin nor own-data-only are scoped by department. If the
            // department lookup returns no table at all, the method logs it and returns null
            // instead of an unfiltered list.
            if (!isAdminWithAccessToEverything && !isOnlyData)
            {
                DataSet userDepartments = getUserDepartments(idUser);
                if (userDepartments.Tables.Count > 0)
                {
                    string idEmployeeNumber = getIdEmployee(idUser);
                    if (userDepartments.Tables[0].Rows.Count > 0)
                    {
                        // With department rows present, the filter clause comes from
                        // Parameters.AddUserDepartmentsPermissions, given the employee alias "e"
                        // and the user's employee id.
                        query = Parameters.AddUserDepartmentsPermissions(query, userDepartments.Tables[0], "e", idEmployeeNumber);
                    }
                    else
                    {
                        // With no departments, the user sees only their own requests and those of
                        // employees who list them as an active superior in EmployeeSuperior.
                        query += string.Format(" AND (e.idEmployees = '{0}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{0}')) ", idEmployeeNumber);
                    }
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!", null);
                    return null;
                }
            }

            // ORDER BY is appended only after every filter, because a WHERE condition added after
            // it would break the statement.
            query += " ORDER BY createdAt DESC";
            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequestByUser.");
            return null;
        }

        /// <summary>
        /// Fetches one active attachment row, bytes included, by its own id rather than by the
        /// request id.
        /// </summary>
        public DataTable GetMaterialRequestFileByIdRequestFile(string idMaterialRequestFiles)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT * FROM MaterialRequestFiles WHERE deletedAt IS NULL AND idMaterialRequestFiles = '{0}'", SqlText(idMaterialRequestFiles));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequest.");
            return null;
        }

        /// <summary>
        /// Stores one attachment for a request. It returns -2 when the bytes are null or the name
        /// is exactly "", -1 when the command throws, and otherwise the ExecuteNonQuery result.
        /// </summary>
        public int AddMaterialRequestFiles(string fileName, byte[] fileBytes, string idMaterialRequest)
        {
            if (fileBytes != null && fileName != "")
            {
                string guid = System.Guid.NewGuid().ToString();

                // @fileBytes is written into the VALUES list without quotes, so the command reads
                // it as a parameter and the binary content never becomes SQL text.
                string query = string.Format(@"INSERT INTO MaterialRequestFiles (idMaterialRequestFiles, [idMaterialRequest], [fileName], [fileBytes], createdAt) VALUES ('{0}', '{1}', '{2}', {3}, '{4}')", guid, SqlText(idMaterialRequest), SqlText(fileName), "@fileBytes", track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    // The VarBinary size is set to the exact array length, so a 2048-byte file is
                    // sent as 2048 bytes.
                    SqlParameter image = new SqlParameter("@fileBytes", System.Data.SqlDbType.VarBinary, fileBytes.Length)
                    {
                        Value = fileBytes
                    };

                    using (SqlCommand cmd = new SqlCommand(query))
                    {
                        cmd.Parameters.Add(image);
                        return ExecuteNonQuery(cmd);
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Info(query);
                    AppLog.Log.Error("Error add new absences!", ex);
                    return -1;
                }
            }
            return -2;
        }

        /// <summary>
        /// Creates a request under a new GUID, attaches every file in the filePath directory,
        /// deletes that directory, and stores the optional first message. It returns the GUID, or
        /// "-1" when ExecuteScalar reports a negative result.
        /// </summary>
        public string AddMaterialRequest(string idEmployees, string description, int status, string filePath, string message, string idMaterialRequestOptions, string size, string quantity)
        {
            // An empty option id becomes the text NULL, so the query first holds 'NULL' in that
            // slot before SqlNullLiterals processes the string.
            if (idMaterialRequestOptions == "")
                idMaterialRequestOptions = "NULL";

            string guid = System.Guid.NewGuid().ToString();

            string query = string.Format(@"SET DATEFORMAT ymd INSERT INTO [MaterialRequest] (idMaterialRequest, idEmployees, description, status, idMaterialRequestOptions, [size], quantity, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}')", guid, SqlText(idEmployees), SqlText(description), status, SqlText(idMaterialRequestOptions), SqlText(size), SqlText(quantity), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            query = SqlNullLiterals(query);

            if (ExecuteScalar(query) >= 0)
            {
                // A null filePath also enters this block, because null != "". The IsNullOrEmpty
                // checks inside then skip both the directory scan and the delete.
                if (filePath != "")
                {
                    try
                    {
                        AppLog.Log.Info(filePath);
                        // Directory paths are joined with ";" and split apart again. The trailing
                        // ";" leaves an empty last entry, which File.Exists rejects.
                        string files = "";

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            string[] list = System.IO.Directory.GetFiles(filePath);
                            for (int i = 0; i < list.Length; i++)
                            {
                                files += list[i] + ";";
                            }
                        }

                        AppLog.Log.Info(files);
                        string[] filesList = files.Split(';');
                        for (int i = 0; i < filesList.Length; i++)
                        {
                            string file = filesList[i];
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open);
                                byte[] fileContent = new byte[fileStream.Length];
                                fileStream.Read(fileContent, 0, (int)fileStream.Length);
                                fileStream.Close();

                                // Each attachment is linked to the new request's GUID. The loop
                                // goes on whatever AddMaterialRequestFiles returns.
                                AddMaterialRequestFiles(System.IO.Path.GetFileName(file), fileContent, guid);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error("", ex);
                    }
                    // The directory is deleted recursively in its own try, so it is removed even
                    // when reading the files failed. A failure to delete it is only logged.
                    try
                    {
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(filePath);
                            di.Delete(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error(ex.Message, ex);
                    }
                }

                // The first message is stored with the requesting employee as its author, and only
                // after the files.
                if (!string.IsNullOrEmpty(message))
                {
                    AddMaterialRequestMessages(guid, idEmployees, message);
                }
                return guid;
            }
            else
                return "-1";
        }

        /// <summary>
        /// Updates the employee, the description and updatedAt of an existing request from a mobile
        /// upload, then attaches the files in filePath to it and deletes that directory. It returns
        /// 0 whatever happens.
        /// </summary>
        public int UpdateMaterialRequestMobile(string idMaterialRequest, string idEmployees, string description, int status, string filePath)
        {
            string query = string.Format(@"SET DATEFORMAT ymd UPDATE MaterialRequest SET idEmployees = '{1}', description = '{2}', updatedAt = '{4}' WHERE idMaterialRequest = '{0}'", SqlText(idMaterialRequest), SqlText(idEmployees), SqlText(description), status, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            if (ExecuteScalar(query) >= 0)
            {
                // File handling is the same as in the directory-based AddMaterialRequest, except
                // that files are added to the existing idMaterialRequest, next to any attachments
                // it already has.
                if (filePath != "")
                {
                    try
                    {
                        AppLog.Log.Info(filePath);
                        string files = "";

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            string[] list = System.IO.Directory.GetFiles(filePath);
                            for (int i = 0; i < list.Length; i++)
                            {
                                files += list[i] + ";";
                            }
                        }

                        AppLog.Log.Info(files);
                        string[] filesList = files.Split(';');
                        for (int i = 0; i < filesList.Length; i++)
                        {
                            string file = filesList[i];
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open);
                                byte[] fileContent = new byte[fileStream.Length];
                                fileStream.Read(fileContent, 0, (int)fileStream.Length);
                                fileStream.Close();

                                AddMaterialRequestFiles(System.IO.Path.GetFileName(file), fileContent, idMaterialRequest);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error("", ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(filePath);
                            di.Delete(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error(ex.Message, ex);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Overload with no message that takes a ";"-separated list of file paths instead of a
        /// directory. The listed files are attached to the new GUID and left in place on disk.
        /// </summary>
        public string AddMaterialRequest(string idEmployees, string description, int status, string files, string idMaterialRequestOptions, string size, string quantity)
        {
            if (idMaterialRequestOptions == "")
                idMaterialRequestOptions = "NULL";

            string guid = System.Guid.NewGuid().ToString();

            string query = string.Format(@"SET DATEFORMAT ymd INSERT INTO [MaterialRequest] (idMaterialRequest, idEmployees, description, status, idMaterialRequestOptions, [size], quantity, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}')", guid, SqlText(idEmployees), SqlText(description), status, SqlText(idMaterialRequestOptions), SqlText(size), SqlText(quantity), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            query = SqlNullLiterals(query);

            if (ExecuteScalar(query) >= 0)
            {
                if (files != "")
                {
                    try
                    {
                        // Entries that are empty or are not existing files are skipped, so
                        // "a.pdf;;b.pdf" attaches two files.
                        string[] filesList = files.Split(';');
                        for (int i = 0; i < filesList.Length; i++)
                        {
                            string file = filesList[i];
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open);
                                byte[] fileContent = new byte[fileStream.Length];
                                fileStream.Read(fileContent, 0, (int)fileStream.Length);
                                fileStream.Close();

                                AddMaterialRequestFiles(System.IO.Path.GetFileName(file), fileContent, guid);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error("", ex);
                    }
                }
                return guid;
            }
            else
                return "-1";
        }

        /// <summary>
        /// Rewrites every editable field of a request, status included, then attaches the listed
        /// files to it. It returns 0 whether or not the update or the attachments succeed.
        /// </summary>
        public int UpdateMaterialRequest(string idMaterialRequest, string idEmployees, string description, int status, string files, string idMaterialRequestOptions, string size, string quantity)
        {
            if (idMaterialRequestOptions == "")
                idMaterialRequestOptions = "NULL";

            // idMaterialRequest is argument {7}, the last one, while the SET values take {0} to
            // {6} in column order.
            string query = string.Format(@"SET DATEFORMAT ymd UPDATE MaterialRequest SET idEmployees = '{0}', description = '{1}', status = '{2}', idMaterialRequestOptions = '{3}', [size] = '{4}', quantity = '{5}', updatedAt = '{6}' WHERE idMaterialRequest = '{7}'", SqlText(idEmployees), SqlText(description), status, SqlText(idMaterialRequestOptions), SqlText(size), SqlText(quantity), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), SqlText(idMaterialRequest));

            query = SqlNullLiterals(query);

            if (ExecuteScalar(query) >= 0)
            {
                if (files != "")
                {
                    try
                    {
                        string[] filesList = files.Split(';');
                        for (int i = 0; i < filesList.Length; i++)
                        {
                            string file = filesList[i];
                            if (System.IO.File.Exists(file))
                            {
                                System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open);
                                byte[] fileContent = new byte[fileStream.Length];
                                fileStream.Read(fileContent, 0, (int)fileStream.Length);
                                fileStream.Close();

                                AddMaterialRequestFiles(System.IO.Path.GetFileName(file), fileContent, idMaterialRequest);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        track.infrastructure.logging.AppLog.Log.Error("", ex);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Changes only status and updatedAt. It returns the ExecuteScalar result, unlike the full
        /// update methods, which always return 0.
        /// </summary>
        public int UpdateMaterialRequestStatus(string idMaterialRequest, int status)
        {
            string query = string.Format(@"SET DATEFORMAT ymd UPDATE MaterialRequest SET status = '{1}', updatedAt = '{2}' WHERE idMaterialRequest = '{0}'", SqlText(idMaterialRequest), status, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Returns one active request with its employee's number and name, or an empty table when
        /// the id does not match.
        /// </summary>
        public DataTable GetMaterialRequest(string idMaterialRequest)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT e.number, e.name, mr.* FROM MaterialRequest mr, Employees e WHERE mr.deletedAt IS NULL AND mr.idMaterialRequest = '{0}' AND mr.idEmployees = e.idEmployees ", SqlText(idMaterialRequest));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequest.");
            return null;
        }

        /// <summary>
        /// Returns every active request with employee number and name, in no set order and with no
        /// date or permission filter.
        /// </summary>
        public DataTable GetMaterialRequestAll()
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT e.number, e.name, mr.* FROM MaterialRequest mr, Employees e WHERE mr.deletedAt IS NULL AND mr.idEmployees = e.idEmployees ");

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequestAll.");
            return null;
        }

        /// <summary>
        /// Lists active requests of the given employees created between the two dates, oldest
        /// first. listEmployees is a comma-separated id list, and option maps to status as in
        /// GetMaterialRequestByUser.
        /// </summary>
        public DataTable GetMaterialRequestByEmployees(string listEmployees, DateTime startDate, DateTime endDate, int option)
        {
            string condition = "";
            if (option == 1) //Em processamento
            {
                condition = "AND mr.status = 0";
            }
            else if (option == 2) //Em procesamento final
            {
                condition = "AND mr.status = 1";
            }
            else if (option == 3) //Concluídos
            {
                condition = "AND mr.status = 2";
            }

            // SqlTextList quotes each id for the IN list. The LEFT JOIN keeps requests that have
            // no option, and ISNULL sets their type to ''.
            string query = @"SET DATEFORMAT ymd 
            SELECT e.number, e.name, mr.*, ISNULL(mro.name, '') as type
            FROM MaterialRequest mr
            INNER JOIN Employees e ON mr.idEmployees = e.idEmployees AND e.idEmployees in (" + SqlTextList(listEmployees) + @")
            LEFT JOIN MaterialRequestOptions mro ON mro.id = mr.idMaterialRequestOptions
            WHERE mr.deletedAt IS NULL AND mr.createdAt BETWEEN '" + track.domain.Helpers.Conversions.DateTimeToString(startDate) + "' AND '" + track.domain.Helpers.Conversions.DateTimeToString(endDate) + "' " + condition + @"
            ORDER BY mr.createdAt ";

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequestAll.");
            return null;
        }

        /// <summary>
        /// Returns an active request's attachments, bytes included, sorted by file name.
        /// </summary>
        public DataTable GetMaterialRequestFiles(string idMaterialRequest)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT idMaterialRequestFiles, fileName, fileBytes FROM MaterialRequestFiles WHERE deletedAt IS NULL AND idMaterialRequest = '{0}' ORDER BY fileName ", SqlText(idMaterialRequest));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequest.");
            return null;
        }

        /// <summary>
        /// Returns a request's active messages in time order with the author's number and name.
        /// Each row also gets a constant false bit column named inserted.
        /// </summary>
        public DataTable GetMaterialRequestMessages(string idMaterialRequest)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT e.number, e.name, mr.idMaterialRequestMessages, mr.idEmployees, mr.message, mr.createdAt, CAST(0 AS BIT) as inserted FROM MaterialRequestMessages mr, Employees e WHERE mr.deletedAt IS NULL AND mr.idEmployees = e.idEmployees AND mr.idMaterialRequest = '{0}' ORDER BY mr.createdAt ", SqlText(idMaterialRequest));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            track.infrastructure.logging.AppLog.Log.Info(query);
            track.infrastructure.logging.AppLog.Log.Info("Error GetMaterialRequest.");
            return null;
        }

        /// <summary>
        /// Appends one message under a new GUID, author and time stamped. The ExecuteScalar result
        /// is returned.
        /// </summary>
        public int AddMaterialRequestMessages(string idMaterialRequest, string idEmployees, string message)
        {
            string guid = System.Guid.NewGuid().ToString();

            string query = string.Format(@"SET DATEFORMAT ymd INSERT INTO [MaterialRequestMessages] (idMaterialRequestMessages, idMaterialRequest, idEmployees, message, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}')", guid, SqlText(idMaterialRequest), SqlText(idEmployees), SqlText(message), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(query);
        }

        /// <summary>
        /// Fetches a warning document's bytes and name. On failure it returns null without logging
        /// anything.
        /// </summary>
        public DataTable GetWarningsDocumentsByidWarningsDocuments(string idWarningsDocuments)
        {
            string query = string.Format(@"SELECT documentBytes, documentName FROM WarningsDocuments WHERE deletedAt IS NULL AND idWarningsDocuments = '{0}' ", SqlText(idWarningsDocuments));
            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Lists warnings linked to the employee through EmployeeWarnings that were published
        /// strictly before date, newest first and then by title.
        /// </summary>
        public DataTable GetWarningsByDateAndEmployee(DateTime date, string idEmployees)
        {
            // DISTINCT merges duplicate rows when the same warning is linked to the employee more
            // than once. e.name here is the linked employee's name.
            string query = string.Format(@"SET DATEFORMAT ymd 
            SELECT DISTINCT w.idWarnings, w.title, w.description, w.publishDate, w.entryDate, e.name

            FROM Warnings w, EmployeeWarnings ew, Employees e

            WHERE w.deletedAt IS NULL AND w.publishDate < '{0}' AND ew.idWarnings = w.idWarnings AND ew.idEmployees = e.idEmployees AND ew.idEmployees = '{1}'

            ORDER BY w.publishDate DESC, w.title", track.domain.Helpers.Conversions.DateTimeToString(date), SqlText(idEmployees));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(query);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Lists all active warnings published strictly before date. The name comes from the
        /// employee referenced by the warning row itself, through w.idEmployees.
        /// </summary>
        public DataTable GetWarningsByDate(DateTime date)
        {
            string query = string.Format(@"SET DATEFORMAT ymd SELECT DISTINCT w.idWarnings, w.title, w.description, w.publishDate, w.entryDate, e.name FROM Warnings w, employees e WHERE w.deletedAt IS NULL AND e.idEmployees = w.idEmployees AND publishDate < '{0}' ORDER BY publishDate DESC, title", track.domain.Helpers.Conversions.DateTimeToString(date));

            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(query);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Lists a warning's active documents without their bytes.
        /// GetWarningsDocumentsByidWarningsDocuments then fetches the content of one of them.
        /// </summary>
        public DataTable GetWarningsDocumentsByWarning(string idWarnings)
        {
            string query = string.Format(@"SELECT idWarningsDocuments, idWarnings, documentName FROM WarningsDocuments WHERE deletedAt IS NULL AND idWarnings = '{0}' ", SqlText(idWarnings));
            DataSet ds = GetFromDB(query);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            return null;
        }
    }
}
