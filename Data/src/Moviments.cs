/*
 * Reads and writes time-and-attendance records in SQL Server through the inherited ExecuteScalar,
 * GetFromDB and GetFromDBDataTable: clock moviments, their exceptions and suggested corrections,
 * movement logs, raw device and GPRS check-ins, task moviments and related lookups. Each method
 * builds one statement as text with string.Format, interpolation or concatenation, and most prefix
 * it with SET DATEFORMAT ymd so the date strings from Conversions are read as year-month-day. The
 * constructor must run first: it stores the connection and builds the AuxTables helper that the
 * user-scoped listings ask for roles, departments, zones, tasks, cost centers and devices. No
 * statement here issues a DELETE. Most reads skip rows with deletedAt set, and the ignored,
 * approved, approvedBySuperior and isTimeMoviment flags decide which rows count.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using Microsoft.ApplicationBlocks.Data;
using System.Collections.Generic;
using track.domain;
using track.domain.Helpers;
using track.domain.Enums;
using track.infrastructure.logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data
{
    /// <summary>
    /// Manage Moviments and MovimentsExceptions tables in database
    /// </summary>
    public class Moviments : MainObject
    {
        /// <summary>
        /// Helper bound to the same connection. The user-scoped listings ask it for the caller's
        /// first role row, allowed departments, linked employee id, zones, task codes, cost centers
        /// and device IPs, and turn the answers into extra WHERE clauses before running their
        /// query.
        /// </summary>
        private readonly AuxTables aux;

        /// <summary>
        /// Placeholders follow the column order: {0} new id, {1} formatted timestamp, {2} to {4}
        /// day, month and year, {5} employee, {6} moviment type, {7} exception id, {8} creation
        /// time. addMovimentSuggested fills them in exactly this order.
        /// </summary>
        private static readonly string SQL_INSERT_MovimentSuggested = "SET DATEFORMAT ymd INSERT INTO [MovimentSuggested] (idMovimentSuggested, date, day, month, year, idEmployee, movimentType, " +
            "idException, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}')";

        /// <summary>
        /// The flags sit at {9} trated and {10} ignored, then idException at {11} and updatedAt at
        /// {12}. So the id comes after the flags and before the clock value, and changeException
        /// must pass its arguments in that order or the WHERE clause would match a different row.
        /// </summary>
        private static readonly string SQL_UPDATE_Exception = "SET DATEFORMAT ymd UPDATE [Exceptions] SET day = '{0}', month = '{1}', year = '{2}', date = '{3}', idEmployee = '{4}', idMoviment = '{5}', exceptionType = '{6}', priority = '{7}', comments = '{8}', trated = '{9}', ignored = '{10}', updatedAt = '{12}' WHERE idException = '{11}'";
        /// <summary>
        /// Argument order is justification {0}, moviment id {1}, user id {2}, update time {3}.
        /// updateMovimentJust follows it and escapes only the justification.
        /// </summary>
        private readonly string SQL_UPDATE_Moviment_JUST = "SET DATEFORMAT ymd UPDATE [Moviments] SET justification = '{0}', idUserJust = '{2}', updatedAt = '{3}' WHERE idMoviments = '{1}'";

        /// <summary>
        /// {2} is the new timestamp and {1} the id in the WHERE clause. Only the date column
        /// changes; the separate day, month and year columns keep their old values.
        /// </summary>
        private static readonly string SQL_UPDATE_Moviment_TypeAndDate = "SET DATEFORMAT ymd UPDATE [Moviments] SET movimentType = '{0}', date = '{2}', updatedAt = '{3}' WHERE idMoviments = '{1}'";
        /// <summary>
        /// Changes only trated plus updatedAt. {1} is the exception id and {2} the current time.
        /// </summary>
        private static readonly string SQL_SET_Exception_Trated = "SET DATEFORMAT ymd UPDATE [Exceptions] SET trated = '{0}', updatedAt = '{2}' WHERE idException = '{1}'";
        /// <summary>
        /// Changes only ignored plus updatedAt. {1} is the moviment id and {2} the current time.
        /// </summary>
        private static readonly string SQL_SET_Moviment_Ignored = "SET DATEFORMAT ymd UPDATE [Moviments] SET ignored = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'";
        
        /// <summary>
        /// Only time moviments (isTimeMoviment True or NULL) that are not soft-deleted match. The
        /// date must equal the stored timestamp exactly, so the caller's DateTime must carry the
        /// row's time down to the resolution of the database format. Ignored rows are not filtered
        /// and come back with their ignored column.
        /// </summary>
        private static readonly string SQL_GET_Moviment_FROM_DEVICE = "SET DATEFORMAT ymd SELECT [idMoviments], [idEmployee], [day], [month], [year], [date], [movimentType], [device], [photo], [ignored], [workCode], doorID FROM Moviments WHERE (isTimeMoviment = 'True' OR isTimeMoviment IS NULL) AND deletedAt IS NULL AND idEmployee = '{0}' AND date = '{1}' AND device = '{2}'";
        /// <summary>
        /// BETWEEN is inclusive at both ends. Only open exceptions (trated = 0 and ignored = 0) are
        /// listed, oldest first.
        /// </summary>
        private static readonly string SQL_GET_Employee_Exception_From_Date_Interval = "SET DATEFORMAT ymd SELECT [idException], [day], [month], [year], [date], [idEmployee], [idMoviment], [exceptionType], [priority], [comments], [trated], [ignored] FROM Exceptions WHERE deletedAt IS NULL AND date BETWEEN '{0}' AND '{1}' AND idEmployee = '{2}' AND trated = 0 AND ignored = 0 ORDER BY date ";

        /// <summary>
        /// Uses a join to MovimentsType to add the type's display name as nameMovimentsType. A
        /// suggestion whose type has no MovimentsType row is dropped by the join condition rather
        /// than returned with an empty name.
        /// </summary>
        private static readonly string SQL_GET_Exceptions_SuggestedMoviment = "SET DATEFORMAT ymd SELECT [idMovimentSuggested], [idEmployee], [day], [month], [year], [date], [movimentType], [idException], mt.name as nameMovimentsType FROM MovimentSuggested as ms, movimentsType as mt WHERE ms.deletedAt IS NULL AND idException = '{0}' AND ms.movimentType = mt.idMovimentsType";

        /// <summary>
        /// Lists CHECKINOUT rows not yet marked TRATED. setGPRSMovimentIgnored sets TRATED = 1
        /// through the next statement, which takes a row out of this list, so the two form a
        /// read-then-mark pair.
        /// </summary>
        private static readonly string SQL_GET_NOT_TRATED_GPRS_Moviments = "SET DATEFORMAT ymd SELECT [id], [USERID], [CHECKTIME], [CHECKTYPE], [VERIFYCODE], [SENSORID], [Memoinfo], [WorkCode], [MACHINE], [TRATED] FROM [CHECKINOUT] WHERE deletedAt IS NULL AND [TRATED] = 0";

        private static readonly string SQL_SET_GPRS_MOVIMENT_TRATED = "SET DATEFORMAT ymd UPDATE [CHECKINOUT] SET TRATED = 1, updatedAt = '{1}' WHERE id = '{0}'";

        /// <summary>
        /// Moviment types offered to mobile clients, alphabetical by name, soft-deleted types
        /// excluded.
        /// </summary>
        private static readonly string SQL_GET_MovimentType = "SET DATEFORMAT ymd SELECT idMovimentsType, name, description FROM MovimentsType WHERE deletedAt IS NULL ORDER BY name ASC";
        /// <summary>
        /// Every non-deleted MovimentsFromMobile row, with no employee or date filter, so the
        /// result grows with the table.
        /// </summary>
        private static readonly string SQL_GET_MovimentFromMobile = "SET DATEFORMAT ymd SELECT idEmployee, day, month, year, date, movimentType, device, activeDirName FROM MovimentsFromMobile WHERE deletedAt IS NULL ";

        /// <summary>
        /// SetConnection runs before AuxTables is built, and both get the same connection string,
        /// so the permission lookups and the main queries hit the same database.
        /// </summary>
        public Moviments(string conn)
        {
            SetConnection(conn);
            aux = new AuxTables(conn);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal without ending it.
        /// For example, it's becomes it''s. A null stays null, and string.Format writes a null
        /// argument as an empty string, so an escaped null ends up as ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Records one exception for an employee's moviment at a timestamp and returns its new
        /// GUID, or "-1" when the insert reports a negative result. It runs two statements: first
        /// it marks earlier exceptions with the same timestamp, employee and moviment as ignored,
        /// then it inserts the new one. As a result, the newest exception is the only open one for
        /// that key.
        /// </summary>
        public string addException(DateTime date, string idEmployee, string idMoviment, string exceptionType, int priority, string description)
        {
            //Set all old exceptions of this moviment ignored


            string sql = string.Format("SET DATEFORMAT ymd UPDATE [Exceptions] " +
                " SET ignored = '{10}', updatedAt = '{11}' WHERE date = '{3}' AND idEmployee = '{4}' AND idMoviment = '{5}' ",
                date.Day, date.Month, date.Year, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours),
                idEmployee, idMoviment, exceptionType, priority, description, 0, Conversions.BoolToInt(true), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));


            // The WHERE clause matches the formatted timestamp, employee and moviment. ignored
            // takes the true flag and updatedAt the current time. This runs even when no earlier
            // exception exists; the update then changes nothing. It must come before the insert,
            // or the new row would be marked ignored with the old ones.
            ExecuteScalar(sql, false, false, false);

            //Add Exce
            string idException = Guid.NewGuid().ToString();

            #region SQL
            // The new row starts with trated and ignored both 0, so it shows up in the
            // open-exception queries. The timestamp is stored both whole and split into day, month
            // and year, which GetEmployeeExceptionFromDate matches on. Of the caller's text only
            // the description is quote-escaped here.
            sql = string.Format("SET DATEFORMAT ymd INSERT INTO [Exceptions] (idException, day, month, year, date, idEmployee, idMoviment, exceptionType, priority, comments, trated, ignored, createdAt) " +
                "VALUES ( '{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}')",
                idException, date.Day, date.Month, date.Year, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), idEmployee, idMoviment, exceptionType, priority, EscapeSqlText(description), 0, 0, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion


            int r = ExecuteScalar(sql, false, false, false);

            #region RESULT
            // A negative ExecuteScalar result is the only failure signal. Zero and positive values
            // both count as success and return the generated id.
            if (r >= 0)
            {
                return idException;
            }
            #endregion

            // "-1" is a string marker, not a GUID. Callers must compare against it before using
            // the value as an id.
            return "-1";
        }

        /// <summary>
        /// Overwrites every column of one exception by id and stamps updatedAt. The exceptionType
        /// arrives as an int here, while addException takes it as a string; both are written into
        /// the same quoted slot. The method returns 0 whatever ExecuteScalar reports.
        /// </summary>
        public int changeException(string idException, DateTime date, string idEmployee, string idMoviment,
        int exceptionType, int priority, string description, bool trated, bool ignored)
        {
            #region SQL
            string sql = string.Format(SQL_UPDATE_Exception, date.Day, date.Month, date.Year,
                Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), idEmployee, idMoviment, exceptionType, priority, EscapeSqlText(description),
                Conversions.BoolToInt(trated), Conversions.BoolToInt(ignored), idException, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Sets only the trated flag. A trated exception no longer appears in
        /// GetNotTratedExceptions or in the per-employee lookups, which all require trated = 0.
        /// Returns 0 in every case.
        /// </summary>
        public int setExceptionTrated(string idException, bool trated)
        {
            string sql = string.Format(SQL_SET_Exception_Trated, Conversions.BoolToInt(trated), idException, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Sets only the ignored flag. Like trated, ignored = 1 hides the exception from every
        /// open-exception query in this class. Returns 0 in every case, so a wrong id goes
        /// unnoticed by the caller.
        /// </summary>
        public int setExceptionIgnored(string idException, bool ignored)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Exceptions] SET ignored = '{0}', updatedAt = '{2}' WHERE idException = '{1}'",
                Conversions.BoolToInt(ignored), idException, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Lists open exceptions (not ignored, not trated) of enabled employees, with employee
        /// name, number, department and HR number, oldest first. Administrators see all of them.
        /// Other users are limited to their allowed departments, or to themselves and the employees
        /// they supervise when no department is assigned. Returns null when the department lookup
        /// gives no table or the query gives no table.
        /// </summary>
        public DataSet GetNotTratedExceptions(string idUser)
        {
            // if user is administrator get all else get the allowed details

            bool isAdmin = false;
            // Only the first role row decides. Its idRoles is lowercased before being compared
            // with the string form of AppIdentifiers.idRolesAdmin. A null or empty role table
            // leaves isAdmin false, so the department restriction applies.
            DataTable dt = aux.GetUserRoles(idUser);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        isAdmin = true;
                    }
                }
            }

            // return all exceptions
            #region SQL
            string sql = "SET DATEFORMAT ymd SELECT e.idException, e.day, e.month, e.year, e.date, e.idEmployee, e.idMoviment, e.exceptionType, e.priority, e.comments, e.trated, e.ignored, emp.name, emp.number, dp.name as dep, emp.rhEmployeeNumber FROM Exceptions as e, Employees as emp ,Department as dp WHERE e.deletedAt IS NULL AND e.idEmployee = emp.idEmployees AND dp.idDepartment=emp.idDepartment AND ignored = 0 AND trated = 0 AND emp.enable = 1 ";

            if (isAdmin == false)   // only allowed departments
            {
                DataSet dsDepartments = aux.getUserDepartments(idUser);
                // An empty DataSet from getUserDepartments means the permissions could not be
                // read. The method then logs and returns null rather than running an unrestricted
                // query. A table with zero rows is a different case, handled by the fallback
                // below.
                if (dsDepartments.Tables.Count != 0)
                {
                    string idEmployee = aux.getIdEmployee(idUser);

                    if (dsDepartments.Tables[0].Rows.Count != 0)
                    {
                        // Parameters.AddUserDepartmentsPermissions adds the department restriction
                        // for alias emp, given the user's own employee id and an empty extra
                        // clause. Its SQL is built there, so changes to the restriction belong in
                        // that helper.
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "emp", idEmployee, true, "");
                    }
                    else
                    {
                        // With no departments assigned, the user sees exceptions of their own
                        // employee record, plus those of employees whose non-deleted
                        // EmployeeSuperior row names them as superior.
                        sql += " AND (emp.idEmployees = '" + idEmployee + "' OR emp.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '" + idEmployee + "')) ";
                    }
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            // ORDER BY is appended only after every permission clause, so the clauses stay inside
            // the WHERE part of the statement.
            sql += " ORDER BY date asc ";
            #endregion
            // A DataSet with no tables is treated like null, so callers get either a DataSet with
            // at least one table or null.
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            return null;
        }

        /// <summary>
        /// Same open-exception listing and permission rules as GetNotTratedExceptions, narrowed to
        /// one employee name, one department name and a range of days. Names are compared with = on
        /// the database side. Any exception raised while building or running the query is logged
        /// and turned into a null result, so callers cannot tell an error from an empty permission
        /// lookup.
        /// </summary>
        public DataSet GetNotTratedShowExceptions(string idUser, string emplName, string department, DateTime start, DateTime stop)
        {
            try
            {
                bool isAdmin = false;
                // Same first-row admin rule as in GetNotTratedExceptions. It sits inside the try,
                // so a failing role lookup is logged and yields null.
                DataTable dt = aux.GetUserRoles(idUser);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                        {
                            isAdmin = true;
                        }
                    }
                }


                // The adjacent literals join into "Employees as emp", so the alias emp used later
                // is valid. start and stop are cut to their date part and written yyyy-MM-dd, so
                // both bounds are midnight. A row stamped after midnight on the stop day does not
                // satisfy e.date <= stop. Both names are quote-escaped.
                string sql = string.Format("SET DATEFORMAT ymd SELECT e.idException, e.day, e.month, e.year, e.date, e.idEmployee, e.idMoviment, e.exceptionType, e.priority, e.comments,"
                                        + " e.trated, e.ignored, emp.name, emp.number, dp.name as dep FROM Exceptions as e, Employees as e"
                                        + "mp ,Department as dp WHERE e.deletedAt IS NULL AND e.idEmployee = emp.idEmployees AND dp.idDepartment=emp.idDepartment "
                                        + "AND ignored = 0 AND trated = 0 AND emp.enable = 1 AND emp.name = '{0}' AND dp.name = '{1}' AND e.date >= '{2}' and  e.date <= '{3}' ", EscapeSqlText(emplName), EscapeSqlText(department),
                                        string.Format("{0:yyyy-MM-dd}", start.Date),
                                        string.Format("{0:yyyy-MM-dd}", stop.Date)
                                        );

                if (isAdmin == false)   // only allowed departments
                {
                    DataSet dsDepartments = aux.getUserDepartments(idUser);
                    // As in GetNotTratedExceptions, a DataSet with no tables ends the method with
                    // a logged error and null.
                    if (dsDepartments.Tables.Count != 0)
                    {
                        string idEmployee = aux.getIdEmployee(idUser);

                        if (dsDepartments.Tables[0].Rows.Count != 0)
                        {
                            sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "emp", idEmployee, true, "");
                        }
                        else
                        {
                            // Fallback for users without departments: own rows plus rows of
                            // supervised employees, in one parenthesized group so the OR does not
                            // loosen the earlier conditions.
                            sql += " AND (emp.idEmployees = '" + idEmployee + "' OR emp.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '" + idEmployee + "')) ";
                        }
                    }
                    else
                    {
                        AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                        return null;
                    }
                }

                sql += " ORDER BY date asc ";
                // The ordering is added after the permission clauses, as in the unfiltered
                // listing.
                DataSet ds = GetFromDB(sql);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        return ds;
                    }
                }

               
            }
            catch (Exception ex)
            {

                // Logged with an empty message and the exception. The method then continues to the
                // final return null.
                AppLog.Log.Error("", ex);
            }

            return null;
        }

        /// <summary>
        /// List all exceptions from employee from a date
        /// </summary>
        public DataSet GetEmployeeExceptionFromDate(string idEmployee, DateTime date)
        {
            // Matches the separate day, month and year columns rather than the timestamp, so every
            // open exception on that calendar day comes back whatever its time. For example, dates
            // at 17:45 and at 00:00 on the same day give the same rows. Rows are ordered by full
            // timestamp.
            string sql = string.Format("SET DATEFORMAT ymd SELECT [idException], [day], [month], [year], [date], [idEmployee], [idMoviment], [exceptionType], [priority], [comments], [trated], [ignored] " +
                "FROM Exceptions WHERE deletedAt IS NULL AND day = '{0}' AND month = '{1}' AND year = '{2}' AND idEmployee = '{3}' AND trated = 0 AND ignored = 0 ORDER BY date ",
                date.Day, date.Month, date.Year, idEmployee);

            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            return null;
        }

        /// <summary>
        /// List all exceptions of employee in a date interval
        /// </summary>
        public DataSet GetEmployeeExceptionFromDateInterval(string idEmployee, DateTime start, DateTime stop)
        {
            // Unlike the single-day lookup, this compares full timestamps through the shared
            // constant. The caller's stop time therefore decides whether exceptions late on the
            // last day are included.
            string sql = string.Format(SQL_GET_Employee_Exception_From_Date_Interval,
                Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(stop, Constants.DateTimeDataBaseFormatStringHours), idEmployee);

            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            return null;
        }

        #region MOVIMENT HISTORY METHODS
        /// <summary>
        /// Forwards to the full insert with insertType 0, manualyClassified true and doorId 0, and
        /// passes through the five description fields, the zone, the driver flag and the movement
        /// source. The full overload's duplicate guard therefore applies to mobile punches.
        /// </summary>
        public string addMovimentFromTimeTrackMobile(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode,
            string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, string idZone = "", string descriptionA = "",
            string descriptionB = "", string descriptionC = "", string descriptionD = "", string descriptionE = "", bool driverStatus = false,
            MovementSource movementSource = MovementSource.NONE)
        {
            return addMoviment(date, idEmp, movimentType, device, photo, idUser, just, workCode, latitude, longitude, approved, isTimeMoviment, isAccessMoviment,
                approvedBySuperior, 0, true, 0, idZone, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, driverStatus, movementSource);
        }

        /// <summary>
        /// Forwards to the full insert with doorId -1 and empty descriptions. It is the only
        /// forwarding overload that uses -1 for the door, and the one sendysAddMoviment reaches
        /// with its sixteen arguments.
        /// </summary>
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode,
            string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified, 
            string idZone = "", bool driverStatus = false)
        {
            return addMoviment(date, idEmp, movimentType, device, photo, idUser, just, workCode, latitude, longitude, approved, isTimeMoviment, isAccessMoviment,
                approvedBySuperior, insertType, manualyClassified, -1, idZone, "", "", "", "", "", driverStatus);
        }

        /// <summary>
        /// Overload without coordinates. latitude and longitude become empty strings, which the
        /// full insert's comma replacement accepts; manualyClassified is true and doorId 0.
        /// </summary>
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode,
            bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, string idZone = "", bool driverStatus = false)
        {
            return addMoviment(date, idEmp, movimentType, device, photo, idUser, just, workCode, string.Empty, string.Empty, approved, isTimeMoviment, isAccessMoviment,
                approvedBySuperior, insertType, true, 0, idZone, "", "", "", "", "", driverStatus);
        }

        /// <summary>
        /// Same as the previous overload, except the caller chooses manualyClassified.
        /// </summary>
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode,
            bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified, string idZone = "", bool driverStatus = false)
        {
            return addMoviment(date, idEmp, movimentType, device, photo, idUser, just, workCode, string.Empty, string.Empty, approved, isTimeMoviment, isAccessMoviment,
                approvedBySuperior, insertType, manualyClassified, 0, idZone, "", "", "", "", "", driverStatus);
        }

        /// <summary>
        /// Inserts an access moviment without the duplicate guard of the full overload. The door
        /// and direction ids are normalized first, the coordinates are stored as "0", and photo,
        /// work code and insert type are not written. Returns the new GUID, or "-1" when
        /// ExecuteScalar reports a negative value.
        /// </summary>
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string idUser, bool approved, bool isTimeMoviment, bool isAccessMoviment,
            bool approvedBySuperior, int doorId, string idMovimentsDirection, string idDoor, string just = "", string idZone = "")
        {

            // An empty zone becomes the text NULL. After formatting it sits between quotes, and
            // the finished statement then passes through SqlNullLiterals before it runs.
            if (string.IsNullOrEmpty(idZone)) idZone = "NULL";

            // A door id of "1" is replaced with one fixed identifier before the insert. Any other
            // value, including an empty string, is stored as given.
            if (idDoor == "1")
            {
                idDoor = "f1bf845e-6b3b-4dfc-a383-1c2ed984b8fb";
            }

            // Three specific direction identifiers are each swapped for a fixed replacement. No
            // replacement equals any of the three inputs, so at most one swap happens; a value
            // matching none of them is stored unchanged.
            if (idMovimentsDirection == "5b50af2f-4ffb-4e5a-bc8c-e1c053c232ef")
            {
                idMovimentsDirection = "6140760b-0c4b-46d3-9cf9-4b00e8ffb793";
            }
            if (idMovimentsDirection == "f7d54d48-65c3-4f13-8bb9-90cc9e27f57b")
            {
                idMovimentsDirection = "9e2bd17b-a423-48be-b412-8d1b898cd3df";
            }
            if (idMovimentsDirection == "0f123128-449c-4c6a-b401-43aa66ba91ae")
            {
                idMovimentsDirection = "d4a7affe-5bb3-421f-a164-9165291a737f";
            }

            #region VARIABLES
            // The id is generated in code rather than by the database, so it can be returned
            // without reading the row back.
            string idMoviment = Guid.NewGuid().ToString();
            #endregion

            #region SQL
            // isTimeMoviment, isAccessMoviment and approvedBySuperior are formatted straight from
            // bool, giving True or False, which SQL Server converts for bit columns. approved goes
            // through Conversions.BoolToInt instead. ignored is always 0. Of the caller's text
            // only the justification is quote-escaped.
            string sql = String.Format("SET DATEFORMAT ymd " +
            "INSERT INTO [Moviments] (idMoviments, date, day, month, year, idEmployee, movimentType, device, ignored, idUser, latitude, longitude, " +
            "createdAt, approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, doorId,idMovimentsDirection, idDoor, justification, idZones) " +
            "VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}',"
            + "'{21}')",
                idMoviment, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year, idEmp, movimentType, device, 0, idUser, "0", "0", Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours),
                Conversions.BoolToInt(approved), isTimeMoviment, isAccessMoviment, approvedBySuperior, doorId, idMovimentsDirection, idDoor, EscapeSqlText(just), idZone);
            // Runs on the final text, so it sees the quoted NULL placeholder left by the
            // empty-zone case.
            sql = SqlNullLiterals(sql);
            #endregion
            int r = ExecuteScalar(sql, false, false, false);

            #region RESULT
            if (r >= 0)
            {
                return idMoviment;
            }
            #endregion

            return "-1";
        }



        /// <summary>
        /// The full insert that the other overloads funnel into. It prefixes the INSERT with an IF
        /// NOT EXISTS guard, so an employee gets at most one stored moviment per exact timestamp
        /// and calendar day. It returns the generated GUID when ExecuteScalar reports a
        /// non-negative value, and otherwise logs the statement and returns "-1".
        /// </summary>
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode,
            string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified,
            int doorId, string idZone = "", string descriptionA = "", string descriptionB = "", string descriptionC = "", string descriptionD = "",
            string descriptionE = "", bool driverStatus = false, MovementSource movementSource = MovementSource.NONE)
        {
            // An empty zone becomes the text NULL, left for SqlNullLiterals to handle after
            // formatting.
            if (string.IsNullOrEmpty(idZone)) idZone = "NULL";

            #region VARIABLES
            string idMoviment = Guid.NewGuid().ToString();
            // Default guard: any existing row for this employee at this exact timestamp and day
            // blocks the insert, even one that is ignored or soft-deleted.
            string insertCondition = string.Format("if not exists (select * from [Moviments] Where date = '{0}' " +
            "AND day = '{1}' AND month = '{2}' AND year = '{3}' AND idEmployee = '{4}')",
                Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year, idEmp);

            // For the device equal to AppIdentifiers.idDevices, the guard counts only rows that
            // are neither ignored nor deleted. A punch at the same time that was ignored or
            // deleted earlier can then be entered again.
            if (device == AppIdentifiers.idDevices.ToString())
            {
                insertCondition = string.Format("if not exists (select * from [Moviments] Where date = '{0}' " +
                "AND day = '{1}' AND month = '{2}' AND year = '{3}' AND idEmployee = '{4}' AND ignored = 'false' AND deletedAt IS NULL)",
                    Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year, idEmp);
            }

            // Decimal commas become points so the database reads the coordinate as a number, for
            // example "38,72" becomes "38.72". This runs before escaping. A null latitude or
            // longitude throws NullReferenceException here, before any SQL runs.
            latitude = latitude.Replace(",", ".");
            longitude = longitude.Replace(",", ".");
            #endregion

            #region SQL
            // The guard text sits right after SET DATEFORMAT, so the IF governs the single INSERT
            // that follows. driverStatus is formatted as True or False into driveMovement, which
            // GetDriveMovements filters on. movementSource is cast to its integer value, and
            // ignored is fixed at '0'.
            string sql = string.Format("SET DATEFORMAT ymd {0}" +
            "INSERT INTO [Moviments] (idMoviments, date, day, month, year, idEmployee, movimentType, device, photo, ignored, idUser, justification, workCode, latitude, longitude, createdAt, approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, insertType, manualyClassified, doorId, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, idZones, driveMovement, movementSource) "
            + "VALUES ('{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '0', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}',  '{18}', '{19}', '{20}',"
            + " '{21}', '{22}', '{23}', '{24}', '{25}', '{26}', '{27}', '{28}', '{29}', '{30}')",
                insertCondition, idMoviment, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year, idEmp, movimentType, EscapeSqlText(device), photo, idUser,
                EscapeSqlText(just), EscapeSqlText(workCode), EscapeSqlText(latitude), EscapeSqlText(longitude), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(approved), isTimeMoviment, isAccessMoviment,
                approvedBySuperior, insertType, Conversions.BoolToInt(manualyClassified), doorId, EscapeSqlText(descriptionA), EscapeSqlText(descriptionB), EscapeSqlText(descriptionC), EscapeSqlText(descriptionD), EscapeSqlText(descriptionE), idZone, driverStatus, (int) movementSource);

            // Converts the quoted NULL placeholder left by the empty-zone case.
            sql = SqlNullLiterals(sql);
            #endregion
            // This is the only ExecuteScalar call in the class with true as its second argument.
            // The other flags match the other writers.
            int r = ExecuteScalar(sql, true, false, false);

            #region RESULT
            // When the guard skips the insert, the outcome follows whatever ExecuteScalar reports
            // for a statement that changed no row. A non-negative value still returns the
            // generated id, even though no row was stored under it.
            if (r >= 0)
            {
                return idMoviment;
            }
            else
            {
                // The whole statement, values included, is written to the error log when the
                // result is negative.
                AppLog.Log.Error("Add moviment query: " + sql);
            }
            #endregion

            return "-1";
        }

        /// <summary>
        /// Plain insert with no duplicate guard, no zone, no descriptions and no driver or source
        /// columns. Only the justification is quote-escaped; coordinates and work code are written
        /// as given, without the comma-to-point step of the full overload. Returns the new GUID, or
        /// "-1" after logging the statement.
        /// </summary>
        public string addMovimentFromRfid(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode, 
            string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified, 
            int doorId)
        {

            #region VARIABLES
            string idMoviment = Guid.NewGuid().ToString();
            #endregion

            #region SQL
            string sql = String.Format("SET DATEFORMAT ymd " +
            "INSERT INTO [Moviments] (idMoviments, date, day, month, year, idEmployee, movimentType, device, photo, ignored, idUser, justification, workCode, latitude, longitude, " +
            "createdAt, approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, insertType, manualyClassified, doorId) " +
            "VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', "
            + "'{21}', '{22}')",
                idMoviment, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year, idEmp, movimentType, device, photo, 0, idUser,
                EscapeSqlText(just), workCode, latitude, longitude, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(approved), isTimeMoviment, isAccessMoviment,
                approvedBySuperior, insertType, Conversions.BoolToInt(manualyClassified), doorId);
            #endregion
            int r = ExecuteScalar(sql, false, false, false);

            #region RESULT
            if (r >= 0)
            {
                return idMoviment;
            }
            else
            {
                AppLog.Log.Error("Add moviment query: " + sql);
            }
            #endregion

            return "-1";
        }

        /// <summary>
        /// Counts every non-deleted moviment, ignored ones included. Returns -1 both when no result
        /// row comes back and when the query throws, after logging the statement.
        /// </summary>
        public int getMovimentsCount()
        {
            string sql = "SELECT COUNT(*) FROM Moviments WHERE deletedAt IS NULL ";
            try
            {
                DataSet ds = GetFromDB(sql);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("Select add mov Moviments", ex);
                return -1;
            }
        }

        /// <summary>
        /// Records a mobile punch for the employee whose number matches. It resolves the employee
        /// id, saves the photo as a JPEG named from number and time, inserts the moviment on the
        /// AppIdentifiers.idDevices device, then writes a MovimentsLogs entry. Returns the employee
        /// id, "-1" when the lookup gives no table, or "-2" when reading the lookup result throws.
        /// </summary>
        public string addMovimentFromMobilePhone(DateTime date, int number, string movimentType, byte[] photo, double latitude, double longitude, bool approved, bool approvedBySuperior, string path)
        {
            #region SQL VAR
            // "-1" doubles as the not-found marker checked after the lookup.
            string idEmployee = "-1";
            string sql = string.Format("SELECT [idEmployees] FROM [Employees] WHERE deletedAt IS NULL AND number = '{0}'", number);
            #endregion

            // The lookup runs outside the try, so an exception thrown by GetFromDB itself is not
            // turned into "-2" here.
            DataSet ds = GetFromDB(sql);
            try
            {
                // Rows[0] is read without a row count check. An unknown number therefore gives an
                // empty table, throws inside this try, and the method returns "-2", not "-1".
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Get employee id
                        idEmployee = ds.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("addMovimentFromMobilePhone, error getting idemployee:  ", ex);
                return "-2";
            }

            // Reached with "-1" only when GetFromDB gave null or no tables, since an empty table
            // has already ended the method with "-2".
            if (idEmployee == "-1") // didnt find any employee with that number
            {
                return idEmployee;
            }

            // create filename
            MemoryStream ms = new MemoryStream(photo);
            // The bytes must hold an image that Image.FromStream can decode; otherwise it throws
            // ArgumentException and nothing is stored.
            Image image = Image.FromStream(ms);
            // Date parts are not zero-padded. For number 42 at 9:05, month 1 day 12 and month 11
            // day 2 both give 42_Y112_9_5.jpg, where Y is the year. Two photos of the same
            // employee in the same minute also share one name, and the later save replaces the
            // earlier file.
            string filename = string.Format("{0}_{1}{2}{3}_{4}_{5}.jpg", number, date.Year, date.Month, date.Day, date.Hour, date.Minute);

            // The image is written only when the folder exists. The moviment is inserted with the
            // filename either way, so the photo column can name a file that was never saved.
            if (Directory.Exists(path))
            {
                string permanentFilePath = path + "\\" + filename;
                image.Save(permanentFilePath);
            }

            // add moviment
            addMoviment(date, idEmployee, movimentType, AppIdentifiers.idDevices.ToString(), filename, AppIdentifiers.idUsers.ToString(), "", "0", latitude.ToString().Replace(',', '.'),
                longitude.ToString().Replace(',', '.'), approved, true, false, approvedBySuperior, 0, false, 0);

            // add log
            AddMovimentsLogs(idEmployee, date, date.Day, date.Month, date.Year, 1, AppIdentifiers.idDevices.ToString());

            // Seventeen arguments ending in doorId 0 reach the full insert with manualyClassified
            // false and insertType 0. Its return value is not checked, so the employee id comes
            // back even when the guard skipped the insert or it failed.
            return idEmployee;
        }

        /// <summary>
        /// Sets the ignored flag. Nearly every listing in this class filters on ignored = 0, so an
        /// ignored moviment disappears from them but stays in the table. Returns 0 in every case.
        /// </summary>
        public int setMovimentIgnored(string idMoviment, bool ignored)
        {
            #region SQL
            var sql = string.Format(SQL_SET_Moviment_Ignored, Conversions.BoolToInt(ignored), idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Changes only the type and updatedAt. manualyClassified keeps its value, unlike the
        /// six-argument overload below, which also marks the row manual.
        /// </summary>
        public int updateMovimentType(string idMoviment, string idMovimentType)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET movimentType = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                idMovimentType, idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Type change that also sets manualyClassified to the given value in the same statement.
        /// </summary>
        public int updateMovimentTypeAndManualyClassified(string idMoviment, string idMovimentType, bool manualyClassified)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET movimentType = '{0}', updatedAt = '{2}', manualyClassified = '{3}' WHERE idMoviments = '{1}'",
                idMovimentType, idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(manualyClassified));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Type change that also writes the work code. The work code decides whether a row counts
        /// as a task moviment in the queries below.
        /// </summary>
        public int updateMovimentTypeAndWorkCode(string idMoviment, string idMovimentType, string workCode)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET movimentType = '{0}', updatedAt = '{2}', workCode = '{3}' WHERE idMoviments = '{1}'",
                idMovimentType, idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), workCode);
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Reclassifies a moviment and forces manualyClassified to 1, rewriting its time and access
        /// flags, break-time flag and zone. {5} carries the whole ", idZones = ..." fragment: an
        /// empty or null idZones gives idZones = NULL, any other value is written in quotes. The
        /// SET list is valid in both cases.
        /// </summary>
        public int updateMovimentType(string idMoviment, string idMovimentType, bool isTimeMoviment, bool isAccessMoviment, bool ignoreToBreakTime, string idZones)
        {
            string idZonesSql = string.IsNullOrEmpty(idZones) ? ", idZones = NULL" : ", idZones = '" + idZones + "'";

            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET manualyClassified = '1', movimentType = '{0}', updatedAt = '{1}', isTimeMoviment = '{2}', isAccessMoviment = '{3}', ignoreToBreakTime = '{4}'{5} WHERE idMoviments = '{6}'",
                idMovimentType, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(isTimeMoviment), Conversions.BoolToInt(isAccessMoviment), Conversions.BoolToInt(ignoreToBreakTime),idZonesSql, idMoviment);
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Same flags and zone handling as the overload above, but type and manualyClassified are
        /// left untouched.
        /// </summary>
        public int updateTimeAccessMoviment(string idMoviment, bool isTimeMoviment, bool isAccessMoviment, bool ignoreToBreakTime, string idZones)
        {
            string idZonesSql = string.IsNullOrEmpty(idZones) ? ", idZones = NULL" : ", idZones = '" + idZones + "'";

            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET updatedAt = '{0}', isTimeMoviment = '{1}', isAccessMoviment = '{2}', ignoreToBreakTime = '{3}'{4} WHERE idMoviments = '{5}'",
                Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(isTimeMoviment), Conversions.BoolToInt(isAccessMoviment), Conversions.BoolToInt(ignoreToBreakTime), idZonesSql, idMoviment);
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Sets approved only. approvedBySuperior is left alone, whereas
        /// updateMovimentApprovedAdmin writes both columns from one value.
        /// </summary>
        public int updateMovimentApproved(string idMoviment, bool approved)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET approved = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                Conversions.BoolToInt(approved), idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Moves the moviment's timestamp and changes its type through
        /// SQL_UPDATE_Moviment_TypeAndDate. The day, month and year columns keep their old values,
        /// so lookups that match on them, such as GetLastMovimentFromDate, still see the original
        /// calendar day.
        /// </summary>
        public int updateMovimentTypeAndDate(string idMoviment, string idMovimentType, DateTime date)
        {
            string sql = string.Format(SQL_UPDATE_Moviment_TypeAndDate, idMovimentType, idMoviment, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Always writes the true flag. updateManualyClassifiedValue is the variant that takes the
        /// value from the caller.
        /// </summary>
        public int updateManualyClassified(string idMoviment)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET manualyClassified = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                Conversions.BoolToInt(true), idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int updateManualyClassifiedValue(string idMoviment, bool value)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET manualyClassified = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                Conversions.BoolToInt(value), idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Changes the work code. That value decides which queries count the row: codes found in
        /// TaskManagement, other than the strings '0' to '10', make it a task moviment, and
        /// anything else keeps it among the plain time moviments.
        /// </summary>
        public int updateMovimentWorkCode(string idMoviment, string workCode)
        {
            #region SQL
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET workCode = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                workCode, idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Approved, non-ignored moviments of one employee at exactly this timestamp, with the
        /// employee's differentParameters. approved NULL counts as approved, but approvedBySuperior
        /// must be 1. Both time and access moviments are returned; ignoreMove is a constant 'false'
        /// column, and missing coordinates come back as 0.
        /// </summary>
        public DataTable GetMoviment(string idEmployee, DateTime date)
        {
            #region SQL
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    m.[idMoviments], 
                    m.[idEmployee], 
                    m.[day], 
                    m.[month], 
                    m.[year], 
                    m.[date], 
                    m.[movimentType], 
                    m.[device], 
                    m.[photo], 
                    m.[ignored], 
                    m.[workCode], 
                    m.[manualyClassified], 
                    m.[insertType], 
                    m.[aprovmentLevel], 
                    m.[isTimeMoviment], 
                    m.[isAccessMoviment], 
                    m.[doorID], 
                    m.[aprovmentLevel], 
                    m.[ignoreToBreakTime], 
                    'false' as ignoreMove, 
                    m.[idZones], 
                    ISNULL(m.latitude, 0) as latitude, 
                    ISNULL(m.longitude, 0) as longitude, e.differentParameters
                FROM 
                    Moviments m
                    JOIN Employees e ON m.idEmployee = e.idEmployees
                WHERE 
                    m.deletedAt IS NULL 
                    AND m.idEmployee = '{idEmployee}' 
                    AND m.date = '{Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours)}' 
                    AND m.ignored = 0 
                    AND (m.approved IS NULL OR m.approved = 'True') 
                    AND m.approvedBySuperior = 1;
            ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Unlike GetMoviment, no approval, ignored or moviment-kind filter applies. Every
        /// non-deleted row at that exact timestamp comes back, ignored ones included, together with
        /// its aprovmentLevel.
        /// </summary>
        public DataTable GetMovimentInDB(string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd SELECT [idMoviments], [idEmployee], [day], [month], [year], [date], [movimentType], [device], [photo], [ignored], "
                + "[workCode], doorID, aprovmentLevel FROM Moviments WHERE deletedAt IS NULL AND idEmployee = '{0}' AND date = '{1}' ", idEmployee,
                Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Fills SQL_GET_Moviment_FROM_DEVICE with employee, exact timestamp and device id, in that
        /// placeholder order.
        /// </summary>
        public DataTable GetMovimentFromDevice(string idEmployee, DateTime date, string device)
        {
            #region SQL
            string sql = string.Format(SQL_GET_Moviment_FROM_DEVICE, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), device);
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Get last moviment type moviments
        /// </summary>
        public DataTable GetLastTimeMovimentFromDateTime(int numbMovs, string idEmployee, DateTime date)
        {
            #region SQL
            // TOP with ORDER BY date DESC returns the numbMovs latest time moviments strictly
            // before date, newest first. For example, numbMovs 2 with rows at 08:00, 12:00 and
            // 13:00 and date 13:00 gives 12:00, then 08:00. Only work codes '0' to '10', compared
            // as strings, are admitted, so task moviments are skipped. {1} serves both employee
            // filters.
            string sql = string.Format("SET DATEFORMAT ymd SELECT TOP {0} e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, "
            + "m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.workCode, m.doorID "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = '{1}' AND m.device = d.idDevices "
            + "AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = '{1}' AND date < '{2}' "
            + "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 "
            + "AND (m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' OR m.workcode = '7' "
            + "OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') "
            + "ORDER BY date DESC", numbMovs, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion


            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Same latest-before-date search as the previous method, written with explicit joins and
        /// without the work-code filter, so task moviments are included. {1} and {2} both receive
        /// idEmployee.
        /// </summary>
        public DataTable GetLastMovimentFromDateTime(int numbMovs, string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format(@"
                SET DATEFORMAT ymd 
                SELECT TOP {0} 
                    e.idEmployees, 
                    e.number, 
                    e.name, 
                    dep.name as depName, 
                    m.idMoviments, 
                    m.idEmployee, 
                    m.day, 
                    m.month, 
                    m.year, 
                    m.date, 
                    m.movimentType, 
                    mt.name as mtName, 
                    m.device, 
                    d.name as deviceName, 
                    m.photo, 
                    m.workCode, 
                    m.doorID 
                FROM 
                    Moviments as m
                    JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType
                    JOIN devices as d ON m.device = d.idDevices
                    JOIN Employees as e ON m.idEmployee = e.idEmployees
                    JOIN department as dep ON e.idDepartment = dep.idDepartment
                WHERE 
                    (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.deletedAt IS NULL
                    AND e.idEmployees = '{1}'
                    AND m.idEmployee = '{2}'
                    AND date < '{3}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND ignored = 0
                ORDER BY 
                    date DESC", 
                    numbMovs, idEmployee, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion


            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastTimeMovementFromInterval(int numbMovs, string idEmployee, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // The NOT IN list drops the four AppIdentifiers types for exterior work and task start
            // or stop. Both interval ends are inclusive, and TOP keeps the newest numbMovs rows.
            string sql = string.Format(@"
                SET DATEFORMAT ymd 
                SELECT TOP {0} 
                    e.idEmployees, 
                    e.number, 
                    e.name, 
                    dep.name as depName, 
                    m.idMoviments, 
                    m.idEmployee, 
                    m.day, 
                    m.month, 
                    m.year, 
                    m.date, 
                    m.movimentType, 
                    mt.name as mtName, 
                    m.device, 
                    d.name as deviceName, 
                    m.photo, 
                    m.workCode, 
                    m.doorID 
                FROM 
                    Moviments as m
                    JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType
                    JOIN devices as d ON m.device = d.idDevices
                    JOIN Employees as e ON m.idEmployee = e.idEmployees
                    JOIN department as dep ON e.idDepartment = dep.idDepartment
                WHERE 
                    (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.deletedAt IS NULL
                    AND e.idEmployees = '{1}'
                    AND m.idEmployee = '{2}'
                    AND date BETWEEN '{3}' AND '{4}' 
                    AND (m.movimentType NOT IN ('{5}', '{6}', '{7}', '{8}'))
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND ignored = 0
                ORDER BY 
                    date DESC", numbMovs, idEmployee, idEmployee, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours),
                    Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork,
                    AppIdentifiers.idMovimentsTypeExitToExteriorWork, AppIdentifiers.idMovimentsTypeTaskStart, AppIdentifiers.idMovimentsTypeTaskStop);
            #endregion


            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Mirror image of the interval query's type filter: only those four exterior-work and task
        /// start or stop types, strictly before date, newest first.
        /// </summary>
        public DataTable GetLastMovimentFromDateTimeExteriorWork(int numbMovs, string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format(@"
            SET DATEFORMAT ymd
            SELECT TOP {0}
                e.idEmployees, e.number, e.name, dep.name as depName,
                m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date,
                m.movimentType, mt.name as mtName, m.device, d.name as deviceName,
                m.photo, m.workCode, m.doorID
            FROM 
                Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep
            WHERE 
                (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                AND m.deletedAt IS NULL
                AND e.idEmployees = '{1}'
                AND m.device = d.idDevices
                AND e.idDepartment = dep.idDepartment
                AND m.movimentType = mt.idMovimentsType
                AND ignored = 0
                AND m.idEmployee = '{2}'
                AND date < '{3}'
                AND (m.movimentType IN ('{4}', '{5}', '{6}', '{7}'))
                AND (m.approved IS NULL OR m.approved = 'True')
                AND m.approvedBySuperior = 1
            ORDER BY 
                date DESC",
                numbMovs, idEmployee, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours),
                AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork, AppIdentifiers.idMovimentsTypeExitToExteriorWork, AppIdentifiers.idMovimentsTypeTaskStart, AppIdentifiers.idMovimentsTypeTaskStop);
            #endregion


            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Always returns at most one log row: the latest non-ignored log at or before date. Here
        /// the comparison is &lt;=, unlike the strict &lt; of the moviment lookups. numbMovs does
        /// not change the row count.
        /// </summary>
        public DataTable GetLastMovimentLogFromDateTime(int numbMovs, string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd SELECT TOP 1 [idMovimentsLogs],[idEmployee],[date],[day],[month],[year],[accessMethod],[idDevice] FROM [MovimentsLogs] "
            + "WHERE deletedAt IS NULL AND idEmployee = '{1}' AND ignored = 0 AND idEmployee = '{1}' AND date <= '{2}' ORDER BY date DESC ", numbMovs, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Forward counterpart of the latest-before lookups: the first numbMovs time moviments at
        /// or after date, oldest first, so a row exactly at date is included. No work-code filter
        /// applies.
        /// </summary>
        public DataTable GetNextMovimentFromDateTime(int numbMovs, string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd SELECT TOP {0} e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, "
            + "m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, m.doorID "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = '{1}' AND m.device = d.idDevices "
            + "AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = '{1}' AND date >= '{2}' "
            + "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 "
            + "ORDER BY date ASC", numbMovs, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetAllLastEmployeeMovimentsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // All time moviments of one employee in the inclusive interval, oldest first, with
            // device number and approval flags. No approval filter applies, so pending and
            // rejected rows are returned alongside approved ones.
            string sql = @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.approved, m.approvedBySuperior, m.doorID 
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + "' AND e.idEmployees = '" + idEmployee
            + "' AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '"
            + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            ORDER BY m.date ASC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Time moviments of one employee over an interval, with task name, coordinates, zone and
        /// source. The LEFT JOINs bring in names, but the WHERE clause repeats the type, device,
        /// employee and department equalities, so only rows with all four present survive. The task
        /// join stays optional.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsFrominterval(string idEmployee, DateTime start, DateTime end, bool onlyApproved = true)
        {
            // Year 1 is what default(DateTime) carries. The window then becomes today from 00:00
            // to 00:00 tomorrow, and the given end is discarded.
            if (start.Year == 1)
            {
                start = DateTime.Now.Date;
                end = start.AddDays(1);
            }

            // With onlyApproved false the approval conditions vanish, and pending and rejected
            // moviments are listed as well.
            string sqlOnyApproved = onlyApproved ? "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 " : "";

            #region SQL
            // coordinates concatenates the two values as text. With SQL Server's default null
            // handling, a NULL latitude or longitude makes the whole coordinates value NULL.
            string sql = @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, tm.name as task,
            CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID, e.companyNumber, m.streetName, m.idZones, '' as extraInfo, e.rhEmployeeNumber, m.movementSource

            FROM Moviments as m
            LEFT JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType AND mt.deletedAt IS NULL
            LEFT JOIN devices as d ON m.device = d.idDevices AND d.deletedAt IS NULL
            LEFT JOIN Employees as e ON  e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
            LEFT JOIN department as dep ON e.idDepartment = dep.idDepartment AND dep.deletedAt IS NULL
            LEFT JOIN TaskManagement tm ON m.workCode = tm.code AND tm.deletedAt IS NULL

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = m.idEmployee 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '"
            + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            " + sqlOnyApproved + @"

            ORDER BY m.date ASC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastEmployeeMovimentsFromCreatedAt(string idEmployee, DateTime date)
        {
            #region SQL

            // Picks moviments by insertion time rather than punch time: rows created strictly
            // after date, approved and not ignored, ordered by punch time. A punch recorded late
            // for an earlier day is therefore included.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.doorID
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = '{0}' AND e.idEmployees = '{0}' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.createdAt > '{1}' 
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 ORDER BY m.date ASC"
                , idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            #region RESULT
            return GetFromDBDataTable(sql);
            #endregion

        }

        public DataTable GetLastEmployeeMovimentsLogsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // Reads MovimentsLogs, not Moviments. GROUP BY over every selected column collapses
            // repeated logs of the same employee, timestamp and device number into one row. No
            // deletedAt or ignored filter applies.
            string sql = string.Format("SET DATEFORMAT ymd SELECT m.idEmployee, m.date, e.name, e.number, e.rhEmployeeNumber, d.number as deviceNumber "
            + "FROM MovimentsLogs m, Employees as e, devices as d WHERE m.idEmployee = '{0}' AND m.idEmployee = e.idEmployees AND m.idDevice = d.idDevices "
            + "AND m.date BETWEEN '{1}' AND '{2}' group by m.idEmployee, m.date, e.name, e.number, e.rhEmployeeNumber, d.number "
            + "ORDER BY date ASC", idEmployee, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Moviments waiting for approval (approved = 'False') in the interval, oldest first. Rows
        /// with approved NULL are not listed, though most other queries treat NULL as approved.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsFromintervalToApprove(string idEmployee, DateTime start, DateTime end, string listIdEmployees = "")
        {
            string employeeExtraString = "AND m.idEmployee = '" + idEmployee + "'";

            // A non-empty listIdEmployees replaces the single-employee filter and is inserted as
            // written. It must already be a quoted, comma-separated list, for example 'a', 'b'.
            if (!string.IsNullOrEmpty(listIdEmployees))
            {
                employeeExtraString = "AND m.idEmployee in (" + listIdEmployees + ")";
            }

            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.approved, m.approvedBySuperior, e.rhEmployeeNumber, d.number as deviceNumber, m.doorID, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.IdZones,m.movementSource
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' AND approved = 'False' " + employeeExtraString + @" 
            ORDER BY m.date ASC");
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end, bool accessMoviments = false)
        {

            // accessMoviments true removes this condition, so access-only rows are included
            // alongside time moviments.
            string sqlIsTimeMoviment = "(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND";
            if (accessMoviments)
            {
                sqlIsTimeMoviment = "";
            }

            #region SQL
            // A work code counts as not being a task when it is absent from TaskManagement or is
            // one of the strings '0' to '10'. Rows must also be approved (NULL or True) and
            // approved by a superior, and soft-deleted types, employees or departments drop the
            // row.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, d.code, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, d.idCostCenter, d.idCostCenterAffectation, m.movementSource
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE " + sqlIsTimeMoviment + @" m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = '" + idEmployee + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '"
            + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours)
            + @"' AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' "
            + @" OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') 
            AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC");
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // Complement of the previous method: time moviments whose work code matches a
            // non-deleted TaskManagement code and is not one of '0' to '10', returned with the
            // task's name, code and parent.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, 
            d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, tm.name as taskName, tm.code, tm.idParent, m.doorID
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep, TaskManagement tm
            WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = '" + idEmployee + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + @"' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            AND m.workcode <> '0' AND m.workcode <> '1' AND m.workcode <> '2' AND m.workcode <> '3' AND m.workcode <> '4' AND m.workcode <> '5' AND m.workcode <> '6' AND m.workcode <> '7' AND m.workcode <> '8' AND m.workcode <> '9' AND m.workcode <> '10' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND tm.code = m.workCode
            ORDER BY m.date ASC");
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastEmployeeMoviments(string idEmployee, int numberOfMovs)
        {
            #region SQL
            // The newest numberOfMovs time moviments of one employee, with the profile valid on
            // each moviment's date. When several profiles cover that date, the one with the
            // earliest dataInit wins, and none gives ''. Work codes must be absent from
            // TaskManagement or be '0', '1' or empty. numberOfMovs 0 yields TOP 0 and an empty
            // table.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT TOP {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, "
            + "m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, m.idUser, m.idZones, m.movementSource "
            + "FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = '{1}' AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND idEmployee = '{2}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workCode = '0' OR m.workCode = '1' OR m.workCode = '') "
            + "ORDER BY date DESC", numberOfMovs, idEmployee, idEmployee);
            #endregion
            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastMovimentFromEachEmployee(DateTime date)
        {
            #region SQL
            // For each employee with a moviment after date, returns that employee's latest
            // moviment. The inner query finds the maximum date per employee, and the join back to
            // Moviments recovers the type, so two rows at the same latest timestamp give two
            // result rows. No deletedAt, ignored or approval filter applies.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT e.idEmployees, e.number, e.name, l.date, '' as profile, m.movimentType " +
            "FROM " +
            "(" +
            "SELECT idEmployee, MAX(date) as date FROM Moviments WHERE date > '{0}' GROUP BY idEmployee" +
            ") as l " +
            "INNER JOIN Employees e ON e.idEmployees = l.idEmployee " +
            "INNER JOIN Moviments m ON m.date = l.date AND m.idEmployee = l.idEmployee " +
            "ORDER BY l.date DESC ", Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// User-scoped moviment listing for an interval, newest first, optionally capped and
        /// limited to one device. It builds the time-moviment query, or the access query when
        /// isAccessMoviment is set, then narrows it by role. onlyIsData users see only their own
        /// rows, administrators see everything, and other users see their departments plus
        /// moviments in their zones or carrying their task codes.
        /// </summary>
        public DataTable GetLastMoviments(int numberOfMovs, string idUser, DateTime startDate, DateTime endDate, bool isAccessMoviment = false, int status = 0, string idDevices = "", string idEmployee = "")
        {
            // If not given get id Employee from web application user
            if(string.IsNullOrEmpty(idEmployee))
            {
                // The resolved employee id drives the zone, task and fallback filters below, while
                // the role checks still use idUser. Passing idEmployee explicitly therefore scopes
                // the filters to that employee but keeps the caller's role.
                idEmployee = aux.getIdEmployee(idUser);
            }

            #region SQL

            bool isAdmin = false;
            bool onlyData = false;
            string top = "";
            // numberOfMovs of 0 or below leaves top empty, so the whole interval is returned.
            if (numberOfMovs > 0) { top = string.Format("TOP {0}", numberOfMovs); }
            string devicesSql = "";

            if(idDevices != "")
            {
                devicesSql = string.Format("AND d.idDevices = '{0}'", idDevices);
            }

            string approved;
            // status 1 lists pending rows (approved False). Any other status lists approved rows.
            // In both cases approved NULL is accepted as well.
            if(status == 1)
            {
                approved = "False";
            }
            else
            {
                approved = "True";
            }

            // {3} carries the approved text chosen above and {4} the optional device filter. The
            // query also requires an existing Users row for idUser, so moviments without a
            // matching user are left out.
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, 
            EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit 
            AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, u.name as addByUser, m.workCode, m.justification, m.idUser, m.idZones, m.movementSource
            FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt, Users as u
            WHERE m.deletedAt IS NULL AND d.deletedAt IS NULL AND e.deletedAt IS NULL 
            AND e.enable = 1 AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) 
            AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND (m.approved IS NULL OR m.approved = '{3}') AND m.idUser = u.idUsers AND m.approvedBySuperior = 1 AND m.date BETWEEN '{1}' AND '{2}' {4}",
                top, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), approved, devicesSql);


            // The access query replaces the time query wholesale. It ignores status, does not
            // require e.enable = 1 or non-deleted devices and employees, and adds direction plus
            // the AuthenticationPathDevices deviceType. The device filter carries over.
            if (isAccessMoviment)
            {
                sql = string.Format(@"SET DATEFORMAT ymd SELECT {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, u.name as addByUser, m.workCode, m.justification,
            m.idMovimentsDirection as movimentsDirection, (select deviceType from AuthenticationPathDevices WHERE idDevices = m.device and deletedAt is null) as deviceType, m.idZones, m.movementSource

            FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt, Users as u 

            WHERE (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.idUser = u.idUsers AND m.approvedBySuperior = 1 AND m.date BETWEEN '{1}' AND '{2}' {3}",
                top, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), devicesSql);
            }


            DataTable dt = aux.GetUserRoles(idUser);
            if (dt != null)
            {
                if (dt.Rows.Count != 0)
                {
                    // onlyIsData 1 restricts the result to the caller's own employee record and
                    // sets onlyData, which skips the department filter below. Convert.ToInt32
                    // throws InvalidCastException if the column is DBNull.
                    if (Convert.ToInt32(dt.Rows[0]["onlyIsData"]) == 1)
                    {
                        onlyData = true;
                        sql = sql + " AND e.idEmployees = '" + aux.getIdEmployee(idUser) + "' ";
                    }

                    // Admin detection uses the first role row only, compared lowercased. An admin
                    // who is also onlyIsData keeps the own-employee filter added just above.
                    if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        isAdmin = true;
                    }
                }
            }

            if (!isAdmin && !onlyData)
            {
                string sqlExtra = "";

                // Zones and task codes linked to the employee widen visibility. They become OR
                // clauses placed inside the permission condition, so moviments in those zones or
                // with those codes show up even outside the user's departments.
                DataTable zones = aux.GetZonesByIdEmployees(idEmployee);
                if(zones != null && zones.Rows.Count > 0) 
                {
                    string idsZones = "";
                    // Builds a quoted list with commas only between items. For example, rows z1
                    // and z2 give 'z1', 'z2', and the clause becomes OR m.idZones in ('z1', 'z2').
                    foreach (DataRow row in zones.Rows)
                    {
                        if(idsZones == "")
                            idsZones += string.Format("'{0}'", row["idZones"]);
                        else
                            idsZones += string.Format(", '{0}'", row["idZones"]);

                    }
                    sqlExtra += " OR m.idZones in (" + idsZones + ") ";
                }

                DataTable tasks = aux.GetTasksByIdEmployees(idEmployee);
                if (tasks != null && tasks.Rows.Count > 0)
                {
                    string idsTask = "";
                    // Same list building for task codes, taken from the code column of each task
                    // row.
                    foreach (DataRow row in tasks.Rows)
                    {
                        if (idsTask == "")
                            idsTask += string.Format("'{0}'", row["code"]);
                        else
                            idsTask += string.Format(", '{0}'", row["code"]);

                    }
                    sqlExtra += " OR m.workCode in (" + idsTask + ") ";
                }


                // only allowed departments
                DataSet dsDepartments = aux.getUserDepartments(idUser);
                // Unlike the other listings, this one also treats a null DataSet as a failed
                // lookup, logs it and returns null.
                if (dsDepartments != null && dsDepartments.Tables.Count != 0)
                {
                    if (dsDepartments.Tables[0].Rows.Count != 0)
                    {
                        // sqlExtra is passed through, so the zone and task alternatives sit inside
                        // the permission condition that AddUserDepartmentsPermissions builds
                        // rather than after it.
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "e", idEmployee, true, sqlExtra);
                    }
                    else
                    {
                        // Fallback when no department is assigned: own rows, rows of supervised
                        // employees, or the zone and task alternatives. All are in one
                        // parenthesized OR group, so they do not loosen the rest of the WHERE
                        // clause.
                        sql += $" AND (e.idEmployees = '{idEmployee}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployee}'){sqlExtra}) ";
                    }
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            // Ordering comes last so every permission clause stays in the WHERE part.
            sql += " ORDER BY m.date DESC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Access moviments of employees and of visitors in one list. The UNION of the two halves
        /// is wrapped in a derived table so TOP and ORDER BY date DESC apply to the combined rows.
        /// Both halves alias devices as d, so the optional device filter restricts both. No user
        /// scoping applies.
        /// </summary>
        public DataTable GetLastAccessMoviments(int numberOfMovs, DateTime startDate, DateTime endDate, string idDevices = "")
        {
            string top = "";
            if (numberOfMovs > 0) { top = string.Format(" TOP {0} ", numberOfMovs); }
            string devicesSql = "";

            if (idDevices != "")
            {
                devicesSql = string.Format("AND d.idDevices = '{0}'", idDevices);
            }


            #region SQL
            // Both halves must return the same number of columns in the same order. The visitor
            // half fills employee-only columns with '' and puts the visitor id in the idEmployees
            // slot, since column names come from the first half. UNION, not UNION ALL, removes
            // rows that are identical in every column.
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT {0} a.* FROM( SELECT  e.idEmployees, e.number, e.name, dep.name as depName, 

            (SELECT p.name FROM Profile p where p.deletedAt IS NULL AND p.idProfile= e.idProfile) as profile, 
	        e.photo, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date as date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, u.name as addByUser, m.workCode, m.justification,
            m.idMovimentsDirection as movimentsDirection, (select deviceType from AuthenticationPathDevices WHERE idDevices = m.device and deletedAt is null) as deviceType

            FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt, Users as u 

            WHERE (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.idUser = u.idUsers AND m.approvedBySuperior = 1
			AND m.date BETWEEN '{1}' AND '{2}' {3}

		    UNION
			SELECT  mv.idVisitors as idEmployee, v.number, v.name, ''  AS depName, '' AS profile, '' as photo, mv.idMovimentsVisitos as idMoviments, mv.idVisitors as idEmployee, mv.day, mv.month, mv.year, mv.date as date, mv.movimentType, 
			 mt.name as mtName, mv.device, d.name as deviceName, '' as manualyClassified, ISNULL('', 0) as latitude, ISNULL('', 0) as longitude, mv.doorID,'' as addByUser, '' as workCode, mv.infoString as justification,
			   mv.idMovimentsDirection as movimentsDirection, (select deviceType from AuthenticationPathDevices WHERE idDevices = mv.device and deletedAt is null) as deviceType
			FROM MovimentsVisitors mv, Visitors v, MovimentsType as mt, devices d

			WHERE mv.deletedAt IS NULL AND v.idVisitors = mv.idVisitors AND mv.device = d.idDevices AND mv.movimentType = mt.idMovimentsType AND ignored = 0 
			AND mv.date BETWEEN '{1}' AND '{2}' {3} ) AS a ORDER BY date DESC", top, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), devicesSql);


            sql += " ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Moviments of one employee in the interval, with the AuthenticationPathDevices type and
        /// path order of each moviment's device. Time and access moviments are both included. Role
        /// rules differ from GetLastMoviments: administrators skip the department filter, while
        /// onlyIsData users get the own-employee filter and still the department filter.
        /// </summary>
        public DataTable GetLastMovimentsWithAuthPathDevice(int numberOfMovs, string idEmployees, string idUser, DateTime startDate, DateTime endDate, string deviceType = "")
        {
            bool onlyData = false;
            string top = "";
            if (numberOfMovs > 0) { top = string.Format("TOP {0}", numberOfMovs); }
            string devicesSql = "";

            if (deviceType != "")
            {
                // This condition goes inside the deviceType subquery only. Rows on other devices
                // still appear, with a NULL deviceType, instead of being removed.
                devicesSql = " AND deviceType = '1' ";
            }


            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, u.name as addByUser, m.workCode,
            
            (SELECT [deviceType] FROM [AuthenticationPathDevices] WHERE [idDevices] = m.device {4}) as deviceType,
			
			(SELECT [orderPath] FROM [AuthenticationPathDevices] WHERE [idDevices] = m.device) as orderPath,

            m.idMovimentsDirection as movimentsDirection

            FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt, Users as u 

            WHERE m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.idUser = u.idUsers AND m.approvedBySuperior = 1 AND m.date BETWEEN '{1}' AND '{2}' AND e.idEmployees = '{3}'", top, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), idEmployees, devicesSql);


            DataTable dt = aux.GetUserRoles(idUser);
            if (dt != null)
            {
                if (dt.Rows.Count != 0)
                {
                    // onlyIsData 1 adds the own-employee condition but, unlike GetLastMoviments,
                    // does not bypass the department filter.
                    if (Convert.ToInt32(dt.Rows[0]["onlyIsData"]) == 1)
                    {
                        sql = sql + " AND e.idEmployees = '" + aux.getIdEmployee(idUser) + "' ";
                    }

                    if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        // Set for administrators only. Despite its name, this flag is what skips
                        // the department restriction below.
                        onlyData = true;
                    }
                }
            }

            if (!onlyData)
            {
                // only allowed departments
                DataSet dsDepartments = aux.getUserDepartments(idUser);
                // aux.getIdEmployee is queried again at each use in this block, so the same lookup
                // may run up to three times.
                if (dsDepartments.Tables.Count != 0)
                {
                    if (dsDepartments.Tables[0].Rows.Count != 0)
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "e", aux.getIdEmployee(idUser), true, "");
                    else
                        sql += " AND (e.idEmployees = '" + aux.getIdEmployee(idUser) + "' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '" + aux.getIdEmployee(idUser) + "')) ";
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            sql += " ORDER BY m.date DESC";
            #endregion

            #region RESULT
            return GetFromDBDataTable(sql);
            #endregion
        }

        /// <summary>
        /// Returns the newest plate read on one device within the last OCRtimeDelay minutes that
        /// matched neither an employee nor a visitor. It is shaped like an anonymous moviment, with
        /// number '-1' and fixed type and direction identifiers. The window uses the database
        /// server clock through GetDate.
        /// </summary>
        public DataTable GetLastMovimentsPlate(string idDevice, string OCRtimeDelay)
        {
            // An empty or null delay defaults to one minute. The value is written after a minus
            // sign inside dateadd, so it must be an integer text.
            if (string.IsNullOrEmpty(OCRtimeDelay))
                OCRtimeDelay = "1";

            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT TOP 1 dv.number, lir.idLprInfoReceived, '-1' as number, 'Anónimo' as name, lir.idMoviments, lir.idEmployees, lir.idVisitors, lir.idDevices, CONVERT(VARCHAR, lir.date, 120) as date, lir.plate, lir.imageName, lir.imageBytes, lir.idLprInfoReceived, '1915450a-6903-4e24-9bfc-ef107adb1c11' as movimentType, '6140760b-0c4b-46d3-9cf9-4b00e8ffb793' as idMovimentsDirection
            FROM LprInfoReceived lir, devices dv
            WHERE lir.idDevices = dv.IdDevices AND lir.idEmployees IS NULL AND lir.idVisitors IS NULL 
            AND lir.idDevices = '{0}'
            AND lir.date < GetDate() AND lir.date > dateadd(minute, -{1}, GetDate())
            ORDER BY date DESC", idDevice, OCRtimeDelay);
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Newest task moviments visible to the user: work codes other than '0' to '10' that match
        /// a non-deleted TaskManagement code. TOP uses numberOfMovs as given, so 0 returns no rows.
        /// Role and department rules match GetLastMoviments, without the zone and task
        /// alternatives.
        /// </summary>
        public DataTable GetLastMovimentsTasks(int numberOfMovs, string idUser)
        {
            bool isAdmin = false;
            bool onlyData = false;

            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT TOP {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, 
            m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, 
            ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.workcode, tm.name as task, m.aprovmentLevel, m.doorID
            FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt, TaskManagement tm
            WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND tm.deletedAt IS NULL AND
            (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.enable = 1 AND 
            e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND 
            m.approvedBySuperior = 1 AND m.workcode <> '0' AND m.workcode <> '1' AND m.workcode <> '2' AND m.workcode <> '3' AND m.workcode <> '4' AND m.workcode <> '5' AND m.workcode <> '6' AND 
            m.workcode <> '7' AND m.workcode <> '8' AND m.workcode <> '9' AND m.workcode <> '10' AND tm.code = m.workCode ", numberOfMovs);

            DataTable dt = aux.GetUserRoles(idUser);
            if (dt != null)
            {
                if (dt.Rows.Count != 0)
                {
                    // onlyIsData 1 limits the rows to the caller's employee and skips the
                    // department filter, as in GetLastMoviments.
                    if (Convert.ToInt32(dt.Rows[0]["onlyIsData"]) == 1)
                    {
                        onlyData = true;
                        sql = sql + " AND e.idEmployees = '" + aux.getIdEmployee(idUser) + "' ";
                    }

                    if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        isAdmin = true;
                    }
                }
            }

            if (!isAdmin && !onlyData)
            {
                // only allowed departments
                DataSet dsDepartments = aux.getUserDepartments(idUser);
                // A DataSet with no tables stops the method with a logged error and null. A null
                // DataSet is not checked here.
                if (dsDepartments.Tables.Count != 0)
                {
                    string idEmployee = aux.getIdEmployee(idUser);

                    if (dsDepartments.Tables[0].Rows.Count != 0)
                    {
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "e", idEmployee, true, "");
                    }
                    else
                    {
                        sql += " AND (e.idEmployees = '" + idEmployee + "' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '" + idEmployee +"')) ";
                    }
                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            sql += " ORDER BY m.date DESC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetAccessMovimentsFrominterval(string listIdEmployees, DateTime start, DateTime end)
        {
            #region SQL
            // Access moviments (isAccessMoviment True or NULL) of several employees, oldest first.
            // The list passes through Conversions.CheckGuidStartAndEndChars before landing in the
            // IN clause. Ignored rows are included and carry their ignored column.
            string sql = @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.ignored, m.manualyClassified, m.doorID, e.rhEmployeeNumber, m.idMovimentsDirection

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices "
            + "AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + "' "
            + "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.idEmployee in (" + Conversions.CheckGuidStartAndEndChars(listIdEmployees) + ")"
            + @"
            ORDER BY m.date ASC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetEmployeeAllMovimentsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // Time moviments of one employee in the interval. Because ignored = 0 is required, the
            // ignored column in the result always reads false.
            string sql = string.Format("SET DATEFORMAT ymd SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.ignored, m.manualyClassified, m.doorID, e.rhEmployeeNumber "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = '{0}' AND e.idEmployees = '{0}' AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices "
            + "AND m.date BETWEEN '{1}' AND '{2}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.ignored = 0  ORDER BY m.date ASC", idEmployee,
            Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetEmployeeAllMovimentsByListIdEmployeesAndInterval(string listIdEmployees, DateTime start, DateTime end)
        {
            #region SQL
            // Multi-employee version for an approved interval. It returns the first table, or null
            // after logging the statement when the query gives no table.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, 
            d.name as deviceName, m.photo, m.ignored, m.manualyClassified, m.workCode, m.doorID
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee in ({0}) AND e.idEmployees = m.idEmployee AND e.idDepartment = dep.idDepartment 
            AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.date BETWEEN '{1}' AND '{2}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.ignored = 0
            ORDER BY m.date ASC", Conversions.CheckGuidStartAndEndChars(listIdEmployees), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours),
            Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting employee all moviments from interval.");
            #endregion

            return null;
        }

        public DataTable GetMovimentsByIdDeviceAndDate(string device, DateTime start, DateTime end)
        {
            #region SQL
            // GROUP BY idEmployee turns the moviments on a device into one row per employee with
            // an approved time moviment in the interval.
            string sql = string.Format("SET DATEFORMAT ymd SELECT idEmployee FROM Moviments WHERE (isTimeMoviment = 'True' OR isTimeMoviment IS NULL) AND deletedAt IS NULL AND device = '{0}' "
            + "AND date BETWEEN '{1}' AND '{2}' AND (approved IS NULL OR approved = 'True') AND approvedBySuperior = 1 GROUP BY idEmployee ", device,
            Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentsTypeToMobile()
        {
            // Returns the shared type list as a DataTable.
            string sql = SQL_GET_MovimentType;
            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentsFromMobile()
        {
            // Returns every pending mobile moviment row through the shared constant.
            string sql = SQL_GET_MovimentFromMobile;
            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentsFromIntervalByDep(string idDep, DateTime start, DateTime end)
        {
            #region SQL
            // Time moviments of every employee in one department, oldest first, with coordinates
            // as text and the department id in the result.
            string sql = "SET DATEFORMAT ymd ";
            sql += "SELECT e.idEmployees, e.number, e.name, dep.idDepartment, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.justification, CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID ";
            sql += "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep ";
            sql += "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idDepartment = dep.idDepartment AND dep.idDepartment = '" + idDep + "' AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date ";
            sql += "BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + "' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 ORDER BY m.date ASC ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentsFromIntervalByDepList(List<string> idDep, DateTime start, DateTime end)
        {
            #region Concat the departments id
            // Same listing for a list of department ids placed in an IN clause.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string item in idDep)
            {
                stringBuilder.Append(" '" + item.ToString() + "',");
            }
            // Each id was appended as " 'id',", and this removes the final comma; for example, a
            // and b give " 'a', 'b'". An empty list leaves the builder empty, and Remove(-1, 1)
            // throws ArgumentOutOfRangeException before any query runs.
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            #endregion

            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.idDepartment, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.justification, CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, 
            CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idDepartment = dep.idDepartment AND dep.idDepartment in ({0}) 
            AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 
            AND m.date BETWEEN '{1}' AND '{2}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC ", stringBuilder.ToString(), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours),
            Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Time moviments of a list of employees with task name, coordinates, zone and source. The
        /// joins behave as in GetLastEmployeeMovimentsFrominterval: type, device, employee and
        /// department must exist, and the task is optional.
        /// </summary>
        public DataTable GetMovimentsFromIntervalByEmpl(List<string> idEmpl, DateTime start, DateTime end)
        {
            #region Concat the employees id
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("(");
            foreach (string item in idEmpl)
            {
                stringBuilder.Append(" '" + item.ToString() + "',");
            }
            // The builder starts with "(", so a and b end as "( 'a', 'b')". With an empty list,
            // Remove deletes the opening parenthesis, and the clause becomes "in )", which the
            // database rejects.
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(")");
            #endregion

            #region SQL
            string sql = @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, tm.name as task,
            CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID, e.companyNumber, m.streetName, m.idZones, m.movementSource

            FROM Moviments as m
            LEFT JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType AND mt.deletedAt IS NULL
            LEFT JOIN devices as d ON m.device = d.idDevices AND d.deletedAt IS NULL
            LEFT JOIN Employees as e ON  e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
            LEFT JOIN department as dep ON e.idDepartment = dep.idDepartment AND dep.deletedAt IS NULL
            LEFT JOIN TaskManagement tm ON m.workCode = tm.code AND tm.deletedAt IS NULL

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idEmployees in {0}
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{1}' AND '{2}' 
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC";
            sql = string.Format(sql, stringBuilder.ToString(), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours),
                Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// With three arguments C# picks the overload above, because this one would need optional
        /// parameters filled. This one runs when a device or type is given. An empty or null list
        /// drops the employee filter, so all employees' moviments come back, and no time-moviment
        /// condition applies.
        /// </summary>
        public DataTable GetMovimentsFromIntervalByEmpl(List<string> idEmpl, DateTime start, DateTime end, string idDevice = "", string movementType = "")
        {
            string extraFilter = "";
            string employeesFilter = "";

            if (!string.IsNullOrEmpty(idDevice))
            {
                extraFilter += string.Format(" AND device = '{0}'", idDevice);
            }

            if (!string.IsNullOrEmpty(movementType))
            {
                extraFilter += string.Format(" AND movimentType = '{0}'", movementType);
            }

            if (idEmpl != null && idEmpl.Count > 0)
            {
                employeesFilter = "AND m.idEmployee in (";
                foreach (string item in idEmpl)
                {
                    // The first item is written without a leading comma, detected by comparing
                    // against the untouched prefix; for example, a and b give AND m.idEmployee in
                    // ('a', 'b').
                    if (employeesFilter == "AND m.idEmployee in (")
                        employeesFilter += string.Format("'{0}'", item);
                    else
                        employeesFilter += string.Format(", '{0}'", item);
                }
                employeesFilter += ")";
            }

            #region SQL
            string sql = @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, tm.name as task,
            CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID, e.companyNumber

            FROM Moviments as m
            LEFT JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType AND mt.deletedAt IS NULL
            LEFT JOIN devices as d ON m.device = d.idDevices AND d.deletedAt IS NULL
            LEFT JOIN Employees as e ON  e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
            LEFT JOIN department as dep ON e.idDepartment = dep.idDepartment AND dep.deletedAt IS NULL
            LEFT JOIN TaskManagement tm ON m.workCode = tm.code AND tm.deletedAt IS NULL

            WHERE m.deletedAt IS NULL AND m.idEmployee = e.idEmployees {3}
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{0}' AND '{1}' 
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 
            {2}
            ORDER BY m.date ASC";
            // Placeholder order differs from position in the text: {0} and {1} are the bounds, {2}
            // the device and type filters, and {3} the employee filter.
            sql = string.Format(sql, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours),
                extraFilter, employeesFilter);
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// All employees' non-ignored moviments between start and end inclusive, with employee
        /// number and device details. The inner joins drop rows whose employee, type or device is
        /// missing. No deletedAt, approval or moviment-kind filter applies.
        /// </summary>
        public DataTable GetMovimentsFromInterval(DateTime start, DateTime end, string idDevice = "", string movementType = "")
        {
            string extraFilter = "";

            // Device and type filters are independent; either, both or neither may be added.
            if (!string.IsNullOrEmpty(idDevice))
            {
                extraFilter += string.Format(" AND device = '{0}'", idDevice);
            }

            if (!string.IsNullOrEmpty(movementType))
            {
                extraFilter += string.Format(" AND movimentType = '{0}'", movementType);
            }

            #region SQL
            string sql = @"SET DATEFORMAT ymd SELECT     Moviments.idMoviments, Moviments.date, Moviments.movimentType, Moviments.device, Employees.number AS numberEmp, MovimentsType.name AS movName, 
                                Devices.name AS deviceName, Moviments.manualyClassified, Moviments.workCode, Devices.number as deviceNumber, Moviments.doorID
                        FROM Moviments INNER JOIN
                                Employees ON Moviments.idEmployee = Employees.idEmployees INNER JOIN
                                MovimentsType ON Moviments.movimentType = MovimentsType.idMovimentsType INNER JOIN
                                Devices ON Moviments.device = Devices.idDevices
                        WHERE  (Moviments.ignored = 'False') AND (Moviments.date >= '{0}') AND (Moviments.date <= '{1}') {2} ORDER BY Moviments.date asc";
            sql = string.Format(sql, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours), extraFilter);
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Adds one MovimentsLogs row unless one already exists for the same employee, timestamp
        /// and device, so repeated calls for one punch leave a single log. day, month and year come
        /// from the caller rather than from date; both callers here pass date's own parts. Returns
        /// 0 in every case.
        /// </summary>
        public int AddMovimentsLogs(string idEmployee, DateTime date, int day, int month, int year, int accessMethod, string idDevice)
        {
            string idMovimentsLogs = Guid.NewGuid().ToString();

            #region SQL
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                IF NOT EXISTS (SELECT 1 FROM MovimentsLogs WHERE idEmployee = '{0}' AND date = '{1}' AND idDevice = '{2}')
                BEGIN
                    INSERT INTO MovimentsLogs (idMovimentsLogs, idEmployee, date, day, month, year, accessMethod, idDevice, createdAt) 
                    VALUES ('{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}');
                END;
            ", idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), idDevice, idMovimentsLogs, idEmployee,
                Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), day, month, year, accessMethod, idDevice,
                Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Returns every time moviment of that calendar day, matched on the day, month and year
        /// columns, earliest first, so the last row is the day's latest. Ignored rows are excluded;
        /// approval is not checked.
        /// </summary>
        public DataTable GetLastMovimentFromDate(string idEmployee, DateTime date)
        {
            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.doorID, m.latitude, m.longitude, m.idZones, m.movementSource "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.movimentType = mt.idMovimentsType  AND m.idEmployee = '{0}' AND e.idEmployees = '{1}' AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment "
            + "AND m.day = '{2}' AND m.month = '{3}' AND m.year = '{4}' AND m.ignored = 0 ORDER BY m.date ASC", idEmployee, idEmployee, date.Day, date.Month, date.Year);
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastMovimentFromDateFiltredByMovimentType(string idEmployee, DateTime date, string idMovimentType)
        {
            #region SQL
            // Same day lookup, restricted to one moviment type and to rows approved at both
            // levels.
            string sql = string.Format("SET DATEFORMAT ymd SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.doorID "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.movimentType = mt.idMovimentsType  AND m.idEmployee = '{0}' AND e.idEmployees = '{1}' AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment "
            + "AND m.day = '{2}' AND m.month = '{3}' AND m.year = '{4}' AND m.ignored = 0 AND m.movimentType = '{5}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 ORDER BY m.date ASC ",
            idEmployee, idEmployee, date.Day, date.Month, date.Year, idMovimentType);
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentLog(string idEmployee, DateTime date)
        {
            #region SQL
            // Matches a log to the second by comparing each DATEPART separately, so a stored
            // fraction of a second still matches. For example, a row at 09:05:30.400 matches a
            // date of 09:05:30.
            string sql = string.Format("SET DATEFORMAT ymd SELECT [idMovimentsLogs], [idEmployee], [date], [day], [month], [year], [accessMethod], [idDevice] FROM MovimentsLogs "
            + "WHERE deletedAt IS NULL AND idEmployee = '{0}' AND DATEPART(year, date) = '{1}' AND DATEPART(month, date) = '{2}' AND DATEPART(day, date) = '{3}' "
            + "AND DATEPART(hour, date) = '{4}' AND DATEPART(minute, date) = '{5}' AND DATEPART(second, date) = '{6}'",
            idEmployee, date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetDeviceLastMoviment(string idDevice)
        {
            #region SQL
            // Newest non-ignored moviment of a device, with every column. The result is empty when
            // the device has none.
            string sql = "SET DATEFORMAT ymd SELECT TOP(1) * FROM Moviments WHERE deletedAt IS NULL AND ignored = 0 AND device = '" + idDevice + "' ORDER BY date DESC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetDeviceLastMovimentLog(string idDevice)
        {
            #region SQL
            // Newest log of a device regardless of ignored, with the same columns as the other log
            // reads.
            string sql = "SET DATEFORMAT ymd SELECT TOP(1) [idMovimentsLogs], [idEmployee], [date], [day], [month], [year], [accessMethod], [idDevice] FROM MovimentsLogs WHERE deletedAt IS NULL AND idDevice = '" + idDevice + "' ORDER BY date DESC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetEmployeeALLMovimentsLogsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // All non-deleted logs of one employee in the inclusive interval, with device name and
            // department. No ORDER BY is given, so row order is up to the database.
            string sql = "SET DATEFORMAT ymd SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMovimentsLogs, m.idEmployee, m.day, m.month, m.year, m.date, m.idDevice, d.name as deviceName "
            + "FROM MovimentsLogs as m, devices as d, Employees as e, department as dep "
            + "WHERE m.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + "' AND e.idEmployees = '" + idEmployee + "' AND e.idDepartment = dep.idDepartment AND m.idDevice = d.idDevices "
            + "AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + "'";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Inserts one suggested moviment linked to exception idExc and returns its GUID, or "-1"
        /// when ExecuteScalar reports a negative value. GetExceptionSuggestedMovs reads these rows
        /// back by the same exception id.
        /// </summary>
        public string addMovimentSuggested(DateTime date, string idEmp, string movimentType, string idExc)
        {
            string idMovimentSuggested = Guid.NewGuid().ToString();

            #region SQL
            string sql = string.Format(SQL_INSERT_MovimentSuggested, idMovimentSuggested, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), date.Day, date.Month, date.Year,
                idEmp, movimentType, idExc, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            int r = ExecuteScalar(sql, false, false, false);

            #region RESULT
            if (r < 0)
            {
                return "-1";
            }
            #endregion

            return idMovimentSuggested;
        }

        public DataSet GetExceptionSuggestedMovs(string idExc)
        {
            // Suggestions for one exception, each with its type name; null when the query gives no
            // table.
            string sql = string.Format(SQL_GET_Exceptions_SuggestedMoviment, idExc);

            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            return null;
        }

        #endregion

        #region gprs moviment methods
        /// <summary>
        /// Writes a raw GPRS check-in into CHECKINOUT with a new GUID. This statement has no SET
        /// DATEFORMAT prefix, so how the checktime text is read depends on the session's date
        /// settings. Returns 0 in every case.
        /// </summary>
        public int AddGprsMoviment(int userID, DateTime checktime, int checktype, int verifycode, string sensorID, string memoInfo, int workCode, int machine, bool trated)
        {
            string idMoviment = Guid.NewGuid().ToString();

            #region SQL
            string sql = " INSERT INTO CHECKINOUT (id, USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,MACHINE,TRATED, createdAt)  VALUES ('" + idMoviment + "', '" + userID.ToString() + "','" +
             Conversions.DateTimeToString(checktime, Constants.DateTimeDataBaseFormatStringHours) + "','" + checktype.ToString() + "','" + verifycode.ToString() + "','" + EscapeSqlText(sensorID) + "','" + EscapeSqlText(memoInfo) + "','" +
             workCode.ToString() + "','" + machine.ToString() + "','" + Conversions.BoolToInt(trated).ToString() + "', '" + Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours) + "') ";
            #endregion
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Text-only variant: pin, time, status, verify and id arrive as strings and are escaped
        /// and stored as given. SENSORID and Memoinfo get a single space, WorkCode '0', MACHINE
        /// takes id, and TRATED starts false. Returns 0 in every case.
        /// </summary>
        public int AddGprsMovimentNew(string pin, string time, string status, string verify, string id)
        {
            string idMoviment = Guid.NewGuid().ToString();

            #region SQL
            string sql = " INSERT INTO CHECKINOUT (id, USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,MACHINE,TRATED, createdAt)  VALUES ('" + idMoviment + "', '" + EscapeSqlText(pin) + "','" +
             EscapeSqlText(time) + "','" + EscapeSqlText(status) + "','" + EscapeSqlText(verify) + "',' ',' ','0','" + EscapeSqlText(id) + "','" + Conversions.BoolToInt(false).ToString() + "', '" + Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours) + "') ";
            #endregion
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Sets TRATED = 1 and stamps updatedAt. The row leaves the GetGprsMovimentNotTrated list
        /// but stays in the table.
        /// </summary>
        public int setGPRSMovimentIgnored(string idGPRSMov)
        {
            #region SQL
            var sql = string.Format(SQL_SET_GPRS_MOVIMENT_TRATED, idGPRSMov, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataSet GetGprsMovimentNotTrated()
        {
            #region SQL
            // The constant contains no braces, so string.Format returns it unchanged. On a missing
            // table the statement is logged and null returned.
            string sql = string.Format(SQL_GET_NOT_TRATED_GPRS_Moviments);
            DataSet ds = GetFromDB(sql);
            #endregion

            #region RESULT
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error GetGprsMovimentNotTrated.");
            #endregion

            return null;
        }

        #endregion

        #region WARNINGS


        public DataSet getAllWarnings()
        {
            #region SQL
            // All non-deleted warnings, newest publishDate first, or null after logging when no
            // table comes back.
            string sql = "SELECT * FROM Warnings WHERE deletedAt IS NULL ORDER BY publishDate DESC";
            DataSet ds = GetFromDB(sql);
            #endregion

            #region RESULT
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last moviments.");
            #endregion

            return null;
        }

        #endregion

        public DataTable GetMovimentByID(string idMov)
        {
            #region SQL
            // One time moviment by id. CONVERT style 120 gives yyyy-mm-dd hh:mi:ss and LEFT 16
            // drops the seconds, so a time of 09:05:30 comes back as 09:05. A moviment with
            // isTimeMoviment False is not found here.
            string sql = "SET DATEFORMAT ymd SELECT [idMoviments], [idEmployee], [day], [month], [year], LEFT(CONVERT(varchar, [date], 120), 16) AS date, [movimentType], [device], [photo], [ignored], " +
            "[manualyClassified], idUserJust, justification, doorID, workCode, idZones, latitude, longitude " +
            "FROM Moviments " +
            "WHERE (isTimeMoviment = 'True' OR isTimeMoviment IS NULL) AND deletedAt IS NULL AND idMoviments = '{0}'";
            string format = string.Format(sql, idMov);
            DataSet ds = GetFromDB(format);
            #endregion

            #region RESULT
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(format);
            AppLog.Log.Error("Error select !");
            #endregion

            return null;
        }

        /// <summary>
        /// Appends one change entry. dateChange is supplied by the caller, and only createdAt comes
        /// from the clock. Returns 0 in every case.
        /// </summary>
        public int AddMovmentChangeLog(DateTime dateChange, string idUserChange, string idEmpMov, DateTime dateMov, string movimentType, string changeType)
        {
            #region SQL
            string sql = "SET DATEFORMAT ymd INSERT INTO MovmentsChangeLogs([datechange],[idUserChange],[idEmployeeMov],[dateMov],[movType],[changeType], createdAt) "
            + "VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}')";
            var format = string.Format(sql, Conversions.DateTimeToString(dateChange, Constants.DateTimeDataBaseFormatStringHours), idUserChange, idEmpMov,
            Conversions.DateTimeToString(dateMov, Constants.DateTimeDataBaseFormatStringHours), movimentType, changeType, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(format, false, false, false);
            return 0;
        }

        public int updateMovimentJust(string idMoviment, string just, string iduser)
        {
            #region SQL
            // Writes the justification and the user who set it. Returns 0 in every case.
            string sql = string.Format(SQL_UPDATE_Moviment_JUST, EscapeSqlText(just), idMoviment, iduser, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetMovimentJustifyLog(string idEmployee, DateTime date)
        {
            #region SQL
            // Justification history for one employee at one exact timestamp, most recent change
            // first.
            string sql = "SET DATEFORMAT ymd SELECT [idJustLog],[date],[justification],[idEmployees],[idUser],[type],[changeDate] FROM [JustificationLog] "
            + "where deletedAt IS NULL AND idEmployees='{0}' AND date='{1}' ORDER BY changeDate desc";
            string format = string.Format(sql, idEmployee, Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours));
            DataSet ds = GetFromDB(format);
            #endregion

            #region RESULT
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(format);
            AppLog.Log.Error("Error select !");
            #endregion

            return null;
        }

        public DataTable GetMovementJusticiationByEmployeeAndType(string idEmployee, DateTime dayDate, string type)
        {
            #region SQL
            // Justifications of one type for an employee at an exact timestamp; the type is
            // compared as text.
            string sql = string.Format(@"SET DATEFORMAT ymd 
                    SELECT [idMovementJustification]
                          ,[type]
                          ,[date]
                          ,[justification]
                          ,[idEmployees]
                      FROM MovementJustification
                      WHERE deletedAt IS NULL AND idEmployees = '{0}' AND [date] = '{1}' AND [type] = '{2}'"
                    , idEmployee, Conversions.DateTimeToString(dayDate, Constants.DateTimeDataBaseFormatStringHours), type);
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetEmployeeWithWorkCode(string code, DateTime start, DateTime end)
        {
            #region SQL
            // Distinct employees with approved, non-ignored time moviments carrying the work code
            // in the inclusive interval.
            string sql = string.Format("SET DATEFORMAT ymd SELECT DISTINCT(m.idEmployee) FROM Moviments as m "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.workcode = '{0}' AND m.ignored = 0 AND m.date "
            + "BETWEEN '{1}' AND '{2}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 ", code,
            Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetLastEmployeeMovimentsFromintervalWithWorkCode(string idEmployee, DateTime start, DateTime end, string code)
        {
            #region SQL
            // One employee's approved time moviments with a given work code, oldest first.
            string sql = string.Format("SET DATEFORMAT ymd SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.doorID "
            + "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = '{0}' AND e.idEmployees = '{0}' AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{1}' AND '{2}' AND workCode = '{3}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 ORDER BY m.date ASC", idEmployee, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours),
            Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours), code);
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetMovimentsNotTrated()
        {
            #region SQL
            // Time moviments still at aprovmentLevel 0, with employee number and name.
            // isTimeMoviment must be exactly 1 here, so NULL rows are not returned, unlike most
            // queries in this class. No deletedAt or ignored filter applies.
            string sql = "SET DATEFORMAT ymd SELECT m.*, e.number, e.name FROM Moviments m, Employees e WHERE m.idEmployee = e.idEmployees "
                       + "AND m.aprovmentLevel = 0 AND m.isTimeMoviment = 1 ORDER BY date ASC";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public int updateMovimentsNotTrated(string idMoviment)
        {
            #region SQL
            // Raises the moviment to aprovmentLevel 1, which removes it from
            // GetMovimentsNotTrated. The level is always 1, whatever it was before.
            string sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET aprovmentLevel = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'", 1, idMoviment,
            Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetLastEmployeeMovimentsFromintervalToApproveAdmin(string idEmployee, DateTime start, DateTime end, string listIdEmployees = "")
        {
            string employeeExtraString = "AND m.idEmployee = '" + idEmployee + "'";

            if (!string.IsNullOrEmpty(listIdEmployees))
            {
                employeeExtraString = "AND m.idEmployee in (" + listIdEmployees + ")";
            }

            #region SQL
            // Admin approval queue: rows where either approval flag is False. A row with approved
            // NULL but approvedBySuperior False is therefore included, unlike in the non-admin
            // queue.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.approved, m.approvedBySuperior, e.rhEmployeeNumber, d.number as deviceNumber, m.approvedBySuperior, m.doorID, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.IdZones,m.movementSource
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' AND (approved = 'False' OR approvedBySuperior = 'False') " + employeeExtraString + @" 
            ORDER BY m.date ASC");
            #endregion

            return GetFromDBDataTable(sql);
        }

        public int updateMovimentApprovedAdmin(string idMoviment, bool approvedBySuperior)
        {
            #region SQL
            // Writes one value to both approved and approvedBySuperior ({0} appears twice), so a
            // single call approves or rejects at both levels.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET approved = '{0}', approvedBySuperior = '{0}', updatedAt = '{2}' WHERE idMoviments = '{1}'",
                Conversions.BoolToInt(approvedBySuperior), idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public DataTable GetMovimentDetailsByID(string idMoviment)
        {
            #region SQL
            // Every column of Moviments and of the matching Employees row for one moviment.
            // Returns the first table, or null after logging.
            string sql = string.Format("SET DATEFORMAT ymd SELECT * FROM Moviments m, Employees e WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND idMoviments = '{0}' AND m.idEmployee = e.idEmployees ", idMoviment);
            DataSet ds = GetFromDB(sql);
            #endregion

            #region RESULT
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            #endregion

            return null;
        }

        public int updateMovimentInsertType(string idMoviment, int insertType, bool isTimeMoviment, bool isAccessMoviment, string movimentType)
        {
            #region SQL
            // Rewrites insert type, moviment type and both kind flags together in one statement.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET insertType = '{0}', updatedAt = '{2}', isTimeMoviment = '{3}', isAccessMoviment = '{4}', movimentType = '{5}' WHERE idMoviments = '{1}'",
                insertType, idMoviment, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), Conversions.BoolToInt(isTimeMoviment), Conversions.BoolToInt(isAccessMoviment), movimentType);
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Moviments of one employee over an interval with no moviment-kind condition, so access
        /// moviments come too. A start in year 1 means today, as in
        /// GetLastEmployeeMovimentsFrominterval. Returns null after logging when no table comes
        /// back.
        /// </summary>
        public DataSet GetLastEmployeeMovimentsFromintervalAll(string idEmployee, DateTime start, DateTime end, bool excludeOwnDate, DateTime date)
        {
            if (start.Year == 1)
            {
                start = DateTime.Now.Date;
                end = start.AddDays(1);
            }


            string extraQueryStr = "";
            if (excludeOwnDate)
            {
                // excludeOwnDate removes only rows at exactly the given timestamp; rows at other
                // times on the same day stay.
                extraQueryStr = $" AND m.date <> '{Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours)}' ";
            }


            #region SQL
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE m.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = '" + idEmployee + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '"
            + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '"
            + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            " + extraQueryStr + @"
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC");
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        /// <summary>
        /// Adds a moviment on the AppIdentifiers.idDevices device for an employee given by id or,
        /// when the id is empty or "-1", by number. Returns 1 on success, -2 when no employee is
        /// found or the lookup throws, and -3 when the insert returns "-1". The user id comes from
        /// the idUser application setting.
        /// </summary>
        public int sendysAddMoviment(DateTime date, string idEmployees, int number, string idMovimentsType, string observations, bool approved, bool approvedBySuperior)
        {
            #region Get id employees from number
            if (idEmployees == "" || idEmployees == "-1")
            {
                #region SQL VAR
                string sql = string.Format("SELECT [idEmployees] FROM [Employees] WHERE deletedAt IS NULL AND number = '{0}'", number);
                #endregion

                DataSet ds = GetFromDB(sql);
                // As in addMovimentFromMobilePhone, an empty result table throws on Rows[0] and
                // ends the method with -2.
                try
                {
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // Get employee id
                            idEmployees = ds.Tables[0].Rows[0][0].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Info(sql);
                    AppLog.Log.Error("sendysAddMoviment, error getting idemployee:  ", ex);
                    return -2;
                }
            }
            #endregion

            // Catches both an unknown number and a lookup that gave null or no tables.
            if (idEmployees == "-1" || idEmployees == "")
            {
                return -2;
            }

            #region add moviment
            // Sixteen arguments select the overload that passes doorId -1. The observations become
            // the justification, and manualyClassified is true. The full insert's guard applies,
            // and with this device it counts only rows that are neither ignored nor deleted.
            if (addMoviment(date, idEmployees, idMovimentsType, AppIdentifiers.idDevices.ToString(), "", System.Configuration.ConfigurationManager.AppSettings["idUser"],
                observations, "0", "", "", approved, true, false, approvedBySuperior, 0, true) == "-1")
            {
                return -3;
            }
            #endregion

            #region add log
            // The log is written only after the insert did not return "-1". Its access method is 1
            // and its device is the same fixed id.
            AddMovimentsLogs(idEmployees, date, date.Day, date.Month, date.Year, 1, AppIdentifiers.idDevices.ToString());
            #endregion

            return 1;
        }

        public int updateMoviment(string idMoviments, string movimentType, bool ignored, string justification, bool approved, bool approvedBySuperior)
        {
            #region SQL
            // Rewrites type, ignored, justification and both approval flags in one statement. Only
            // the justification is escaped. Returns 0 in every case.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET movimentType = '{1}', ignored = '{2}', justification = '{3}', approved = '{4}', approvedBySuperior = '{5}', updatedAt = '{6}' WHERE idMoviments = '{0}'",
                idMoviments, movimentType, Conversions.BoolToInt(ignored), EscapeSqlText(justification), Conversions.BoolToInt(approved), Conversions.BoolToInt(approvedBySuperior), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public int setExceptionsIgnored(string idEmployee, DateTime date)
        {
            // Marks ignored every exception of the employee on the calendar day of date, trated or
            // deleted ones included. The range runs from date.Date to one second before the next
            // midnight, so a date at 14:30 covers 00:00:00 through 23:59:59 of that day. Returns
            // 0.
            string sql = "SET DATEFORMAT ymd UPDATE [Exceptions] SET ignored = '{0}', updatedAt = '{1}' WHERE idEmployee = '{2}' AND date BETWEEN '{3}' AND '{4}' ";
            sql = string.Format(sql, Conversions.BoolToInt(true), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), idEmployee, Conversions.DateTimeToString(date.Date, Constants.DateTimeDataBaseFormatStringHours),
                Conversions.DateTimeToString(date.Date.AddDays(1).AddSeconds(-1), Constants.DateTimeDataBaseFormatStringHours));
            ExecuteScalar(sql, false, false, false);
            return 0;
        }

        public string AddMovimentsFromDevice(string idDevices, string enrollNumber, string verifyMode, string inOutMode, string workCode, DateTime date, string doorID, 
            string tnaEvent, string eventType, int imported)
        {
            #region VARIABLES
            string idMovimentsFromDevice = Guid.NewGuid().ToString();
            #endregion

            #region SQL
            // Stores one raw device record in MovimentsFromDevice, escaping every text field.
            // imported is stored as given. Returns the new GUID, or "-1" when ExecuteScalar
            // reports a negative value.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "INSERT INTO [MovimentsFromDevice] (idMovimentsFromDevice, idDevices, dwEnrollNumber, dwVerifyMode, dwInOUTMode, dwWorkCode, dwDate, doorID, tnaEvent, eventType, imported, createdAt) " +
            "VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')",
                idMovimentsFromDevice, EscapeSqlText(idDevices), EscapeSqlText(enrollNumber), EscapeSqlText(verifyMode), EscapeSqlText(inOutMode), EscapeSqlText(workCode), Conversions.DateTimeToString(date, Constants.DateTimeDataBaseFormatStringHours), EscapeSqlText(doorID), EscapeSqlText(tnaEvent), EscapeSqlText(eventType), imported, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            #region RESULT
            int r = ExecuteScalar(sql, false, false, false);
            if (r >= 0)
            {
                return idMovimentsFromDevice;
            }
            #endregion

            return "-1";
        }

        /// <summary>
        /// Get moviments from device, filtered by idDevices
        /// </summary>
        public DataSet GetMovimentsFromDevice(string idDevices, bool onlyNotImported, bool filterByDate, DateTime startDate, DateTime endDate)
        {
            string onlyNotImportedStr = "";
            // onlyNotImported adds imported = '0', and filterByDate adds an inclusive dwDate
            // range; either, both or neither may apply. Rows are ordered oldest first.
            if (onlyNotImported)
            {
                onlyNotImportedStr = " AND imported = '0' ";
            }

            string dateFilterStr = "";
            if (filterByDate)
            {
                dateFilterStr = $" AND dwDate BETWEEN '{Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours)}' AND '{Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours)}' ";
            }

            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd " +
            @"
            SELECT * 

            FROM MovimentsFromDevice 

            WHERE deletedAt IS NULL AND idDevices = '{0}'
            {1}
            {2}

            ORDER BY dwDate ASC", idDevices, onlyNotImportedStr, dateFilterStr);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetMovimentsFromDeviceReport(string listIdDevices, bool all, DateTime startDate, DateTime endDate)
        {
            // all false limits the report to imported = '0'. listIdDevices is inserted as written
            // and must be a quoted list. Rows come ordered by device name, then time.
            string onlyNotImportedStr = " AND imported = '0' ";
            if (all)
            {
                onlyNotImportedStr = "";
            }

            #region SQL
            string sql = string.Format("SET DATEFORMAT ymd " +
            @"
            SELECT mfd.*, d.name as deviceName

            FROM MovimentsFromDevice mfd, Devices d

            WHERE mfd.deletedAt IS NULL 
            AND mfd.idDevices = d.idDevices
            AND mfd.idDevices in ({0}) AND mfd.dwDate BETWEEN '{1}' AND '{2}' 
            {3}

            ORDER BY d.name, mfd.dwDate", listIdDevices, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), 
            Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours), onlyNotImportedStr);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        /// <summary>
        /// Lists TaskManagementMoviments by import state. An empty idUser skips every restriction.
        /// For a non-admin user, a row must carry a task number tied to the user's cost centers, or
        /// one unknown as a barcode, and come from one of the user's device IPs. Any option other
        /// than 0 to 3 leaves sql empty, and that empty text is passed to GetFromDB.
        /// </summary>
        public DataSet GetTaskMoviments(int option, string idUser)
        {
            string extra = "";
            if (idUser != "")
            {
                bool isAdmin = false;
                DataTable dt = aux.GetUserRoles(idUser);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Same first-row, lowercased admin comparison as the other listings.
                        if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                        {
                            isAdmin = true;
                        }
                    }
                }

                if (!isAdmin)
                {
                    // get user costcenters
                    DataSet dsCostCenter = aux.getUsersCostCenter(idUser);
                    // The list always begins with this fixed id, so it is never empty and the IN
                    // clauses stay valid for a user without cost centers.
                    string listCostCenter = "'623e6c22-5f51-469d-851e-818b95d5bf32'";  // no cost center
                    if (dsCostCenter.Tables.Count > 0 && dsCostCenter.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsCostCenter.Tables[0].Rows.Count; i++)
                        {
                            listCostCenter += string.Format(", '{0}'", dsCostCenter.Tables[0].Rows[i]["idCostCenter"]);
                        }
                    }

                    // A task number passes when it is a code or barcode of a non-deleted task in
                    // the listed cost centers, or when it is not the barcode of any non-deleted
                    // task.
                    extra = $@"
                    AND (
                        taskNumber IN (SELECT code FROM TaskManagement WHERE deletedAt IS NULL AND idCostCenter IN ({listCostCenter})) 
                        OR taskNumber IN (SELECT barcodeNumber FROM TaskManagement WHERE deletedAt IS NULL AND idCostCenter IN ({listCostCenter}))
                        OR taskNumber NOT IN (SELECT barcodeNumber FROM TaskManagement WHERE deletedAt IS NULL)
                    )";


                    // Get user devices
                    string ipList = "";
                    DataSet dsDevice = aux.getUsersDevices(idUser);
                    if (dsDevice.Tables.Count != 0)
                    {                       
                        for (int i = 0; i < dsDevice.Tables[0].Rows.Count; i++)
                        {
                            if (i != 0)
                            {
                                ipList += ", ";
                            }

                            ipList += string.Format("'{0}'", dsDevice.Tables[0].Rows[i]["ipAddress"]);
                        }
                    }

                    // With no device rows, AND 1 = 0 makes the result empty, so a non-admin user
                    // without devices sees nothing. Otherwise the ip column must be one of the
                    // quoted addresses.
                    extra += ipList == "" ? " AND 1 = 0" : string.Format(" AND ip IN ({0})", ipList);
                }
            }

            string sql = "";
            // all moviments
            if (option == 0)
            {
                sql = string.Format("SET DATEFORMAT ymd SELECT *, '' as description FROM TaskManagementMoviments WHERE deletedAt IS NULL {0} ORDER BY date ASC", extra);
            }
            // moviments no attempts (imported = 0)
            else if (option == 1)
            {
                sql = string.Format("SET DATEFORMAT ymd SELECT *, '' as description FROM TaskManagementMoviments WHERE deletedAt IS NULL AND imported = 0 {0} ORDER BY date ASC", extra);
            }
            // moviments with attempts (imported = 1)
            else if (option == 2)
            {
                sql = string.Format("SET DATEFORMAT ymd SELECT *, '' as description FROM TaskManagementMoviments WHERE deletedAt IS NULL AND imported = 1 {0} ORDER BY date ASC", extra);
            }
            // moviments to clean (imported = 0 OR imported > 1)
            else if (option == 3)
            {
                sql = string.Format("SET DATEFORMAT ymd SELECT *, '' as description FROM TaskManagementMoviments WHERE deletedAt IS NULL AND (imported > 1 OR imported = 0) {0} ORDER BY date ASC", extra);
            }

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting task moviments not trated from BD");
            #endregion
            return null;
        }

        public int UpdateTaskManagementMoviments(string idTaskManagementMoviments, int imported)
        {
            #region SQL
            // Stores any integer the caller gives. GetTaskMoviments' options read 0, 1 and values
            // above 1, so the number chosen here decides which list the row appears in.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [TaskManagementMoviments] SET imported = '{1}',updatedAt = '{2}' WHERE idTaskManagementMoviments = '{0}'",
                idTaskManagementMoviments, imported, Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            ExecuteScalar(sql, false, false, false);

            return 0;
        }

        public DataTable GetMovimentsDenied(DateTime start, DateTime end)
        {
            // Approved, non-ignored moviments of all employees in the interval with one fixed
            // movimentType. It is the same literal that GetMovimentsVisitorsDenied and
            // GetLastMovimentsPlate use. Task moviments are excluded by the usual work-code rule,
            // and access rows are included.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, " +
            "m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource " +
            "FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep " +
            "WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = e.idEmployees " +
            "AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" +
                 Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) +
             @"' AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' "
             + @"OR m.workcode = '5' OR m.workcode = '6' OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') " +
             @"AND m.approvedBySuperior = 1 AND m.movimentType = '1915450a-6903-4e24-9bfc-ef107adb1c11'

            ORDER BY m.date ASC");

            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");

            return null;
        }

        public DataTable GetInbioDoorName(string idDevice, int doorID)
        {
            // Door name configured for one door number on a device. Returns the first table, or
            // null after logging.
            string sql = string.Format("SELECT doorName FROM DevicesInbioConfigurations WHERE deletedAt IS NULL AND idDevices = '{0}' AND doorNumber = '{1}' ",
                idDevice, doorID);
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error GetInbioDoorName.");

            return null;
        }

        public DataTable GetMovimentsVisitorsDenied(DateTime start, DateTime end)
        {
            // Every column of non-ignored visitor moviments in the interval with that same fixed
            // movimentType, oldest first.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT * " +
            "FROM MovimentsVisitors " +
            "WHERE deletedAt IS NULL AND ignored = 0 AND date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours)
            + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours)
            + @"' AND movimentType = '1915450a-6903-4e24-9bfc-ef107adb1c11'

            ORDER BY date ASC");

            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");

            return null;
        }

        public DataSet GetLastDeviceMovimentsWithoutWorkCodeFrominterval(string idDevices, DateTime start, DateTime end)
        {
            #region SQL
            // Time moviments on one device in the interval, ordered by employee number, then time,
            // so each employee's rows come together. Task moviments are excluded.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.device = '{0}' AND e.idEmployees = m.idEmployee AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours)
            + @"' AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' "
            + @" OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') 
            AND m.approvedBySuperior = 1 

            ORDER BY e.number, m.date ASC", idDevices);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last device moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetLastEmployeeMovimentsTelework(string idEmployee, int numberOfMovs)
        {
            #region SQL
            // Newest numberOfMovs time moviments of one employee inserted with insertType 2, each
            // with the count of its non-deleted TeleworkPictures rows. numberOfMovs 0 yields TOP 0
            // and an empty table.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT TOP {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, "
            + "m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, (SELECT COUNT(*) FROM TeleworkPictures tp WHERE tp.deletedAt IS NULL AND tp.idMoviments = m.idMoviments) as totalImages " +
            "FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = '{1}' AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND idEmployee = '{1}' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workCode = '0' OR m.workCode = '1' OR m.workCode = '') "
            + "AND m.insertType  = 2 "
            + "ORDER BY date DESC", numberOfMovs, idEmployee);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            #endregion

            #region LOGS

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments.");
            #endregion
            return null;
        }

        public DataSet GetLastMovimentsTelework(int numberOfMovs, string idUser, DateTime startDate, DateTime endDate)
        {
            bool isAdmin = false;
            bool onlyData = false;
            string top = "";
            if (numberOfMovs > 0) { top = string.Format("TOP {0}", numberOfMovs); }

            #region SQL
            // User-scoped listing of insertType 2 moviments in an interval, with picture counts.
            // Role and department rules match GetLastMovimentsTasks. numberOfMovs of 0 or below
            // means no cap.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, "
            + "m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, (SELECT COUNT(*) FROM TeleworkPictures tp WHERE tp.deletedAt IS NULL AND tp.idMoviments = m.idMoviments) as totalImages "
            + "FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + "' "
            + "AND m.insertType  = 2 ", top);
            #endregion

            DataTable dt = aux.GetUserRoles(idUser);
            if (dt != null)
            {
                if (dt.Rows.Count != 0)
                {
                    if (Convert.ToInt32(dt.Rows[0]["onlyIsData"]) == 1)
                    {
                        onlyData = true;
                        sql = sql + " AND e.idEmployees = '" + aux.getIdEmployee(idUser) + "' ";
                    }

                    if (dt.Rows[0]["idRoles"].ToString().ToLower() == AppIdentifiers.idRolesAdmin.ToString())
                    {
                        isAdmin = true;
                    }
                }
            }

            if (!isAdmin && !onlyData)
            {
                // only allowed departments
                DataSet dsDepartments = aux.getUserDepartments(idUser);
                // A DataSet with no tables ends the method with a logged error and null.
                if (dsDepartments.Tables.Count != 0)
                {
                    string idEmployee = aux.getIdEmployee(idUser);

                    if (dsDepartments.Tables[0].Rows.Count != 0)
                    {
                        sql = Parameters.AddUserDepartmentsPermissions(sql, dsDepartments.Tables[0], "e", idEmployee, true, "");
                    }
                    else
                    {
                        sql += " AND (e.idEmployees = '" + idEmployee + "' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '" + idEmployee + "')) ";
                    }

                }
                else
                {
                    AppLog.Log.Error("Error finding allowed departments for user: " + idUser + "!");
                    return null;
                }
            }

            sql += " ORDER BY m.date DESC";

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            #endregion

            #region LOGS
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last moviments.");
            #endregion
            return null;


        }

        public DataSet GetMovimentsTeleworkIdEmployees(string idsEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Same insertType 2 listing for a quoted employee id list, newest first, with no user
            // scoping. The list is inserted as written.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, "
            + "m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, (SELECT COUNT(*) FROM TeleworkPictures tp WHERE tp.deletedAt IS NULL AND tp.idMoviments = m.idMoviments) as totalImages "
            + "FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.date BETWEEN '{1}' AND '{2}' "
            + "AND m.insertType  = 2 "
            + "AND m.idEmployee in ({0}) "
            + "ORDER BY m.date DESC", idsEmployees, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours),
            Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours)
            );
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last moviments.");
            #endregion

            return null;
        }

        public int GetTelewrokUsersOnline()
        {
            #region SQL
            // Counts enabled employees whose latest non-ignored moviment overall was stamped after
            // today's midnight, has insertType 2 and is one of three fixed types. ROW_NUMBER
            // numbers each employee's moviments newest first, so rn = 1 is the latest. For
            // example, rows today at 08:00 and 12:00 give rn 1 to 12:00, and only that row's type
            // decides.
            string sql = string.Format(@"WITH lastEmployeesMoviments AS (
              SELECT m.*, ROW_NUMBER() OVER (PARTITION BY idEmployee ORDER BY date DESC) AS rn
              FROM Moviments m, Employees e
              WHERE m.idEmployee = e.idEmployees AND m.ignored = 0 AND e.enable = 1
            )
            SELECT COUNT(*) FROM lastEmployeesMoviments WHERE rn = 1 AND date > '{0}' AND insertType = 2
			AND (movimentType = 'E1129B5A-E175-4E50-8A4C-01A4F89D5A53' OR movimentType = 'EFBEE471-0088-4938-B963-2D3EF7B63A55' OR movimentType = '47DBBF47-5A16-4C7B-85EB-F85F88E83CCE');",
            Conversions.DateTimeToString(DateTime.Now.Date, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    }
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last moviments.");
            #endregion

            // Returns 0 rather than -1 when no result comes back, so a failed query reads as
            // nobody online.
            return 0;
        }

        public DataSet GetMovementsWithCoordinates(DateTime start, DateTime end)
        {
            #region SQL
            // Time moviments that have non-zero coordinates or a zone, for enabled employees whose
            // typeOfApproval is 0, 3 or 4, task moviments excluded, ordered by time.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.latitude, m.longitude, m.idZones, m.movementSource

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{0}' AND '{1}' AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND ((latitude IS NOT NULL AND longitude IS NOT NULL AND latitude <> 0 AND longitude <> 0) OR idZones IS NOT NULL) AND e.enable = 1 AND typeOfApproval IN (0, 3, 4) 

            ORDER BY m.date ", Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last device moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end, bool accessMoviments = false)
        {
            string sqlIsTimeMoviment = "(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND";
            if (accessMoviments)
            {
                sqlIsTimeMoviment = "";
            }

            #region SQL
            // Like GetLastEmployeeMovimentsWithoutWorkCodeFrominterval, but with no approval
            // filter, and with the approval flags and isTelework in the result.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.approved, m.approvedBySuperior, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource, m.isTelework

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE " + sqlIsTimeMoviment + @" m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = '" + idEmployee + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '"
            + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours)
            + @"' AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' "
            + @" OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') 

            ORDER BY m.date ASC", idEmployee);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetAllEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            #region SQL
            // Task moviments of one employee, with approval flags, zone, coordinates and source.
            // No approval filter applies, so pending rows are included.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, 
            d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, tm.name as taskName, tm.code, tm.idParent, m.doorID, m.isTimeMoviment, m.isAccessMoviment, m.approved, m.approvedBySuperior, m.ignoreToBreakTime, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep, TaskManagement tm
            WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.idEmployee = '" + idEmployee + @"' AND e.idEmployees = '" + idEmployee + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + @"' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            AND m.workcode <> '0' AND m.workcode <> '1' AND m.workcode <> '2' AND m.workcode <> '3' AND m.workcode <> '4' AND m.workcode <> '5' AND m.workcode <> '6' AND m.workcode <> '7' 
            AND m.workcode <> '8' AND m.workcode <> '9' AND m.workcode <> '10' AND tm.code = m.workCode
            ORDER BY m.date ASC");
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetMovimentsWithDescriptionByDescriptionA(string descriptionA, DateTime start, DateTime end)
        {
            // Moviments whose descriptionA equals the escaped value, with the five description
            // fields and coordinates as text, ordered by time.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, d.name as department, m.date, CAST(m.latitude as VARCHAR) + ', ' + CAST(m.longitude as VARCHAR) as coordinates, m.descriptionA, m.descriptionB, m.descriptionC, m.descriptionD, m.descriptionE
            FROM Moviments m, Employees e, Department d
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment 
            AND m.ignored = 0 AND m.descriptionA = '{0}' 
            AND m.date BETWEEN '{1}' AND '{2}'
            ORDER BY m.date ", EscapeSqlText(descriptionA), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting employee all moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetMovimentsWithDescriptionByDate(DateTime start, DateTime end)
        {
            // Every non-ignored moviment with a non-empty descriptionA. Rows with descriptionA
            // NULL fail the <> '' test and are left out as well.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, d.name as department, m.date, CAST(m.latitude as VARCHAR) + ', ' + CAST(m.longitude as VARCHAR) as coordinates, m.descriptionA, m.descriptionB, m.descriptionC, m.descriptionD, m.descriptionE
            FROM Moviments m, Employees e, Department d
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment 
            AND m.ignored = 0 AND m.descriptionA <> '' 
            AND m.date BETWEEN '{0}' AND '{1}'
            ORDER BY m.date ", Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting employee all moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetMovimentsWithDescriptionByEmployees(string listIdEmployees, DateTime start, DateTime end)
        {
            // Same description listing for a quoted employee id list inserted as written.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, d.name as department, m.date, CAST(m.latitude as VARCHAR) + ', ' + CAST(m.longitude as VARCHAR) as coordinates, m.descriptionA, m.descriptionB, m.descriptionC, m.descriptionD, m.descriptionE
            FROM Moviments m, Employees e, Department d
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment 
            AND m.ignored = 0 AND m.descriptionA <> '' 
            AND m.idEmployee IN ({0}) AND m.date BETWEEN '{1}' AND '{2}'
            ORDER BY m.date ", listIdEmployees, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting employee all moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetEmployeesMovimentsWithoutWorkCodeFromintervalAndFilterByDevices(string listIdEmployees, string listIdDevices, DateTime start, DateTime end, bool accessMoviments = false)
        {
            string sqlIsTimeMoviment = "(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND";
            if (accessMoviments)
            {
                sqlIsTimeMoviment = "";
            }

            #region SQL
            // Employees and devices both arrive as quoted lists inserted as written.
            // accessMoviments true drops the time-moviment condition, and task moviments are
            // excluded.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, e.idDepartment, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE " + sqlIsTimeMoviment + @" m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = e.idEmployees 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 
            AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') 
            AND m.approvedBySuperior = 1 
            AND e.idEmployees IN ({0}) AND m.date BETWEEN '{1}' AND '{2}' AND m.device IN ({4})

            ORDER BY m.date ASC", listIdEmployees, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours), sqlIsTimeMoviment, listIdDevices); 
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        public DataSet GetEmployeesMovimentsWithoutWorkCodeFrominterval(string listIdEmployees, DateTime start, DateTime end, bool accessMoviments = false)
        {
            string sqlIsTimeMoviment = "(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND";
            if (accessMoviments)
            {
                sqlIsTimeMoviment = "";
            }

            #region SQL
            // Same listing without the device filter. Here the employee list passes through
            // Conversions.CheckGuidStartAndEndChars first.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE " + sqlIsTimeMoviment + @" m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = e.idEmployees 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 
            AND (m.workcode NOT IN (SELECT code FROM TaskManagement) OR m.workcode = '0' OR m.workcode = '1' OR m.workcode = '2' OR m.workcode = '3' OR m.workcode = '4' OR m.workcode = '5' OR m.workcode = '6' OR m.workcode = '7' OR m.workcode = '8' OR m.workcode = '9' OR m.workcode = '10') AND (m.approved IS NULL OR m.approved = 'True') 
            AND m.approvedBySuperior = 1 
            AND e.idEmployees IN ({0}) AND m.date BETWEEN '{1}' AND '{2}'

            ORDER BY m.date ASC", Conversions.CheckGuidStartAndEndChars(listIdEmployees), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours), sqlIsTimeMoviment);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        /// <summary>
        /// Like GetMovimentsFromIntervalByEmpl, but the interval applies to createdAt, so it finds
        /// moviments inserted in the window whatever their punch time. The id list is built the
        /// same way and behaves the same on an empty list.
        /// </summary>
        public DataTable GetMovimentsFromIntervalByCreatedAt(List<string> idEmpl, DateTime start, DateTime end)
        {
            #region Concat the employees id
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("(");
            foreach (string item in idEmpl)
            {
                stringBuilder.Append(" '" + item.ToString() + "',");
            }
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(")");
            #endregion

            #region SQL
            string sql =
            @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, tm.name as task,
            CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID, e.companyNumber

            FROM Moviments as m
            LEFT JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType AND mt.deletedAt IS NULL
            LEFT JOIN devices as d ON m.device = d.idDevices AND d.deletedAt IS NULL
            LEFT JOIN Employees as e ON  e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
            LEFT JOIN department as dep ON e.idDepartment = dep.idDepartment AND dep.deletedAt IS NULL
            LEFT JOIN TaskManagement tm ON m.workCode = tm.code AND tm.deletedAt IS NULL

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idEmployees in " + stringBuilder.ToString() + @"
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.createdAt BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + @"' 
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC";
            #endregion

            #region RESULT
            // 300 is passed as the second argument to GetFromDBDataTable, unlike the other reads.
            // A null table is logged with the statement.
            DataTable dt = GetFromDBDataTable(sql,300);
            if (dt != null)
            {
                return dt;
            }
            #endregion

            #region LOG
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting moviments from interval by Empl.");
            #endregion

            return null;
        }

        public DataSet GetLastMovimentsExclusiveOfTaskdevices(int numberOfMovs, DateTime startDate, DateTime endDate)
        {
            string top = "";
            if (numberOfMovs > 0) { top = string.Format("TOP {0}", numberOfMovs); }
            

            #region SQL
            // Time moviments of all employees on devices flagged exclusiveTaskDevice = 1, newest
            // first. numberOfMovs of 0 or below means no cap.
            string sql = string.Format("SET DATEFORMAT ymd " +
            "SELECT {0} e.idEmployees, e.number, e.name, dep.name as depName, ISNULL((SELECT TOP(1)p.name FROM Profile p, EmployeeProfile ep where p.deletedAt IS NULL AND ep.deletedAt IS NULL AND p.idProfile= ep.idProfile AND ep.idEmployee = e.idEmployees AND m.date BETWEEN ep.dataInit AND ep.dataEnd ORDER BY ep.dataInit), '') as profile, e.photo, "
            + "m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, m.device, d.name as deviceName, m.photo, m.manualyClassified, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.doorID, m.idUser "
            + "FROM Moviments as m, devices as d, Employees as e, department as dep, MovimentsType as mt "
            + "WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.idEmployees = m.idEmployee AND m.device = d.idDevices AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND ignored = 0 AND m.idEmployee = e.idEmployees AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND d.exclusiveTaskDevice = 1 ORDER BY m.date DESC", top);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last moviments.");
            #endregion

            return null;
        }

        public DataTable GetEmployeesMovimentsWithWorkCodeFromintervalAndFilterByCodes(string listIdEmployees, string listWorkcodes, DateTime start, DateTime end, bool accessMoviments = false)
        {
            string sqlIsTimeMoviment = "(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND";
            if (accessMoviments)
            {
                sqlIsTimeMoviment = "";
            }

            #region SQL
            // Moviments of listed employees whose work code is in listWorkcodes, with no check
            // that the codes are tasks. Both lists are inserted as written.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, e.idDepartment, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, m.isTimeMoviment, m.isAccessMoviment, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, m.doorID, m.ignoreToBreakTime, 'false' as ignoreMove, m.idZones, ISNULL(m.latitude, 0) as latitude, ISNULL(m.longitude, 0) as longitude, m.movementSource

            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep 

            WHERE " + sqlIsTimeMoviment + @" m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND m.idEmployee = e.idEmployees 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 
            AND (m.approved IS NULL OR m.approved = 'True') 
            AND m.approvedBySuperior = 1 
            AND e.idEmployees IN ({0}) AND m.date BETWEEN '{1}' AND '{2}' AND m.workCode IN ({4})

            ORDER BY m.date ASC", listIdEmployees, Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours), sqlIsTimeMoviment, listWorkcodes);
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        /// <summary>
        /// TaskStop moviments for one code or a list of codes, for enabled employees with
        /// typeOfApproval 0, 3 or 4. byCreated switches the interval to createdAt, and onlyNotSent
        /// keeps rows whose sent flag is '0'. A non-empty listCodes replaces the single code, for
        /// example "'7', '8'".
        /// </summary>
        public DataTable GetEmployeesWithNewExitTaskMovsOnPeriod(string code, DateTime start, DateTime end, bool byCreated = false, bool onlyNotSent = false, string listCodes = "")
        {
            // The interpolation writes m.createdAt or m.date into the filter, so the bounds apply
            // to insertion or punch time.
            string timeFilter = $"AND m.{(byCreated ? "createdAt" : "date")} BETWEEN '" + Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours)
            +"' AND '" + Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours) + "'";

            string notSentFilter = onlyNotSent ? " AND m.sentToEticadata = '0'" : "";

            string workCodeFilter = string.IsNullOrEmpty(listCodes) ? " AND m.workcode = '"+code+"' " : " AND m.workcode in (" + listCodes + ") ";
            
            #region SQL
            string sql = $@"SET DATEFORMAT ymd 
            SELECT * 
            FROM Moviments as m, Employees e
            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND e.deletedAt IS NULL AND m.ignored = 0  AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND e.idEmployees = m.idEmployee AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)  
            {timeFilter} {workCodeFilter} AND m.movimentType = '{AppIdentifiers.idMovimentsTypeTaskStop}' {notSentFilter}
            ORDER BY m.date";
            #endregion

            #region RESULT
            DataSet ds = GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error geting last employee moviments from interval.");
            #endregion

            return null;
        }

        public int UpdateMovimentsManualyClassifiedByEmployeeAndDate(string idEmployees, bool manualyClassified, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Sets manualyClassified for all of one employee's moviments in the inclusive
            // interval, deleted and ignored ones included. Returns ExecuteScalar's result rather
            // than a fixed 0.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET manualyClassified = '{0}', updatedAt = '{1}' WHERE idEmployee = '{2}' AND date BETWEEN '{3}' AND '{4}'",
                Conversions.BoolToInt(manualyClassified), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), idEmployees, Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours));
            #endregion
            return ExecuteScalar(sql, false, false, false);
        }

        public DataTable GetEmployeesMovimentsFromInterval(string listIdEmployees, DateTime start, DateTime end)
        {
            // Year 1 again stands for default(DateTime) and is replaced with today's window.
            if (start.Year == 1)
            {
                start = DateTime.Now.Date;
                end = start.AddDays(1);
            }

            #region SQL
            // Multi-employee interval listing with cost center, device code and company fields.
            // The list passes through Conversions.CheckGuidStartAndEndChars before the IN clause.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, dep.name as depName, m.idMoviments, m.idEmployee, m.day, m.month, m.year, m.date, m.movimentType, mt.name as mtName, 
            m.device, d.name as deviceName, m.photo, m.idUser, m.justification, m.workCode, m.manualyClassified, e.rhEmployeeNumber, d.number as deviceNumber, m.insertType, tm.name as task,
            CAST(m.latitude as varchar) as latitude, CAST(m.longitude as varchar) as longitude, CAST(m.latitude as varchar) + ', ' + CAST(m.longitude as varchar) as coordinates, m.doorID, e.companyNumber, m.streetName, m.idZones,
            d.idCostCenter, d.code, e.CompanyName, e.CompanyNumber,m.movementSource

            FROM Moviments as m
            LEFT JOIN MovimentsType as mt ON m.movimentType = mt.idMovimentsType AND mt.deletedAt IS NULL
            LEFT JOIN devices as d ON m.device = d.idDevices AND d.deletedAt IS NULL
            LEFT JOIN Employees as e ON  e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
            LEFT JOIN department as dep ON e.idDepartment = dep.idDepartment AND dep.deletedAt IS NULL
            LEFT JOIN TaskManagement tm ON m.workCode = tm.code AND tm.deletedAt IS NULL

            WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.deletedAt IS NULL AND m.idEmployee = e.idEmployees AND e.idEmployees in ({0}) 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{1}' AND '{2}' 
            AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 

            ORDER BY m.date ASC", Conversions.CheckGuidStartAndEndChars(listIdEmployees), Conversions.DateTimeToString(start, Constants.DateTimeDataBaseFormatStringHours), Conversions.DateTimeToString(end, Constants.DateTimeDataBaseFormatStringHours));
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetTaskMovementsNotSentToEticadata()
        {
            #region SQL
            // Task moviments from the last two months not yet marked sent. The lower bound is
            // midnight of the date two months before now. approved must be '1' here, so rows with
            // approved NULL are left out, unlike most queries above.
            string sql = $@"SELECT e.number, e.name, m.date, m.workCode, m.idMoviments, m.movimentType, e.idEmployees
            FROM Moviments m, Employees e
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.ignored = 0 AND m.sentToEticadata = '0' AND m.approved = '1' AND m.approvedBySuperior = '1'
            AND m.workCode IN (SELECT code FROM TaskManagement WHERE deletedAt IS NULL)
            AND m.date > '{Conversions.DateTimeToString(DateTime.Now.AddMonths(-2).Date, Constants.DateTimeDataBaseFormatStringHours)}'
            ORDER BY e.number, m.date ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public int UpdateMovimentsSentToEticadata(string listIdMoviments)
        {
            #region SQL
            // Marks every listed moviment as sent, which removes it from the not-sent task query.
            // The list must be quoted ids; the method returns ExecuteScalar's result.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET sentToEticadata = '{0}', updatedAt = '{1}' WHERE idMoviments in ({2})", Conversions.BoolToInt(true), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), listIdMoviments);
            #endregion

            return ExecuteScalar(sql, false, false, false);
        }

        public int UpdateMovementsZones(string idMoviments, string idZones)
        {
            #region SQL
            // Overwrites the zone with the given value in quotes. An empty string stores '' rather
            // than NULL, unlike updateMovimentType and updateTimeAccessMoviment.
            var sql = "SET DATEFORMAT ymd UPDATE [Moviments] SET idZones = '" + idZones + "', updatedAt = '" + Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours) + "' WHERE idMoviments = '" + idMoviments + "' ";
            #endregion

            return ExecuteScalar(sql, false, false, false);
        }


        public DataTable GetDriveMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Moviments stored with driveMovement = 1, the column the full addMoviment fills from
            // driverStatus. Only rows with approved exactly '1' count.
            string sql = @"SELECT e.number, e.name, m.date, m.workCode, m.idMoviments, e.idEmployees
            FROM Moviments m, Employees e
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.ignored = 0 AND m.approved = '1' AND m.approvedBySuperior = '1' AND m.driveMovement = 1
            AND m.idEmployee in (" + listIdEmployees + ") AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + @"'
            ORDER BY e.number, m.date ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public DataTable GetDeviceMovementsLocation(string idEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Moviments of one employee on real devices: the AppIdentifiers.idDevices device used
            // by the mobile and number-based inserts is excluded. Each row comes with device
            // location and cost center affectation.
            string sql = $@"SELECT e.number, e.name, m.date, m.workCode, m.idMoviments, e.idEmployees, d.name as device, d.location, d.idCostCenterAffectation
            FROM Moviments m, Employees e, Devices d
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.device = d.idDevices
            AND m.ignored = 0 AND m.approved = '1' AND m.approvedBySuperior = '1' AND m.device <> '{AppIdentifiers.idDevices}'
            AND m.idEmployee = '{idEmployees}' AND m.date BETWEEN '{Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours)}' AND '{Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours)}'
            ORDER BY e.number, m.date ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Approved time moviments not yet exported, optionally for listed employees.
        /// UpdateMovimentsExported sets the flag, after which they drop out of this list.
        /// </summary>
        public DataTable GetMovementsNotExported(string listIdEmployees)
        {
            string employeeFilter = "";
            if (!string.IsNullOrEmpty(listIdEmployees))
            {
                employeeFilter = "AND m.idEmployee in (" + listIdEmployees + ")";
            }

            #region SQL
            string sql = @"SELECT e.number, e.name, m.date, m.workCode, m.idMoviments, m.movimentType, e.idEmployees, e.CompanyNumber, e.rhEmployeeNumber, d.code
            FROM Moviments m, Employees e, Devices d
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.device = d.idDevices 
            AND m.idEmployee = e.idEmployees AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.ignored = 0 AND m.exported = '0' AND m.approved = '1' AND m.approvedBySuperior = '1' " + employeeFilter + @"
            ORDER BY m.date ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public int UpdateMovimentsExported(string listIdMoviments)
        {
            #region SQL
            // Sets the exported flag for every listed id. The list must already be quoted, and the
            // method returns ExecuteScalar's result.
            var sql = string.Format("SET DATEFORMAT ymd UPDATE [Moviments] SET exported = '{0}', updatedAt = '{1}' WHERE idMoviments in ({2})", Conversions.BoolToInt(true), Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours), listIdMoviments);
            #endregion

            return ExecuteScalar(sql, false, false, false);
        }

        public DataTable GetTaskManagementMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Moviments whose work code matches a non-deleted task, with the task name, for listed
            // employees in the inclusive interval.
            string sql = @"SELECT e.number, e.name, m.date, m.workCode, m.idMoviments, e.idEmployees, tm.name as task, m.approved, m.device, m.idUser
            FROM Moviments m, Employees e, TaskManagement tm
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND tm.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND m.ignored = 0 AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.workCode = tm.code
            AND m.idEmployee in (" + listIdEmployees + ") AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + @"'
            ORDER BY e.number, m.date ";
            #endregion

            return GetFromDBDataTable(sql);
        }

        public int DeleteExceptions(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Marks the exceptions ignored rather than removing them, which hides them from every
            // open-exception query. It covers all listed employees across the inclusive range.
            var sql = @"SET DATEFORMAT ymd 
                UPDATE [Exceptions] SET ignored = '1', updatedAt = '" + Conversions.DateTimeNowToString(Constants.DateTimeDataBaseFormatStringHours) + @"' 
                WHERE idEmployee IN (" + listIdEmployees + ") AND date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + "' ";
            #endregion

            return ExecuteScalar(sql, false, false, false);
        }

        public DataTable GetMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            #region SQL
            // Every column of approved, non-ignored time moviments for the listed employees,
            // oldest first.
            string sql = @"SET DATEFORMAT ymd
                SELECT m.*

                FROM Moviments AS m

                WHERE 
                    (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.deletedAt IS NULL
                    AND m.idEmployee IN (" + Conversions.CheckGuidStartAndEndChars(listIdEmployees) + @")
                    AND m.ignored = 0
                    AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, Constants.DateTimeDataBaseFormatStringHours) + "' AND '" + Conversions.DateTimeToString(endDate, Constants.DateTimeDataBaseFormatStringHours) + @"'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1

                ORDER BY 
                    m.date ASC;
            ";
            #endregion

            return GetFromDBDataTable(sql);
        }
    }
}
