/*
 * Stores and reads data for visitor cards, card payments and expiry, zones with their geofences
 * and task links, access zones, device work-code commands, movement reports and licence-plate
 * visitors at gates, by building SQL text and passing it to ExecuteScalar, GetFromDB or
 * GetFromDBDataTable. Text values go through EscapeSqlLiteral before they are placed inside quoted
 * literals. The card methods all start from getCardInformation, which finds the open requisition
 * for a card, and then either create a visitor plus a requisition or update that requisition. The
 * plate path runs AddPlate, then AddVisitorGates, which for each gate reader replaces the
 * visitor's schedule, registers the visitor on the device and writes the plate once. Zone,
 * geofence and task-link removal marks rows with deletedAt, while visitor schedules are removed
 * with DELETE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using track.domain.Helpers;
using track.infrastructure.logging;
using Newtonsoft.Json;

namespace Data
{
    public partial class AuxTables : MainObject
    {

        /// <summary>
        /// Returns the first result table of the lookup. The table is empty when no open
        /// requisition exists, and the method returns null when GetFromDB gives no data set or no
        /// tables.
        /// </summary>
        public DataTable getCardInformation(string cardNumber)
        {

            // A requisition counts only while its returnDate is NULL, so a returned card is
            // treated as unknown. SET DATEFORMAT ymd makes the server read date literals as
            // year-month-day.
            string sql = string.Format("SET DATEFORMAT ymd " +
                "SELECT cReq.idVisitorCardRequisition, cReq.cardNumber, cReq.requisitionDate, cReq.returnDate, cReq.idDevicesType, " +
                "cReq.idVisitor, v.number as 'visitorNumber', v.name as 'visitorName', v.company, v.idCardProfile, cP.name as 'cardProfileName', cP.description as 'cardProfileDescription', " +
                "cP.code as 'cardProfileCode', cP.unitPrice, cReq.balance, cReq.expiringDate " +
                "FROM VisitorCardRequisition cReq, Visitors v, CardProfile cP " +
                "WHERE cReq.idVisitor = v.idVisitors AND returnDate is NULL AND v.idCardProfile = cP.idCardProfile " +
                "AND cReq.cardNumber = '{0}' ", EscapeSqlLiteral(cardNumber));

            DataSet dt = GetFromDB(sql);

            if (dt != null && dt.Tables.Count > 0)
            {
                return dt.Tables[0];
            }

            return null;

        }

        /// <summary>
        /// Registers a new card under a newly created visitor and returns true only when both the
        /// visitor and the requisition are written. It returns false when the card already has an
        /// open requisition or when any step fails or throws. addCard does the same with integer
        /// codes and the current time.
        /// </summary>
        public bool addInCard(string cardNumber, string datetime)
        {
            try
            {
                DataTable cardInfo = getCardInformation(cardNumber);
                // Parsing uses the current culture. A string that cannot be parsed throws, is
                // caught below, and the method returns false, even though the card lookup has
                // already run.
                DateTime requisitionDate = Convert.ToDateTime(datetime);

                // Any row means the card is already open, so no second visitor is created for it.
                if (cardInfo != null && cardInfo.Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("card already exist: {0} ", cardNumber));
                    return false;
                }

                int number = GetNextVisitorNumber();

                AppLog.Log.Debug("GetNextVisitorNumber:  " + number);
                int enable = 1;
                // The card number is passed as the visitor's second argument, and the remaining
                // identifiers and flags are fixed values shared with addCard and AddPlate. A
                // result of "-1" signals failure.
                string idVisitor = AddOrUpdateVisitor(number, cardNumber, string.Empty, enable.ToString(), "751555e7-8331-42e8-ab82-f13a9ec54684",
                        string.Empty, string.Empty, string.Empty, true, true, "4a4ba34f-3395-4544-843c-db227dd9c1fb",
                        true, 0, "8821a767-a260-452e-a11e-eb37b6f33315", "2c795b56-1eb4-4a72-b8b3-e4e489b0c05a", 0, DateTime.Now.AddYears(-10),
                        "", "", "", "", "", "", "", "", "", "", DateTime.Now, "", "", "", "", "", "", "", "", DateTime.Now, DateTime.Now, DateTime.Now, "", false);

                if (idVisitor != "-1")
                {
                    AppLog.Log.Debug(string.Format("visitor create with succes: {0} ", cardNumber));
                    // Uses the parsed requisitionDate rather than the current time. The returned
                    // string is "-1" on failure, as with the visitor call.
                    string result = AddVisitorRFIDcardRequisition(cardNumber, requisitionDate, idVisitor, "ef7d0dac-8a14-409a-9ea6-55cbafc80aa2", "0", 0.0, DateTime.Now);

                    if (result != "-1")
                    {
                        AppLog.Log.Debug(string.Format("card added with success: {0} ", cardNumber));
                        return true;
                    }

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
            // Reached on every failure path: visitor or requisition returning "-1", or an
            // exception.
            AppLog.Log.Debug(string.Format("error add card: {0} ", cardNumber));
            return false;
        }
        /// <summary>
        /// Sets the expiry of the card's open requisition to datetimeEnd. Returns false when the
        /// card is not open, when either date string fails to parse, or when the update throws.
        /// </summary>
        public bool payCard(string cardNumber, string datetimeBegin, string datetimeEnd)
        {
            try
            {
                DataTable cardInfo = getCardInformation(cardNumber);
                DateTime initDate = Convert.ToDateTime(datetimeBegin);
                DateTime endDate = Convert.ToDateTime(datetimeEnd);

                if (cardInfo != null && cardInfo.Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("card found: {0} ", cardNumber));

                    // Only the first open requisition row is updated if the lookup returns
                    // several.
                    var visitorCardRequisition = cardInfo.Rows[0]["idVisitorCardRequisition"].ToString();

                    // Any non-negative ExecuteScalar result counts as success. The date is written
                    // at seconds precision in the year-month-day form.
                    if (ExecuteScalar(string.Format("UPDATE [VisitorCardRequisition] SET expiringDate = '{1}' WHERE idVisitorCardRequisition = '{0}' "
                        , EscapeSqlLiteral(visitorCardRequisition), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"))) >= 0)
                    {
                        AppLog.Log.Debug(string.Format("update card expiration date success: {0} ", Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
            return false;
        }

        /// <summary>
        /// A card is valid only if it has an open requisition with a non-blank expiringDate that is
        /// still later than the current local time. Any exception, including an unparsable stored
        /// date, yields false.
        /// </summary>
        public bool IsCardValid(string cardNumber)
        {
            bool result = false;
            try
            {
                DataTable cardInfo = getCardInformation(cardNumber);

                if (cardInfo != null && cardInfo.Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("card found: {0} ", cardNumber));

                    // A NULL column gives DBNull, whose ToString is empty, so a card never paid
                    // through payCard has no expiry and is reported invalid.
                    if (cardInfo.Rows[0]["expiringDate"].ToString().Trim() != string.Empty)
                    {
                        AppLog.Log.Debug(string.Format("card has expiration date: {0} ", cardNumber));
                        DateTime expiringDate = Convert.ToDateTime(cardInfo.Rows[0]["expiringDate"].ToString().Trim());

                        // The comparison is strict. An expiry one minute in the past, or exactly
                        // now, gives false.
                        if (DateTime.Now < expiringDate)
                        {
                            AppLog.Log.Debug(string.Format("card is valid: {0} ", cardNumber));
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
            return result;
        }

        #region queries
        /// <summary>
        /// Forwards to the four-argument ExecuteScalar with its second and fourth flags fixed to
        /// false and only ignoreSendToCloud taken from the caller.
        /// </summary>
        public int ExecuteQueries(string strSql, bool ignoreSendToCloud = false)
        {
            return ExecuteScalar(strSql, false, ignoreSendToCloud, false);
        }
        #endregion

        /// <summary>
        /// Queues a work-code update for a device by inserting command rows into CommandsGRPS with
        /// STATE "0". idDevice and idUser are not used in the built SQL. Returns -1 if an exception
        /// occurs before any insert completes.
        /// </summary>
        public int AddWorkCodeToDevice(string code, string name, string serialNumber, string idDevice, string idUser)
        {
            int result = -1;

            try
            {
                // Fields in the command text are separated by a tab. Code and name go into the
                // command unescaped, and the whole command is escaped once as a SQL literal.
                string command = "DATA UPDATE WORKCODE CODE={0}\tNAME={1}";

                command = string.Format(command, code, name);

                string sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";

                // createdAt carries milliseconds, so rows queued in the same second keep their
                // order.
                string exec_ = string.Format(sql, EscapeSqlLiteral(command), "0", EscapeSqlLiteral(serialNumber), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                result = ExecuteScalar(exec_);

                // A second command is queued that differs only in the case of the NAME key. result
                // is overwritten, so the return value reflects only this second insert.
                command = "DATA UPDATE WORKCODE CODE={0}\tName={1}";
                command = string.Format(command, code, name);

                sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";

                exec_ = string.Format(sql, EscapeSqlLiteral(command), "0", EscapeSqlLiteral(serialNumber), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                result = ExecuteScalar(exec_);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("AddUserToDevice: " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Queues a single work-code delete command for the device serial, using the same
        /// CommandsGRPS row shape as AddWorkCodeToDevice.
        /// </summary>
        public int DeleteWorkCodeFromDevice(string code, string serialNumber, string idDevice, string idUser)
        {
            int result = -1;

            try
            {
                string command = "DATA DELETE WORKCODE CODE={0}";

                command = string.Format(command, code);

                string sql = "INSERT INTO CommandsGRPS (COMMAND, STATE, serialNumber, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";

                string exec_ = string.Format(sql, EscapeSqlLiteral(command), "0", EscapeSqlLiteral(serialNumber), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                result = ExecuteScalar(exec_);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("AddUserToDevice: " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Inserts a zone under a new GUID and returns that GUID when ExecuteScalar is
        /// non-negative, otherwise "-1".
        /// </summary>
        public string AddZones(string name, DateTime startHour, DateTime endHour, string idEmployees)
        {

            // A null or empty employee list is replaced by the text NULL, which is quoted in the
            // SQL and then passed through SqlNullLiterals with the rest of the statement.
            if (String.IsNullOrEmpty(idEmployees))
            {
                idEmployees = "NULL";
            }

            string generatedId = Guid.NewGuid().ToString();

            string sql = SqlNullLiterals(String.Format("SET DATEFORMAT ymd INSERT INTO [Zones] (idZones, name, startHour, endHour, createdAt, idEmployees) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')",
                generatedId, EscapeSqlLiteral(name), Conversions.DateTimeToString(startHour, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endHour, "yyyy-MM-dd HH:mm:ss")
                , Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSqlLiteral(idEmployees)));

            if (ExecuteScalar(sql) >= 0)
            {
                return generatedId;

            }

            return "-1";

        }

        /// <summary>
        /// Overwrites name, hours and employees of a zone, stamps updatedAt, and returns the raw
        /// ExecuteScalar result. It does not check deletedAt, so a soft-deleted zone is updated
        /// too.
        /// </summary>
        public int UpdateZones(string idZones, string name, DateTime startHour, DateTime endHour, string idEmployees)
        {

            if (String.IsNullOrEmpty(idEmployees))
            {
                idEmployees = "NULL";
            }

            string sql = "SET DATEFORMAT ymd UPDATE [Zones] SET name = '" + EscapeSqlLiteral(name) + "', startHour = '" + Conversions.DateTimeToString(startHour, "yyyy-MM-dd HH:mm:ss")
                 + "', endHour = '" + Conversions.DateTimeToString(endHour, "yyyy-MM-dd HH:mm:ss") + "', updatedAt = '" +
                 Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "', idEmployees = '" + EscapeSqlLiteral(idEmployees) + "' WHERE idZones = '" + EscapeSqlLiteral(idZones) + "'";

            // Applied after escaping, so it operates on the final statement text, including the
            // quoted NULL placeholder.
            sql = SqlNullLiterals(sql);

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Stores the active flag as the integer form from Conversions.BoolToInt. Neither updatedAt
        /// nor deletedAt is involved.
        /// </summary>
        public int UpdateZonesActive(string idZones, bool active)
        {

            string sql = string.Format("SET DATEFORMAT ymd UPDATE [Zones] SET active = '{0}' WHERE idZones = '{1}'"
                , Conversions.BoolToInt(active), EscapeSqlLiteral(idZones));

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Replaces only the employee list and updatedAt of a zone.
        /// </summary>
        public int UpdateZonesEmployees(string idZones, string idEmployees)
        {
            if (String.IsNullOrEmpty(idEmployees))
            {
                idEmployees = "NULL";
            }

            // The Replace call turns the quoted placeholder 'NULL' into SQL NULL, so an empty
            // employee list clears the column instead of storing the word NULL.
            string sql = ("SET DATEFORMAT ymd UPDATE [Zones] SET updatedAt = '" +
            Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "', idEmployees = '" +
            EscapeSqlLiteral(idEmployees) + "' WHERE idZones = '" + EscapeSqlLiteral(idZones) + "' ").Replace("'NULL'", "NULL");

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Soft-deletes a zone. The deletedAt IS NULL condition keeps the first deletion time when
        /// the call is repeated.
        /// </summary>
        public int DeleteZones(string idZones)
        {
            string sql = string.Format("SET DATEFORMAT ymd UPDATE Zones SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idZones = '{0}'",
                EscapeSqlLiteral(idZones), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Lists zones that are not deleted, ordered by name. A non-empty idZones selects that zone
        /// and ignores onlyEnable, and onlyEnable filters on active = 1 only when no id is given.
        /// </summary>
        public DataTable GetZones(string idZones, bool onlyEnable)
        {

            string wherePart = "";

            if (idZones != "")
            {
                wherePart = "AND idZones = '" + EscapeSqlLiteral(idZones) + "'";
            }
            else if (onlyEnable)
            {
                wherePart = " AND active = 1 ";
            }

            string strSql = "SET DATEFORMAT ymd SELECT * FROM Zones WHERE deletedAt IS NULL " + wherePart + " ORDER BY name";

            return GetFromDBDataTable(strSql);
        }

        /// <summary>
        /// Returns the live geofence rows with their zone name, for one zone or for all when
        /// idZones is empty. Returns null after logging when the query yields no data set or no
        /// tables.
        /// </summary>
        public DataTable GetGeofences(string idZones)
        {
            string wherePart = "";

            if (idZones != "")
            {
                wherePart = string.Format("AND z.idZones = '{0}'", EscapeSqlLiteral(idZones));
            }

            // Ordering by idPolygons and then createdAt keeps the rows of each polygon together,
            // in insertion order. Rows of deleted zones are excluded even if their geofences are
            // not.
            string sql = string.Format("SET DATEFORMAT ymd SELECT zg.*, z.name FROM ZonesGeofences zg, Zones z WHERE zg.deletedAt IS NULL AND z.deletedAt IS NULL {0} AND zg.idZones = z.idZones ORDER BY zg.idPolygons, zg.createdAt ", wherePart);

            DataSet data = GetFromDB(sql);

            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error selecting zones!", null);

            return null;
        }

        /// <summary>
        /// Soft-deletes all live geofences of a zone. It returns 0 whatever ExecuteScalar reports,
        /// so callers cannot detect a failure from the result.
        /// </summary>
        public int DeleteGeofences(string idZones)
        {

            string sql = string.Format("UPDATE ZonesGeofences SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idZones = '{0}' ", EscapeSqlLiteral(idZones), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            ExecuteScalar(sql);

            return 0;
        }
        /// <summary>
        /// Inserts one geofence row under a new GUID. Radius and coordinates are stored as given
        /// text, and the raw ExecuteScalar result is returned.
        /// </summary>
        public int AddGeofences(string idPolygons, string idZones, string type, string radius, string coordinates)
        {
            string generatedId = Guid.NewGuid().ToString();

            // Millisecond createdAt lets the createdAt ordering in GetGeofences separate rows
            // inserted within the same second.
            string sql = String.Format("SET DATEFORMAT ymd INSERT INTO [ZonesGeofences] (id, idPolygons, idZones, type, radius, coordinates,  createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')",
                                        generatedId, EscapeSqlLiteral(idPolygons), EscapeSqlLiteral(idZones), EscapeSqlLiteral(type), EscapeSqlLiteral(radius), EscapeSqlLiteral(coordinates), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss.fff"));

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Adds one link between a zone and a task under a new GUID. Nothing prevents a second
        /// identical live link.
        /// </summary>
        public int AddZonesTaskManagement(string idZones, string idTaskManagement)
        {

            string generatedId = Guid.NewGuid().ToString();

        string sql = String.Format("SET DATEFORMAT ymd INSERT INTO [ZonesTaskManagement] (idZonesTaskManagement, idZones, idTaskManagement, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                                    generatedId, EscapeSqlLiteral(idZones), EscapeSqlLiteral(idTaskManagement), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Soft-deletes every live task link of a zone, leaving links that are already deleted
        /// untouched.
        /// </summary>
        public int DeleteZonesTaskManagementByZone(string idZones)
        {
            string sql = string.Format("SET DATEFORMAT ymd UPDATE ZonesTaskManagement SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idZones = '{0}'",
                EscapeSqlLiteral(idZones), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return ExecuteScalar(sql);

        }

        /// <summary>
        /// Returns the live task links of one zone with each task's code, or null after logging
        /// when no table comes back. The log text matches the zone queries.
        /// </summary>
        public DataTable GetZonesTaskManagementByZone(string idZones)
        {

            string sql = string.Format("SET DATEFORMAT ymd SELECT ztm.*, tm.code FROM ZonesTaskManagement ztm, TaskManagement tm WHERE ztm.deletedAt IS NULL AND ztm.idTaskManagement = tm.idTaskManagement AND idZones = '{0}' ", EscapeSqlLiteral(idZones));

            DataSet data = GetFromDB(sql);

            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error selecting zones!", null);

            return null;

        }

        /// <summary>
        /// Same join as GetZonesTaskManagementByZone, keyed by task instead of zone, giving the
        /// zones a task is linked to.
        /// </summary>
        public DataTable GetZonesOfTaskManagement(string idTaskManagement)
        {

            string sql = string.Format("SET DATEFORMAT ymd SELECT ztm.*, tm.code FROM ZonesTaskManagement ztm, TaskManagement tm WHERE ztm.deletedAt IS NULL AND ztm.idTaskManagement = tm.idTaskManagement AND tm.idTaskManagement = '{0}' ", EscapeSqlLiteral(idTaskManagement));

            DataSet data = GetFromDB(sql);

            if (data != null)
            {
                if (data.Tables.Count > 0)
                {
                    return data.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error selecting zones!", null);

            return null;

        }

        #region AddTaskMove

        /// <summary>
        /// Records a task movement and refreshes the device heartbeat. It returns true only when
        /// ExecuteScalar reports more than zero, a stricter test than the non-negative checks
        /// elsewhere.
        /// </summary>
        public bool addTaskMove(string cardNumber, string taskNumber, string date, string ip)
        {
            if (cardNumber != "")
            {


                // Both statements run in one batch. Index 4 supplies one timestamp for createdAt,
                // lastCommunication and updatedAt, and new movements start with imported = 0.
                if (ExecuteScalar(string.Format(@"
                    INSERT INTO [TaskManagementMoviments] (cardNumber, taskNumber, date, imported, ip, createdAt) VALUES ('{0}', '{1}', '{2}', 0, '{3}', '{4}');
                    UPDATE Devices SET lastCommunication = '{4}', updatedAt = '{4}' WHERE ipAddress = '{3}'; ",
                    EscapeSqlLiteral(cardNumber), EscapeSqlLiteral(taskNumber), EscapeSqlLiteral(date), EscapeSqlLiteral(ip), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"))) > 0)
                {
                    return true;
                }
            }
            else
            {
                // An empty card number means a heartbeat only: the device matched by IP gets its
                // communication time updated and no movement is written.
                if (ExecuteScalar(string.Format("UPDATE Devices SET lastCommunication = '{0}', updatedAt = '{0}' WHERE ipAddress = '{1}'; ", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSqlLiteral(ip))) > 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Adds or updates an access zone keyed by code, returning 1 on success and -1 when the
        /// write reports zero or less.
        /// </summary>
        public int addUpdateAccessZones(string code, string name, string description, int maxCapacity)
        {

            string sql = string.Format("SET DATEFORMAT ymd SELECT * FROM AccessZones WHERE code = '{0}' ", EscapeSqlLiteral(code));

            DataSet ds = GetFromDB(sql);

            // An existing code updates name, description and capacity, and leaves enable and
            // createdAt unchanged.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (ExecuteScalar(string.Format(@"SET DATEFORMAT ymd
                    UPDATE AccessZones SET name = '{1}', description = '{2}', maxCapacity = '{3}', updatedAt = '{4}' WHERE code = '{0}'; ",
                    EscapeSqlLiteral(code), EscapeSqlLiteral(name), EscapeSqlLiteral(description), maxCapacity, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"))) > 0)
                {
                    return 1;
                }
            }
            else
            {
                string generatedId = Guid.NewGuid().ToString();

                // New access zones are created enabled, with enable set to 1.
                if (ExecuteScalar(string.Format(@"SET DATEFORMAT ymd
                    INSERT INTO [AccessZones] (idAccessZones, code, name, description, enable, maxCapacity, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}'); ",
                    generatedId, EscapeSqlLiteral(code), EscapeSqlLiteral(name), EscapeSqlLiteral(description), 1, maxCapacity, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"))) > 0)
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Queues a card/code pair with its activeOrDisable value in UsersToProcess. Returns 1 when
        /// the insert reports more than zero, otherwise -1.
        /// </summary>
        public int addUsersToProcess(string card, string code, int activeOrDisable)
        {
            string generatedId = Guid.NewGuid().ToString();

            if (ExecuteScalar(string.Format(@"SET DATEFORMAT ymd
                    INSERT INTO [UsersToProcess] (idUsersToProcess, card, code, activeOrDisable, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}'); ",
                    generatedId, EscapeSqlLiteral(card), EscapeSqlLiteral(code), activeOrDisable, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"))) > 0)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns movements between startDate and endDate, newest first, as a JSON array. A
        /// non-empty card narrows the result to employees holding those card numbers. On an
        /// exception the rows gathered so far are still serialized, and an empty list yields "[]".
        /// </summary>
        public string getMoviments(string card, DateTime startDate, DateTime endDate)
        {

            List<MovimentsObject> movimentsObjectList = new List<MovimentsObject>();

            try
            {
                string DefaultPartWhere = "";
                // card is a comma-separated list of card numbers. Each entry may already be
                // wrapped in single quotes, and all entries are rebuilt into one quoted, escaped
                // IN list.
                if (card != "")
                {
                    string[] cards = card.Split(',');
                    card = "";
                    foreach (var c in cards)
                    {
                        string value = c.Trim();
                        // Undoes existing quoting before escaping again. For example, the input
                        // "123, '45''6'" becomes the entries 123 and 45'6, which produce '123',
                        // '45''6'.
                        if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                        {
                            value = value.Substring(1, value.Length - 2).Replace("''", "'");
                        }
                        if (card != "") { card += ", "; }
                        card += string.Format("'{0}'", EscapeSqlLiteral(value));
                    }
                    // Filters through the card tables, so every movement of a matching employee is
                    // included, not only those made with the listed card.
                    DefaultPartWhere = string.Format("AND m.idEmployee in (SELECT idEmployees FROM EmployeesRfidCards WHERE idRfidCards in (SELECT idRfidCards FROM RfidCards WHERE number in ({0})))", card);
                }

                // BETWEEN includes both ends. The left joins keep movements with no card, device
                // or access zone, and an employee with several cards yields one row per card.
                var ds = GetFromDB(string.Format(@"SET DATEFORMAT ymd

            SELECT m.date, m.idEmployee, rc.number, az.code, m.idMovimentsDirection

            FROM Moviments m
            LEFT JOIN EmployeesRfidCards erc ON m.idEmployee = erc.idEmployees
            LEFT JOIN RfidCards rc ON erc.idRfidCards = rc.idRfidCards
            LEFT JOIN Devices d ON m.device = d.idDevices
            LEFT JOIN AccessZonesDevices azd ON d.idDevices = azd.idDevices
            LEFT JOIN AccessZones az ON azd.idAccessZones = az.idAccessZones

            WHERE m.date BETWEEN '{1}' AND '{2}'
            {0}

            ORDER BY m.date DESC", DefaultPartWhere, Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")));

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string result = "0";

                        // Only this one direction id maps to "1". Every other value, including
                        // NULL, maps to "0".
                        if (ds.Tables[0].Rows[i]["idMovimentsDirection"].ToString() == "d4a7affe-5bb3-421f-a164-9165291a737f")
                        {
                            result = "1";
                        }

                        // MovimentsObject receives card number, formatted date, access-zone code
                        // and direction flag, in that order. A NULL card or code becomes an empty
                        // string.
                        movimentsObjectList.Add(new MovimentsObject(ds.Tables[0].Rows[i]["number"].ToString(), Conversions.DateTimeToString(Convert.ToDateTime(ds.Tables[0].Rows[i]["date"]), "yyyy-MM-dd HH:mm:ss"), ds.Tables[0].Rows[i]["code"].ToString(), result));
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return JsonConvert.SerializeObject(movimentsObjectList);
        }

        /// <summary>
        /// Integer form of addInCard that stamps the requisition with the current time. It returns
        /// -2 when the card is already open, 1 on success and -1 on any failure or exception.
        /// </summary>
        public int addCard(string cardNumber)
        {
            try
            {
                DataTable cardInfo = getCardInformation(cardNumber);

                if (cardInfo != null && cardInfo.Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("card already exist: {0} ", cardNumber));
                    return -2;
                }

                int number = GetNextVisitorNumber();

                AppLog.Log.Debug("GetNextVisitorNumber:  " + number);
                int enable = 1;
                string idVisitor = AddOrUpdateVisitor(number, cardNumber, string.Empty, enable.ToString(), "751555e7-8331-42e8-ab82-f13a9ec54684",
                        string.Empty, string.Empty, string.Empty, true, true, "4a4ba34f-3395-4544-843c-db227dd9c1fb",
                        true, 0, "8821a767-a260-452e-a11e-eb37b6f33315", "2c795b56-1eb4-4a72-b8b3-e4e489b0c05a", 0, DateTime.Now.AddYears(-10),
                        "", "", "", "", "", "", "", "", "", "", DateTime.Now, "", "", "", "", "", "", "", "", DateTime.Now, DateTime.Now, DateTime.Now, "", false);

                if (idVisitor != "-1")
                {
                    AppLog.Log.Debug(string.Format("visitor create with succes: {0} ", cardNumber));
                    string result = AddVisitorRFIDcardRequisition(cardNumber, DateTime.Now, idVisitor, "ef7d0dac-8a14-409a-9ea6-55cbafc80aa2", "0", 0.0, DateTime.Now);

                    if (result != "-1")
                    {
                        AppLog.Log.Debug(string.Format("card added with success: {0} ", cardNumber));
                        return 1;
                    }

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
            AppLog.Log.Debug(string.Format("error add card: {0} ", cardNumber));
            return -1;
        }

        #region License Plate

        /// <summary>
        /// Returns all columns of one visitor as the first result table, or null when no data set
        /// or table comes back.
        /// </summary>
        public DataTable GetVisitorInformation(string idVisitors)
        {
            string sql = string.Format("SET DATEFORMAT ymd SELECT * FROM Visitors WHERE idVisitors = '{0}' ", EscapeSqlLiteral(idVisitors));

            DataSet dt = GetFromDB(sql);

            if (dt != null && dt.Tables.Count > 0)
            {
                return dt.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// Upper-casing the plate matches AddPlate, which stores plates upper-case, so the lookup
        /// ignores the case of the input.
        /// </summary>
        public DataTable GetPlateInformation(string plate)
        {
            string sql = string.Format("SET DATEFORMAT ymd SELECT * FROM Plates WHERE plate = '{0}' ", EscapeSqlLiteral(plate.ToUpper()));

            DataSet dt = GetFromDB(sql);

            if (dt != null && dt.Tables.Count > 0)
            {
                return dt.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// Ensures a plate has a visitor with gate access. It returns -2 when the plate belongs to
        /// an employee and otherwise returns AddVisitorGates' result (1, or -3 with no gate
        /// readers). It returns -1 when visitor creation fails, when the plate row points to a
        /// visitor that no longer exists, when a plate row has neither owner, or when an exception
        /// occurs.
        /// </summary>
        public int AddPlate(string plate)
        {
            try
            {
                DataTable plateInfo = GetPlateInformation(plate);

                if (plateInfo != null && plateInfo.Rows.Count > 0)
                {
                    AppLog.Log.Debug(string.Format("plate already exist: {0} ", plate));

                    // The employee check comes first, so a plate row with both ids set is treated
                    // as an employee plate.
                    if (plateInfo.Rows[0]["idEmployees"].ToString() != "")
                    {
                        AppLog.Log.Debug(string.Format("plate is with employee: {0} ", plate));
                        return -2;
                    }
                    else if (plateInfo.Rows[0]["idVisitors"].ToString() != "")
                    {
                        DataTable visitorInfo = GetVisitorInformation(plateInfo.Rows[0]["idVisitors"].ToString());
                        if (visitorInfo != null && visitorInfo.Rows.Count > 0)
                        {
                            AppLog.Log.Debug(string.Format("Visitor found, plate is with visitors, update schedule: and device {0} ", plate));
                            // Known visitor: gate access is rebuilt with update true, so no second
                            // Plates row is written.
                            return AddVisitorGates(plateInfo.Rows[0]["idVisitors"].ToString(), Convert.ToInt32(visitorInfo.Rows[0]["number"]), true, plate);
                        }
                        else
                        {
                            AppLog.Log.Debug(string.Format("Visitor not found, id {0}", plateInfo.Rows[0]["idVisitors"].ToString()));
                        }
                    }
                }
                else
                {
                    int number = GetNextVisitorNumber();

                    AppLog.Log.Debug("GetNextVisitorNumber:  " + number);
                    int enable = 1;
                    // The plate text fills the argument position that the card methods use for the
                    // card number.
                    string idVisitor = AddOrUpdateVisitor(number, plate, string.Empty, enable.ToString(), "751555e7-8331-42e8-ab82-f13a9ec54684",
                            string.Empty, string.Empty, string.Empty, true, true, "4a4ba34f-3395-4544-843c-db227dd9c1fb",
                            true, 0, "8821a767-a260-452e-a11e-eb37b6f33315", "2c795b56-1eb4-4a72-b8b3-e4e489b0c05a", 0, DateTime.Now.AddYears(-10),
                            "", "", "", "", "", "", "", "", "", "", DateTime.Now, "", "", "", "", "", "", "", "", DateTime.Now, DateTime.Now, DateTime.Now, "", false);

                    if (idVisitor != "-1")
                    {
                        AppLog.Log.Debug(string.Format("visitor create with succes: {0} ", plate));
                        // If no gate readers exist, AddVisitorGates returns -3 and the plate is
                        // never written, although the visitor has been created.
                        return AddVisitorGates(idVisitor, number, false, plate);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
            AppLog.Log.Debug(string.Format("error add plate: {0} ", plate));
            return -1;
        }

        /// <summary>
        /// Returns one row per live gate reader joined with its live gate. AddVisitorGates reads
        /// idDevices, entryMinutes, exitMinutes and idTimeZones from these rows.
        /// </summary>
        public DataTable GetGatesInformations()
        {
            string sql = string.Format("SET DATEFORMAT ymd SELECT * FROM GatesReaders gr, Gates g WHERE gr.deletedat IS NULL AND g.deletedAt IS NULL AND g.idGates = gr.idGates ");

            DataSet dt = GetFromDB(sql);

            if (dt != null && dt.Tables.Count > 0)
            {
                return dt.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// Grants a visitor access on every gate reader device and returns 1 when at least one
        /// reader exists, whatever the individual writes report, or -3 when there are none. When
        /// update is false it also records the plate.
        /// </summary>
        public int AddVisitorGates(string idVisitors, int number, bool update, string plate)
        {
            DataTable gatesInfo = GetGatesInformations();

            bool isPlateAdded = false;

            if (gatesInfo != null && gatesInfo.Rows.Count > 0)
            {
                foreach (DataRow gateReaderRow in gatesInfo.Rows)
                {
                    // Existing schedules for this visitor and device are deleted first, so
                    // repeated calls do not pile up schedule rows.
                    DeleteTimeZonesVisitorsScheduleDevices(idVisitors, gateReaderRow["idDevices"].ToString());

                    // Default window runs from now to 24 hours later. A positive entryMinutes
                    // delays the start and a positive exitMinutes sets the end. For example, 10
                    // and 120 give now+10 min to now+2 h, and 0 and 0 give now to now+24 h.
                    DateTime init = DateTime.Now;
                    DateTime end = DateTime.Now.AddDays(1);

                    int entryMinutes = Convert.ToInt32(gateReaderRow["entryMinutes"]);
                    int exitMinutes = Convert.ToInt32(gateReaderRow["exitMinutes"]);

                    if (entryMinutes > 0) {
                        init = DateTime.Now.AddMinutes(entryMinutes);
                    }

                    if (exitMinutes > 0)
                    {
                        end = DateTime.Now.AddMinutes(exitMinutes);
                    }

                    // A reader without a time zone gets no schedule row, but the visitor is still
                    // added to its device below.
                    if (gateReaderRow["idTimeZones"].ToString() != "")
                    {
                        AddTimeZonesVisitorsSchedule(idVisitors, gateReaderRow["idTimeZones"].ToString(), gateReaderRow["idDevices"].ToString(), init, end, 15);
                    }

                    // The visitor is registered with doorsInBio 15, matching the schedule,
                    // privilege and every credential flag 0, and enable 1.
                    AddVisitorToDevice(idVisitors, gateReaderRow["idDevices"].ToString(), 15, 0, 0, 0, 0, 0, 0, 1, number);

                    // The flag limits the plate insert to the first reader, so a new plate gets
                    // one Plates row however many readers exist.
                    if (!update && !isPlateAdded)
                    {
                        isPlateAdded = true;
                        AddPlate(plate, idVisitors);
                    }
                }

                return 1;
            }
            else
            {
                return -3;
            }
        }

        #region EFRGATES
        /// <summary>
        /// Writes a plate row owned by a visitor, with the plate upper-cased so GetPlateInformation
        /// can find it, and returns the raw ExecuteScalar result.
        /// </summary>
        public int AddPlate(string plate, string idVisitors)
        {
            string generatedId = Guid.NewGuid().ToString();
            string sql = string.Format("INSERT INTO Plates (idPlates, idVisitors, plate) VALUES ('{0}', '{1}', '{2}')", generatedId, EscapeSqlLiteral(idVisitors), EscapeSqlLiteral(plate.ToUpper()));
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Adds a visitor to a device unless a live row already matches visitor, device, number and
        /// doorsInBio. The other flags are not compared, so an existing match keeps its old
        /// privilege and credential values.
        /// </summary>
        public int AddVisitorToDevice(string idVisitor, string idDevice, int doorsInBio, int privilege, int hasPassword, int hasCard, int hasFingerPrint, int hasFace, int hasPalm, int enable, int number)
        {
            string generatedId = Guid.NewGuid().ToString();

            string sql = string.Format("IF NOT EXISTS (SELECT * from VisitorsInDevice WHERE [idVisitors] = '{1}' AND idDevices = '{2}' AND number = '{11}' AND deletedAt IS NULL AND doorsInBio = '{3}')\r\n            INSERT INTO VisitorsInDevice (idVisitorsInDevice, [idVisitors], [idDevices], [doorsInBio], [privilege], [hasPassword], [hasCard], [hasFingerPrint], [hasFace], [hasPalm], [enable], [number]) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')",
                generatedId, EscapeSqlLiteral(idVisitor), EscapeSqlLiteral(idDevice), doorsInBio, privilege, hasPassword, hasCard, hasFingerPrint, hasFace, hasPalm, enable, number);

            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Inserts one visitor schedule for a device and time zone under a new GUID, with start and
        /// end written at seconds precision.
        /// </summary>
        public int AddTimeZonesVisitorsSchedule(string idVisitors, string idTimeZones, string idDevices, DateTime startDate, DateTime endDate, int doorsInBio)
        {
            string strSql = "SET DATEFORMAT ymd INSERT INTO [TimeZonesVisitorsSchedules] ([idTimeZonesVisitorsSchedules], [idTimeZones], [idVisitors], [idDevices], [startDate], [endDate], doorsInBio) VALUES ('{0}' , '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')";

            string generatedId = Guid.NewGuid().ToString();

            string strSql_ = string.Format(strSql, generatedId, EscapeSqlLiteral(idTimeZones), EscapeSqlLiteral(idVisitors), EscapeSqlLiteral(idDevices), Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), doorsInBio);

            return ExecuteScalar(strSql_);
        }

        /// <summary>
        /// Physically removes every schedule of a visitor on one device, whatever its time zone or
        /// dates.
        /// </summary>
        public int DeleteTimeZonesVisitorsScheduleDevices(string idVisitors, string idDevices)
        {
            return ExecuteScalar(string.Format("DELETE FROM [TimeZonesVisitorsSchedules] WHERE idVisitors = '{0}' AND idDevices = '{1}' ", EscapeSqlLiteral(idVisitors), EscapeSqlLiteral(idDevices)));
        }
        #endregion
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, turning
        /// O'Brien into O''Brien. A null input returns null, which string.Format and concatenation
        /// render as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
