/*
 * Builds T-SQL text and runs it through the inherited helpers GetFromDB, GetFromDBDataTable and
 * ExecuteScalar, for several groups of tables: cloud service tasks, the encryption marker in
 * DBLog, system audit, contingents and their reason links, vacation rules, production intervals,
 * scheduling tasks, school schedules, and device commands queued in CommandsGRPS. Strings go into
 * the SQL literally after single quotes are doubled, and timestamps are formatted as "yyyy-MM-dd
 * HH:mm:ss", with most queries starting with SET DATEFORMAT ymd. Deletes are mostly soft: they set
 * deletedAt only where it is still NULL, and the readers filter on deletedAt IS NULL. Device
 * methods insert a row with state '0', and some first call CreateCommand.
 */
using System;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Helpers;
using AppLog = track.infrastructure.logging.AppLog;

namespace Data {
    public partial class AuxTables: MainObject {
        /// <summary>
        /// Joins each live CloudServiceTask to its live CloudService and returns the whole DataSet.
        /// A DataSet whose table is empty still counts as success. Null, or a DataSet with no
        /// tables, is logged and turned into null.
        /// </summary>
        public DataSet getAllServiceTask() {
            DataSet dt;
            // SET DATEFORMAT ymd makes SQL Server read ambiguous date literals in this batch as
            // year-month-day, matching the format strings used throughout.
            string query = "SET DATEFORMAT ymd " +
                "SELECT * FROM CloudServiceTask cst, CloudService cs " +
                "WHERE cst.deletedAt IS NULL AND cs.deletedAt IS NULL AND cst.idCloudService = cs.idCloudService " +
                "ORDER BY cst.createdAt ";
            // GetFromDB's result may be null, so both null and an empty Tables collection are
            // checked before returning.
            dt = GetFromDB(query);
            if (dt != null) {
                if (dt.Tables.Count > 0) {


                    return dt;
                }
            }
            // The query is logged at Info before the Error line, so the failing SQL can be seen in
            // the log.
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getiing all holidays!");
            // retorna null se nao conseguir nada
            return null;
        }

        /// <summary>
        /// Returns the new task id when ExecuteScalar gives a non-negative value, "-1" when it
        /// gives a negative one, and "-2" when anything throws. The id is made here and not read
        /// back, so it is returned even when the IF NOT EXISTS guard skipped the insert, if the
        /// result is non-negative.
        /// </summary>
        public string AddServiceTask(string idCloudService, bool delete) {
            try {
                // The key comes from the application as a GUID string, so the caller knows it
                // without a second query.
                string calculatedIdCloudServiceTask = Guid.NewGuid().ToString();
                // The guard allows at most one live task per cloud service. When delete is true,
                // deletedAt is stamped with now, so the row is born soft-deleted. Otherwise the
                // quoted literal 'NULL' is written and the trailing Replace turns it into a real
                // SQL NULL, e.g. "..., 'NULL') " becomes "..., NULL) ".
                string query = $"IF NOT EXISTS (SELECT * from CloudServiceTask WHERE [idCloudService] = '{idCloudService?.Replace("'", "''")}' AND deletedAt IS NULL) \r\n                INSERT INTO CloudServiceTask (idCloudServiceTask, idCloudService, createdAt, deletedAt) VALUES ('{calculatedIdCloudServiceTask}', '{idCloudService?.Replace("'", "''")}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}', '{(delete ? Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") : "NULL")}') "; query = query.Replace("'NULL'", "NULL");
                // Any non-negative ExecuteScalar result counts as success; the two extra arguments
                // are passed as given.
                if(ExecuteScalar(query, false, true) >= 0) {
                    return calculatedIdCloudServiceTask;
                }
            } catch(Exception x) {
                AppLog.Log.Error("Error add service task!", x);
                return "-2";
            }
            // retorna -1 se nao conseguir inserir 
            return "-1";
        }
        /// <summary>
        /// By default this soft-deletes the task only if it is still live, so a second call matches
        /// no row. With delete true the query is replaced by a hard DELETE that removes the row
        /// whatever its deletedAt. The ExecuteScalar result goes back to the caller unchanged.
        /// </summary>
        public int deleteServiceTask(string idCloudServiceTask, bool delete) {
            string query = $"UPDATE CloudServiceTask SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}' WHERE deletedAt IS NULL AND idCloudServiceTask = '{idCloudServiceTask?.Replace("'", "''")}' ";
            if(delete) query = $"DELETE FROM CloudServiceTask WHERE idCloudServiceTask = '{idCloudServiceTask?.Replace("'", "''")}' ";
            return ExecuteScalar(query, false, true);
        }

        /// <summary>
        /// Verify if DBLog has the value APP_ENCRYPTED
        /// </summary>
        /// <returns></returns>
        public bool isDatabaseEncrypted() {
            // Starts false, so a null result, a missing table or zero rows all read as not
            // encrypted.
            bool res = false;
            DataSet ds;
            string query = $"SELECT * FROM DBLog WHERE version = 'APP_ENCRYPTED' ";


            ds = GetFromDB(query);
            // Any one matching row is enough; several marker rows still give true.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Add the value APP_ENCRYPTED in the DBLog table
        /// </summary>
        /// <returns></returns>
        public int insertDatabaseEncypted() {
            try {
                // The marker row is inserted with no existence check, so each call adds another
                // row. GETDATE() stamps last_upd with the database server's clock, not the
                // application clock used elsewhere in this class.
                var query = @"INSERT INTO [DBLog] ([version], [description], [last_upd], [upd_by]) VALUES ('APP_ENCRYPTED' ,'Application encrypted' ,GETDATE() ,'executable') ";                
                // The ExecuteScalar result is ignored; the method returns 1 unless an exception
                // reaches the catch, which returns -2.
                ExecuteScalar(query);
            } catch (Exception x) {
                AppLog.Log.Error("Error add new alarm!", x);
                return -2;
            }
            return 1;
        }

        /// <summary>
        /// Writes one audit row with a fresh GUID and returns ExecuteScalar's result, or -2 if
        /// anything throws. The caller's date is kept in [date] and createdAt gets the current
        /// time. idUsers fills both idUsers and createdBy.
        /// </summary>
        public int insertSystemAudit(string idUsers, string idSystemAuditType, DateTime date, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, string app) {
            try {
                var idSystemAudit = Guid.NewGuid().ToString();
                // The four description arguments use Replace without ?., so a null description
                // throws NullReferenceException here; it is caught and logged, and -2 is returned.
                string query = 
                    $"\r\n                " +
                    $"INSERT INTO [SystemAudit] ([idSystemAudit], [idUsers], [idSystemAuditType], [date], [descriptionPT], [descriptionEN], [descriptionFR], [descriptionES], [createdAt], [createdBy], [app]) " +
                    $"\r\n                VALUES ('{idSystemAudit}', '{idUsers?.Replace("'", "''")}', '{idSystemAuditType?.Replace("'", "''")}', '{Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}', '{descriptionPT.Replace("'", "''")}', '{descriptionEN.Replace("'", "''")}', '{descriptionFR.Replace("'", "''")}', '{descriptionES.Replace("'", "''")}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}', '{idUsers?.Replace("'", "''")}', '{app?.Replace("'", "''")}') ";
                return ExecuteScalar(query);
            } catch (Exception x) {
                AppLog.Log.Error("Error insert system audit!", x);
                return -2;
            }
        }

        /// <summary>
        /// Only live audit types; 0 is passed to GetFromDBDataTable as in every other call of it
        /// here.
        /// </summary>
        public DataTable getAllSystemAuditType() {
            string query = $"SET dateformat ymd SELECT * FROM SystemAuditType WHERE deletedAt IS NULL ";
            return GetFromDBDataTable(query, 0);
        }

        /// <summary>
        /// Users with adminApproval -1 are joined with UsersRoles, so a user with two roles comes
        /// back as two rows. A user with no role row does not come back at all.
        /// </summary>
        public DataTable getUsersAdminApprovalInvalid() {
            string query = $"SET dateformat ymd SELECT * FROM Users u, UsersRoles ur WHERE u.deletedAt IS NULL AND adminApproval = -1 AND u.idUsers = ur.idUsers";
            return GetFromDBDataTable(query, 0);
        }

        /// <summary>
        /// The format indices are out of order: {0} is adminApproval, {1} the escaped id, {2} the
        /// update time. There is no deletedAt filter, so soft-deleted users are updated too. The
        /// method returns 0 whatever ExecuteScalar gives, and nothing here catches exceptions.
        /// </summary>
        public int changeUserAdminApproval(string idUser, int adminApproval) {
            string query = string.Format("SET DATEFORMAT ymd UPDATE [Users] SET adminApproval = '{0}', updatedAt = '{2}' WHERE idUsers = '{1}'", adminApproval, idUser?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);
            return 0;
        }

        /// <summary>
        /// Returns audit rows dated between startDate and endDate, both ends included by BETWEEN,
        /// newest first, or null after logging when no table comes back. Only rows whose user,
        /// audit type and employee all join are included, so an audit row for a user without a
        /// matching Employees row is dropped.
        /// </summary>
        public DataTable GetSystemAuditByDate(DateTime startDate, DateTime endDate, string listEmployees, int numberOfRegisters) {
            string employeeFilter = "";
            // Only the exact empty string skips the employee filter. Any other value, including
            // null, goes to QuoteSqlList and ends up inside IN (...).
            if (listEmployees != "") {
                employeeFilter = $" AND e.idEmployees IN ({QuoteSqlList(listEmployees)}) ";
            }

            string topFilter = "";
            // Zero or a negative count means no row limit. For 50 the select starts "SELECT TOP 50
            // sa.date, ...". Because the rows are ordered by date descending, TOP keeps the 50
            // most recent in the range.
            if (numberOfRegisters > 0) {
                topFilter = $"TOP {numberOfRegisters} ";
            }

            // employeeFilter is inserted after the BETWEEN clause and before ORDER BY, so it
            // narrows the date range rather than replacing it.
            string query = $"\r\n                " +
                $"SELECT {topFilter} sa.date, sa.descriptionEN, sa.descriptionES, sa.descriptionFR, sa.descriptionPT, sa.idSystemAudit, sa.idSystemAuditType, sa.idUsers, sa.app,\r\n                " +
                $"sat.description, sat.resources, sat.token, u.name as nameUser, u.username, e.name, e.number\r\n\r\n                " +
                $"FROM SystemAudit sa, SystemAuditType sat, Users u, Employees e\r\n\r\n                " +
                $"WHERE sa.deletedAt IS NULL \r\n                " +
                $"AND sa.idUsers = u.idUsers\r\n                " +
                $"AND sat.idSystemAuditType = sa.idSystemAuditType\r\n                " +
                $"AND e.idEmployees = u.idEmployees\r\n                " +
                $"AND sa.date BETWEEN '{Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' {employeeFilter}\r\n\r\n                " +
                $"ORDER BY sa.date DESC\r\n                ";

            DataSet res = GetFromDB(query);

            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error select !");
            // retorna null se nao conseguir nada
            return null;
        }

        /// <summary>
        /// Inserts a new contingent and returns ExecuteScalar's result; the generated idContingent
        /// is not returned. fixedValue.ToString() follows the current culture, so the comma is
        /// swapped for a dot: 1.5 printed as "1,5" under a comma-decimal culture becomes "1.5" in
        /// the SQL. The integer arguments are written as quoted literals like the strings.
        /// </summary>
        public int addContingent(string name, string code, string description, int calcValues, double fixedValue, int period, int daysOrHours) {
            var idContingent = Guid.NewGuid().ToString();
            string query = string.Format("SET DATEFORMAT ymd INSERT INTO [Contingent] (idContingent, name, code, description, createdAt, calcValues, fixedValue, period, daysOrHours) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}');", idContingent, name?.Replace("'", "''"), code?.Replace("'", "''"), description?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), calcValues, fixedValue.ToString().Replace(',', '.'), period, daysOrHours);
            return ExecuteScalar(query);
        }

        public int changeContingent(string idContingent, string name, string code, string description, int calcValues, double fixedValue, int period, int daysOrHours) {
            // Overwrites every field by id and stamps updatedAt. There is no deletedAt filter, so
            // a soft-deleted contingent can still be changed. fixedValue gets the same
            // comma-to-dot conversion as in addContingent.
            string query = string.Format("SET DATEFORMAT ymd UPDATE [Contingent] SET name = '{1}', code = '{2}', description = '{3}',  updatedAt = '{4}',  calcValues = '{5}',  fixedValue = '{6}',  period = '{7}',  daysOrHours = '{8}' WHERE idContingent = '{0}'", idContingent?.Replace("'", "''"), name?.Replace("'", "''"), code?.Replace("'", "''"), description?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), calcValues, fixedValue.ToString().Replace(',', '.'), period, daysOrHours);
            return ExecuteScalar(query);
        }

        public int deleteContingent(string idContingent) {
            // Soft delete. The deletedAt IS NULL condition keeps the first deletion time; later
            // calls match nothing.
            string query = string.Format("SET DATEFORMAT ymd UPDATE Contingent SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idContingent = '{0}'", idContingent?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(query);
        }

        public DataTable getAllContingent() {
            // Live contingents sorted by name.
            string query = $"SET dateformat ymd SELECT * FROM Contingent WHERE deletedAt IS NULL ORDER BY name ";
            return GetFromDBDataTable(query, 0);
        }

        public DataTable getContingentById(string idContingent) {
            // Returns an empty table rather than null when the id is unknown or soft-deleted, as
            // far as this query decides.
            string query = string.Format("SET dateformat ymd SELECT * FROM Contingent WHERE idContingent = '{0}' AND deletedAt IS NULL ", idContingent?.Replace("'", "''"));
            return GetFromDBDataTable(query, 0);
        }

        public DataTable getReasonsContingent(string idReasons) {
            // Live links for one reason; a reason linked to several contingents yields one row per
            // link.
            string query = string.Format("SET DATEFORMAT ymd SELECT * FROM ReasonsContingent WHERE deletedAt IS NULL AND idReasons = '{0}' ", idReasons?.Replace("'", "''"));
            return GetFromDBDataTable(query, 0);
        }

        public DataTable getReasonsContingentByContigent(string idContingent) {
            // The same links seen from the contingent side.
            string query = string.Format("SET DATEFORMAT ymd SELECT * FROM ReasonsContingent WHERE deletedAt IS NULL AND idContingent = '{0}' ", idContingent?.Replace("'", "''"));
            return GetFromDBDataTable(query, 0);
        }

        public int addReasonsContingent(string idReasons, string idContingent) {
            var idReasonsContingent = Guid.NewGuid().ToString();
            // There is no duplicate check, so linking the same reason and contingent twice creates
            // two live rows.
            string query = string.Format("SET DATEFORMAT ymd INSERT INTO [ReasonsContingent] (idReasonsContingent, idReasons, idContingent, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idReasonsContingent, idReasons?.Replace("'", "''"), idContingent?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(query);
        }

        public int deleteReasonsContingent(string idReasons) {
            // Works by idReasons, not by link id, so it soft-deletes every live link of that
            // reason to any contingent at once.
            string query = string.Format("SET DATEFORMAT ymd UPDATE ReasonsContingent SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idReasons = '{0}' AND deletedAt IS NULL ", idReasons?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(query);
        }


        //VacationsConfiguration
        public DataTable GetAllVacationsConfiguration() {
            // Live vacation rules ordered by firstYear; null is returned after logging when no
            // table comes back.
            string query = $"SET DATEFORMAT ymd SELECT * FROM VacationsConfiguration WHERE deletedAt IS NULL ORDER BY firstYear ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting VacationsConfiguration");
            // retorna null se nao conseguir nada
            return null;
        }

        public int addVacationsConfiguration(int firstYear, int lastYear, int numberDaysToAdd, int twoDayForEachMonthOfWork, int oneDayForEachMonthOfWork) {
            var idVacationsConfiguration = Guid.NewGuid().ToString();
            // The column list and the placeholders must stay aligned: createdAt is sixth ({5}) and
            // oneDayForEachMonthOfWork last ({6}). The values are stored as given, with no check
            // that firstYear is not greater than lastYear or that ranges do not overlap.
            string query = string.Format("SET DATEFORMAT ymd INSERT INTO VacationsConfiguration (idVacationsConfiguration, firstYear, lastYear, numberDaysToAdd, twoDayForEachMonthOfWork, createdAt, oneDayForEachMonthOfWork) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}') ", idVacationsConfiguration, firstYear, lastYear, numberDaysToAdd, twoDayForEachMonthOfWork, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), oneDayForEachMonthOfWork);
            return ExecuteScalar(query);
        }

        public int changeVacationsConfiguration(string idVacationsConfiguration, int firstYear, int lastYear, int numberDaysToAdd, int twoDayForEachMonthOfWork, int oneDayForEachMonthOfWork) {
            // Updates by id regardless of deletedAt and stamps updatedAt; {0} is the escaped id
            // used only in WHERE.
            string query = string.Format("SET DATEFORMAT ymd UPDATE [VacationsConfiguration] SET firstYear = '{1}', lastYear = '{2}', numberDaysToAdd = '{3}', twoDayForEachMonthOfWork = '{4}', updatedAt = '{5}', oneDayForEachMonthOfWork = '{6}' WHERE idVacationsConfiguration = '{0}' ", idVacationsConfiguration?.Replace("'", "''"), firstYear, lastYear, numberDaysToAdd, twoDayForEachMonthOfWork, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), oneDayForEachMonthOfWork);
            return ExecuteScalar(query);
        }

        public int deleteVacationsConfiguration(string idVacationsConfiguration) {
            // Soft delete, first deletion time kept.
            string query = string.Format("SET DATEFORMAT ymd UPDATE VacationsConfiguration SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idVacationsConfiguration = '{0}' ", idVacationsConfiguration?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(query);
        }

        public int addTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished, string startDate, string endDate, string finished) {
            var idTaskManagementProductionUnfinishedTime = Guid.NewGuid().ToString();
            // startDate, endDate and finished arrive as strings and are written as quoted literals
            // after quotes are doubled. They must already be in a form SQL Server accepts under
            // DATEFORMAT ymd, such as "yyyy-MM-dd HH:mm:ss".
            string query = string.Format("SET DATEFORMAT ymd INSERT INTO TaskManagementProductionUnfinishedTime (idTaskManagementProductionUnfinishedTime, idTaskManagementProductionUnfinished, startDate, endDate, finished, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}') ", idTaskManagementProductionUnfinishedTime, idTaskManagementProductionUnfinished?.Replace("'", "''"), startDate?.Replace("'", "''"), endDate?.Replace("'", "''"), finished?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(query);
        }


        public int updateTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished, string endDate, string finished) {
            // Matches by the parent idTaskManagementProductionUnfinished where finished = 0. Every
            // open interval of that parent is closed with the same endDate, and intervals already
            // finished are left alone. The id is placeholder {3}, the last argument.
            string query = string.Format("SET DATEFORMAT ymd UPDATE TaskManagementProductionUnfinishedTime SET endDate = '{0}', finished = '{1}', updatedAt = '{2}' WHERE idTaskManagementProductionUnfinished = '{3}' AND finished = 0 ", endDate?.Replace("'", "''"), finished?.Replace("'", "''"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), idTaskManagementProductionUnfinished?.Replace("'", "''"));
            return ExecuteScalar(query);
        }

        public DataSet getTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished) {
            // The intervals of one parent in startDate order. GetFromDB's DataSet goes back as-is,
            // including null, with no logging.
            string query = $"SET dateformat ymd SELECT * FROM TaskManagementProductionUnfinishedTime WHERE deletedAt IS NULL AND idTaskManagementProductionUnfinished = '{idTaskManagementProductionUnfinished?.Replace("'", "''")}' ORDER BY startDate";
            return GetFromDB(query);
        }

        public DataTable getCommandsToGet(string serialNumber) {
            try {
                // Selects queued 'DATA QUERY USERINFO' rows for one serial that are either still
                // in state '0' or were created in the last hour by the application clock. A row
                // that has left state '0' is still returned for up to an hour.
                string query = "SET DATEFORMAT ymd SELECT * FROM CommandsGRPS WHERE Command = 'DATA QUERY USERINFO' AND serialNumber = '" + serialNumber?.Replace("'", "''") + "' AND (state = '0' OR createdAt > '" + DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "')";
                DataSet dt = GetFromDB(query);
                if (dt != null) {
                    if (dt.Tables.Count > 0) {
                        return dt.Tables[0];
                    }
                }
            } catch (Exception exc) {
                // Any exception is logged and the method falls through to return null, the same
                // result as a DataSet with no tables.
                AppLog.Log.Error("getCommandsToExecute: " + exc.Message, exc);
            }
            // retorna null se nao conseguir nada
            return null;
        }

        /// <summary>
        /// Makes two separate writes: a CreateCommand record for idDevice, then a raw command row
        /// in CommandsGRPS. Nothing here wraps them in one transaction, so an exception after
        /// CreateCommand leaves the first write in place. Returns the second insert's ExecuteScalar
        /// result, or -1 on any exception.
        /// </summary>
        public int AddUserToDevice(string PIN, string Name, string Pri, string Password, string Card, string Grp, string Tz, string serialNumber, string idDevice, string idUser) {
            int retVal = -1;

            try {
                // Interpolated bools print as "True", so for PIN 12 and Pri 0 the payload is
                // "12|True|True|True|True|True|0|15|True".
                CreateCommand(idDevice, "add7ddcc-15c5-44a1-a766-b4a42aefc29a", $"{PIN}|{true}|{true}|{true}|{true}|{true}|{Pri}|{15}|{true}", idUser, $"Enviar utilizador número {PIN} para o terminal");

                // Card is right-padded with '0' to at least ten characters, e.g. "1234" becomes
                // "1234000000". Longer cards are left as they are. A null Card throws here and
                // returns -1 after CreateCommand has already run.
                while (Card.Length < 10) {
                    Card += "0";
                }

                // The fields are tab-separated key=value pairs, with Card wrapped in square
                // brackets. Name, Password, Grp and Tz go in unchanged.
                var Command = "DATA UPDATE USERINFO PIN={0}\tName={1}\tPri={2}\tPasswd={3}\tCard=[{4}]\tGrp={5}\tTZ={6}";
                Command = string.Format(Command, PIN, Name, Pri, Password, Card, Grp, Tz);

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                // State '0' as text is the value getCommandsToGet looks for. createdAt includes
                // milliseconds and uses DateTime.Now directly rather than Conversions.
                sql = string.Format(sql, Command.Replace("'", "''"), "0",  serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("AddUserToDevice: " + exc.Message, exc);
            }

            return retVal;
        }

        public int DelUserFromDevice(string PIN, string serialNumber, string idDevice, string idUser) {
            int retVal = -1;

            try {
                // Same two-write pattern as AddUserToDevice, with only the PIN as the
                // CreateCommand payload.
                CreateCommand(idDevice, "81cc691b-22a2-4b42-8e55-370511a927bb", PIN, idUser, $"Eliminar utilizador número {PIN} do terminal");

                // For PIN 12 the queued text is "DATA DELETE USERINFO PIN=12".
                var Command = "DATA DELETE USERINFO PIN={0}";
                Command = string.Format(Command, PIN);

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                sql = string.Format(sql, Command.Replace("'", "''"), "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("DelUserFromDevice: " + exc.Message, exc);
            }

            return retVal;
        }

        public int DelUserFPFromDevice(string PIN, string FPID, string serialNumber) {
            int retVal = -1;

            try {
                // Unlike the user add and delete methods, this one writes only the CommandsGRPS
                // row and makes no CreateCommand call.
                var Command = "DATA DELETE FINGERTMP PIN={0}\tFID={1}";
                Command = string.Format(Command, PIN, FPID);

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                sql = string.Format(sql, Command.Replace("'", "''"), "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("DelUserFPFromDevice: " + exc.Message, exc);
            }

            return retVal;
        }

        public int AddUserFPToDevice(string PIN, string FPID, string Valid, string TMP, string serialNumber) {
            int retVal = -1;

            try {
                var Command = "DATA UPDATE FINGERTMP PIN={0}\tFID={1}\tSize={2}\tValid={3}\tTMP={4}";
                // Size is the character count of TMP, e.g. a template "ABCD" gives Size=4. A null
                // TMP throws and yields -1.
                Command = string.Format(Command, PIN, FPID, TMP.Length, Valid, TMP);

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                sql = string.Format(sql, Command.Replace("'", "''"), "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("AddUserFPToDevice: " + exc.Message, exc);
            }

            return retVal;
        }

        public int AddUserFaceToDevice(string PIN, string FID, string Valid, string TMP, string serialNumber, string idDevice, string idUser) {
            int retVal = -1;

            try {
                // The same shape as the fingerprint command, but with upper-case SIZE and VALID
                // keys; Size is again TMP.Length.
                var Command = "DATA UPDATE FACE PIN={0}\tFID={1}\tSIZE={2}\tVALID={3}\tTMP={4}";
                Command = string.Format(Command, PIN, FID, TMP.Length, Valid, TMP);

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                sql = string.Format(sql, Command.Replace("'", "''"), "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                // Only the CommandsGRPS row is written; idDevice and idUser are not passed
                // anywhere.
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("AddUserFaceToDevice: " + exc.Message, exc);
            }

            return retVal;
        }

        public int AddCommand(string command, string serialNumber, string idDevice, string idUser) {
            int retVal = -1;

            try {
                // The command text is queued verbatim apart from quote doubling. A null command
                // becomes an empty string in string.Format, so an empty COMMAND is inserted.
                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                sql = string.Format(sql, command?.Replace("'", "''"), "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("AddCommand: " + exc.Message, exc);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the insert result, not a user count. It records a CreateCommand entry, then
        /// queues the same 'DATA QUERY USERINFO' text that getCommandsToGet filters on, so the new
        /// row is visible there while its state is '0' or for an hour.
        /// </summary>
        public int getUsers(string serialNumber, string idDevice, string idUser) {
            int retVal = -1;

            try {
                CreateCommand(idDevice, "f080e568-b1bc-48ad-a13e-3d2baeed800f", "15|False|False", idUser, $"Importar utilizadores do terminal");

                var command = "DATA QUERY USERINFO";

                var sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
                // The command is a constant with no quotes, so unlike the other methods it is
                // formatted in without Replace.
                sql = string.Format(sql, command, "0", serialNumber?.Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                retVal = ExecuteScalar(sql);
            } catch (Exception exc) {
                AppLog.Log.Error("AddUserFPToDevice: " + exc.Message, exc);
            }
            return retVal;
        }

        public DataTable GetAllSchedulingTasks() {
            // Joins each live scheduling task to its live device and adds the device name. A task
            // whose device is soft-deleted is left out.
            string query = "SET DATEFORMAT ymd " +
                "SELECT st.*, d.name " +
                "FROM SchedulingTasks st, Devices d " +
                "WHERE st.deletedAt IS NULL AND d.deletedAt IS NULL AND st.idDevices = d.idDevices " +
                "ORDER BY startDate ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting SchedulingTasks");
            // retorna null se nao conseguir nada
            return null;
        }

        public DataTable GetAllSchedulingTasksByDate(DateTime date) {
            // Returns the tasks whose range contains the given instant, ends included. A task from
            // 00:00:00 to 23:59:59 of one day matches a date at 12:00 of that day but not one at
            // 00:00:00 of the next.
            string query = $"SET DATEFORMAT ymd " +
            $"SELECT st.*, d.name " +
            $"FROM SchedulingTasks st, Devices d " +
            $"WHERE st.deletedAt IS NULL AND d.deletedAt IS NULL AND st.idDevices = d.idDevices AND '{Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}' BETWEEN st.startDate AND st.endDate " +
            $"ORDER BY startDate ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting SchedulingTasks");
            // retorna null se nao conseguir nada
            return null;
        }

        public int addSchedulingTasks(string idDevices, DateTime startDate, DateTime endDate, string mondayTasks, string tuesdayTasks, string wednesdayTasks, string thursdayTasks, string fridayTasks, string saturdayTasks, string sundayTasks) {
            string idSchedulingTasks = Guid.NewGuid().ToString();
            // The seven weekday strings are stored as given after quote doubling. The generated id
            // is not returned; the caller gets ExecuteScalar's result.
            string query = $"SET DATEFORMAT ymd " +
            $"INSERT INTO SchedulingTasks (idSchedulingTasks, idDevices, startDate, endDate, mondayTasks, tuesdayTasks, wednesdayTasks, thursdayTasks, fridayTasks, saturdayTasks, sundayTasks, createdAt) " +
            $"VALUES ('{idSchedulingTasks}', '{idDevices?.Replace("'", "''")}', '{Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}', '{Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}', '{mondayTasks?.Replace("'", "''")}', '{tuesdayTasks?.Replace("'", "''")}', '{wednesdayTasks?.Replace("'", "''")}', '{thursdayTasks?.Replace("'", "''")}', '{fridayTasks?.Replace("'", "''")}', '{saturdayTasks?.Replace("'", "''")}', '{sundayTasks?.Replace("'", "''")}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}') ";

            return ExecuteScalar(query);
        }

        public int changeSchedulingTasks(string idSchedulingTasks) {
            return 0;
        }

        public int deleteSchedulingTasks(string idSchedulingTasks) {
            // Soft delete, first deletion time kept.
            string query = $"SET DATEFORMAT ymd UPDATE SchedulingTasks SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}' WHERE deletedAt IS NULL AND idSchedulingTasks = '{idSchedulingTasks?.Replace("'", "''")}' ";
            return ExecuteScalar(query);
        }

        public DataTable GetAllSchoolSchedules() {
            // Live school schedules with a live cost center; the cost center's name is exposed as
            // costCenter.
            string query = "SET DATEFORMAT ymd " +
                "SELECT ss.*, cc.name as costCenter " +
                "FROM SchoolSchedules ss, CostCenter cc " +
                "WHERE ss.deletedAt IS NULL AND cc.deletedAt IS NULL AND cc.idCostCenter = ss.idCostCenter " +
                "ORDER BY name ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting SchedulingTasks");
            // retorna null se nao conseguir nada
            return null;
        }

        public DataTable GetSchoolSchedulesById(string idSchoolSchedules) {
            // Returns at most the live rows for one id, possibly an empty table, and null after
            // logging when no table comes back.
            string query = $"SET DATEFORMAT ymd " +
                $"SELECT * FROM SchoolSchedules WHERE deletedAt IS NULL AND idSchoolSchedules = '{idSchoolSchedules?.Replace("'", "''")}' " +
                $"ORDER BY name ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting SchedulingTasks");
            // retorna null se nao conseguir nada
            return null;
        }

        /// <summary>
        /// Returns the new id when ExecuteScalar is non-negative and "-1" otherwise. There is no
        /// try/catch here, so anything thrown escapes to the caller instead of becoming a sentinel
        /// string.
        /// </summary>
        public string addSchoolSchedules(string idCostCenter, string number, string name, string courseNumber, string academicGroup, string matter, DateTime startTime, DateTime endTime, string classSection, string model, string course) {
            string idSchoolSchedules = Guid.NewGuid().ToString();
            string query = $"SET DATEFORMAT ymd " +
            $"INSERT INTO SchoolSchedules (idSchoolSchedules, idCostCenter, number, name, courseNumber, academicGroup, matter, startTime, endTime, createdAt, classSection, model, course) " +
            $"VALUES ('{idSchoolSchedules}', '{idCostCenter?.Replace("'", "''")}', '{number?.Replace("'", "''")}', '{name?.Replace("'", "''")}', '{courseNumber?.Replace("'", "''")}', '{academicGroup?.Replace("'", "''")}', '{matter?.Replace("'", "''")}', '{Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss")}', '{Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss")}', '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}', '{classSection?.Replace("'", "''")}', '{model?.Replace("'", "''")}', '{course?.Replace("'", "''")}') ";

            if (ExecuteScalar(query) >= 0) {
                return idSchoolSchedules;
            }
            // return -1 if not possible to insert
            return "-1";
        }

        public int changeSchoolSchedules(string idSchoolSchedules, string idCostCenter, string number, string name, string courseNumber, string academicGroup, string matter, DateTime startTime, DateTime endTime, string classSection, string model, string course) {
            // Overwrites every column by id and stamps updatedAt, with no deletedAt filter, so
            // soft-deleted schedules are also changed.
            string query = $"SET DATEFORMAT ymd " +
            $"UPDATE SchoolSchedules SET idCostCenter = '{idCostCenter?.Replace("'", "''")}', number = '{number?.Replace("'", "''")}', name = '{name?.Replace("'", "''")}', courseNumber = '{courseNumber?.Replace("'", "''")}', academicGroup = '{academicGroup?.Replace("'", "''")}', matter = '{matter?.Replace("'", "''")}', startTime = '{Conversions.DateTimeToString(startTime, "yyyy-MM-dd HH:mm:ss")}', endTime = '{Conversions.DateTimeToString(endTime, "yyyy-MM-dd HH:mm:ss")}', " +
            $"updatedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}', classSection = '{classSection?.Replace("'", "''")}', model = '{model?.Replace("'", "''")}', course = '{course?.Replace("'", "''")}' " +
            $"WHERE idSchoolSchedules = '{idSchoolSchedules?.Replace("'", "''")}' ";

            return ExecuteScalar(query);
        }

        public int deleteSchoolSchedules(string idSchoolSchedules) {
            // Soft delete, first deletion time kept.
            string query = $"SET DATEFORMAT ymd UPDATE SchoolSchedules SET deletedAt = '{Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")}' WHERE deletedAt IS NULL AND idSchoolSchedules = '{idSchoolSchedules?.Replace("'", "''")}' ";
            return ExecuteScalar(query);
        }

        public DataTable GetAllSchoolSchedulesScales() {
            // Live scale rows joined with their live employee, adding the employee name. Rows of
            // soft-deleted employees are left out. Ordered by startDate.
            string query = "SET DATEFORMAT ymd " +
                "SELECT sss.*, e.name " +
                "FROM SchoolSchedulesScales sss, Employees e " +
                "WHERE sss.deletedAt IS NULL AND e.deletedAt IS NULL AND sss.idEmployees = e.idEmployees " +
                "ORDER BY startDate ";

            DataSet res = GetFromDB(query);
            if (res != null) {
                if (res.Tables.Count > 0) {
                    return res.Tables[0];
                }
            }
            AppLog.Log.Info(query);
            AppLog.Log.Error("Error getting SchedulingTasks");
            // retorna null se nao conseguir nada
            return null;
        }
    }
}
