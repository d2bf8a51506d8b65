/*
 * Builds SQL text for access zone occupancy, movement reasons, patrol points, events, routes and
 * logs, password-change requests and cloud service employees, and runs it through the class's
 * GetFromDB and ExecuteScalar. Occupancy works as a chain: a zone is looked up by code, its
 * devices are joined into a quoted list, and GetVisitorsLastMoviment and GetEmployeesLastMoviment
 * return the people whose latest movement on those devices carries the fixed direction id they
 * filter on. GetActualAccessZoneCapacity counts those rows, while ResetAccessZoneCapacity writes a
 * new movement for each of them through AddMovimentVisitors and AddEmployeeAccessMoviment. Most
 * other methods are single-table reads, or inserts, updates and soft deletes that stamp createdAt,
 * updatedAt or deletedAt with the current time. Every statement starts with SET DATEFORMAT ymd so
 * that the yyyy-MM-dd HH:mm:ss literals produced by Conversions are read year first, whatever the
 * session language.
 */
namespace Data
{
    using Microsoft.ApplicationBlocks.Data;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using track.domain.Helpers;
    using track.infrastructure.logging;

    public partial class AuxTables : MainObject
    {

        /// <summary>
        /// Returns how many people are currently counted inside the zone, or a negative code: -1 no
        /// active zone with this code, -2 capacity not set, -3 no devices, -4 a movement query
        /// returned null. The result is the occupancy itself, not the room left; maxCapacity only
        /// decides whether the count is computed at all.
        /// </summary>
        public int GetActualAccessZoneCapacity(string code)
        {
            // Soft-deleted zones are ignored. If several active zones share the code, only the
            // first returned row is used.
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM AccessZones WHERE deletedAt IS NULL AND code = '{0}' ", EscapeSqlLiteral(code));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataTable dt = ds.Tables[0];
                        // Convert.ToInt32 throws InvalidCastException on DBNull, so a zone whose
                        // maxCapacity is NULL throws here instead of returning -2.
                        int maxCapacity = Convert.ToInt32(dt.Rows[0]["maxCapacity"]);
                        string idAccessZone = dt.Rows[0]["idAccessZones"].ToString();

                        // A capacity of zero or less returns -2 before any device or movement
                        // query runs.
                        if (maxCapacity > 0)
                        {
                            // Get All Devices
                            System.Data.DataTable dt_ad = GetAllAccessZonesDevices(idAccessZone);
                            // Get Visitors inside
                            string strDevices = "";
                            if (dt_ad != null)
                            {
                                if (dt_ad.Rows.Count > 0)
                                {
                                    // Builds a quoted, comma-separated list with a separator
                                    // before every element but the first. For example, devices A
                                    // and B give 'A', 'B'. Each id is escaped before it is quoted.
                                    for (int i = 0; i < dt_ad.Rows.Count; i++)
                                    {
                                        if (strDevices != "")
                                        {
                                            strDevices += ", ";
                                        }

                                        strDevices += string.Format("'{0}'", EscapeSqlLiteral(dt_ad.Rows[i]["idDevices"].ToString()));
                                    }

                                    // Both movement queries receive the same device list, so
                                    // visitors and employees are counted over exactly the same
                                    // devices.
                                    System.Data.DataTable dt_vil = GetVisitorsLastMoviment(strDevices);

                                    // Get Employees inside
                                    System.Data.DataTable dt_emp = GetEmployeesLastMoviment(strDevices);

                                    // Adds the row counts of the two tables. For example, 3
                                    // visitor rows and 2 employee rows return 5. A result of 0 is
                                    // a valid empty zone and is distinct from the negative codes.
                                    if (dt_vil != null && dt_emp != null)
                                    {
                                        return dt_vil.Rows.Count + dt_emp.Rows.Count;
                                    }
                                    else
                                    {
                                        return -4; // An error occurred
                                    }
                                }
                                else
                                {
                                    return -3; // No devices in this access zone
                                }
                            }
                            else
                            {
                                return -3; // No devices in this access zone
                            }
                        }
                        else
                        {
                            return -2; // This access zone has no capacity set
                        }
                    }
                    else
                    {
                        return -1; // No access zone found with this code
                    }
                }
                else
                {
                    return -1; // No access zone found with this code
                }
            }
            else
            {
                return -1; // No access zone found with this code
            }
        }

        /// <summary>
        /// Returns the first table directly. A zone with no active device links gives an empty
        /// table, which the callers turn into -3.
        /// </summary>
        public System.Data.DataTable GetAllAccessZonesDevices(string idAccessZones)
        {
            return this.GetFromDB(string.Format("SET DATEFORMAT ymd SELECT [idAccessZonesDevices], [idAccessZones], [idDevices] FROM [AccessZonesDevices] WHERE deletedAt IS NULL AND [idAccessZones] = '{0}'", EscapeSqlLiteral(idAccessZones))).Tables[0];
        }

        /// <summary>
        /// Returns visitor movements on the given devices whose date equals that visitor's latest
        /// date for this movement type and whose direction is the one treated as inside. idDevices
        /// may be a bare or quoted comma list, as handled by ToSqlInList.
        /// </summary>
        public System.Data.DataTable GetVisitorsLastMoviment(string idDevices)
        {
            // The subquery takes the person's latest date among all of their movements of the
            // fixed movement type, not only those on the listed devices. The outer row must sit on
            // exactly that date, be on one of the devices and carry the fixed direction. So a
            // later movement of that type anywhere else, or with another direction, removes the
            // person from the result.
            string SQL = string.Format(
                @"SET DATEFORMAT ymd

            SELECT mv.date, mv.idVisitors, mv.movimentType, mv.device, mv.idMovimentsDirection, v.number

            FROM MovimentsVisitors mv, Visitors v

            WHERE mv.idVisitors = v.idVisitors
            AND mv.date = (SELECT MAX(m2.date) FROM MovimentsVisitors m2 WHERE m2.movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4' AND m2.idVisitors = mv.idVisitors)
            AND mv.device in ({0}) AND mv.idMovimentsDirection = '9e2bd17b-a423-48be-b412-8d1b898cd3df'

            ORDER BY mv.date DESC", ToSqlInList(idDevices));
            // Returns Tables[0] of the query result without a null or count check.
            return this.GetFromDB(SQL).Tables[0];
        }

        /// <summary>
        /// Employee counterpart of GetVisitorsLastMoviment: the same latest-date, device and
        /// direction filters, applied to Moviments joined to Employees, with isAccessMoviment added
        /// to the output.
        /// </summary>
        public System.Data.DataTable GetEmployeesLastMoviment(string idDevices)
        {
            string SQL = string.Format(
            @"SET DATEFORMAT ymd

            SELECT m.date, m.idEmployee, m.movimentType, m.device, m.idMovimentsDirection, m.isAccessMoviment, e.number

            FROM Moviments m, Employees e

            WHERE m.idEmployee = e.idEmployees
            AND m.date = (SELECT MAX(m2.date) FROM Moviments m2 WHERE m2.movimentType = '36fed3ea-aede-4fa4-b826-b2e647d372b4' AND m2.idEmployee = m.idEmployee)
            AND m.device in ({0}) AND m.idMovimentsDirection = '9e2bd17b-a423-48be-b412-8d1b898cd3df'

            ORDER BY m.date DESC", ToSqlInList(idDevices));
            // Returns Tables[0] of the query result without a null or count check.
            return this.GetFromDB(SQL).Tables[0];
        }

        /// <summary>
        /// Uses the same zone lookup, device list and return codes -1 to -4 as
        /// GetActualAccessZoneCapacity. Instead of counting the people found, it writes a new
        /// movement for each of them and returns 1.
        /// </summary>
        public int ResetAccessZoneCapacity(string code)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM AccessZones WHERE deletedAt IS NULL AND code = '{0}' ", EscapeSqlLiteral(code));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataTable dt = ds.Tables[0];
                        int maxCapacity = Convert.ToInt32(dt.Rows[0]["maxCapacity"]);
                        string idAccessZone = dt.Rows[0]["idAccessZones"].ToString();

                        if (maxCapacity > 0)
                        {
                            // Get All Devices
                            System.Data.DataTable dt_ad = GetAllAccessZonesDevices(idAccessZone);

                            // Get Visitors inside
                            string strDevices = "";
                            if (dt_ad != null)
                            {
                                if (dt_ad.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt_ad.Rows.Count; i++)
                                    {
                                        if (strDevices != "")
                                        {
                                            strDevices += ", ";
                                        }

                                        strDevices += string.Format("'{0}'", EscapeSqlLiteral(dt_ad.Rows[i]["idDevices"].ToString()));
                                    }

                                    System.Data.DataTable dt_vil = GetVisitorsLastMoviment(strDevices);

                                    // Get Employees inside
                                    System.Data.DataTable dt_emp = GetEmployeesLastMoviment(strDevices);

                                    // A null table from either query returns -4 before anything is
                                    // written, so visitors are never reset while employees are
                                    // skipped.
                                    if (dt_vil != null && dt_emp != null)
                                    {
                                        // Save data for visitors
                                        foreach (DataRow visRow in dt_vil.Rows)
                                        {
                                            // Each visitor gets a row with the current time, the
                                            // same movement type the queries search on, and a
                                            // direction id different from the one they match. Once
                                            // written, this row becomes the visitor's latest, so
                                            // the visitor no longer appears in
                                            // GetVisitorsLastMoviment, provided its timestamp is
                                            // later than the previous one. DateTime.Now is read
                                            // separately for each row.
                                            AddMovimentVisitors(DateTime.Now, visRow["idVisitors"].ToString(), "36fed3ea-aede-4fa4-b826-b2e647d372b4", "1b427d1e-48e0-43b4-b960-30020af78eaa", "", "", "f1bf845e-6b3b-4dfc-a383-1c2ed984b8fb", "d4a7affe-5bb3-421f-a164-9165291a737f", "", -1);
                                        }

                                        // Save data for employees
                                        foreach (DataRow empRow in dt_emp.Rows)
                                        {
                                            // Employees get the matching Moviments row with doorID
                                            // -1, isTimeMoviment false, isAccessMoviment true,
                                            // manualyClassified true, eventType -1 and workCode
                                            // "0". This takes them out of GetEmployeesLastMoviment
                                            // in the same way.
                                            AddEmployeeAccessMoviment(DateTime.Now, empRow["idEmployee"].ToString(), "36fed3ea-aede-4fa4-b826-b2e647d372b4", "1b427d1e-48e0-43b4-b960-30020af78eaa", "", "", "f1bf845e-6b3b-4dfc-a383-1c2ed984b8fb", "d4a7affe-5bb3-421f-a164-9165291a737f", -1, false, true, true, -1, "0");
                                        }

                                        // Returns 1 whatever the individual inserts returned,
                                        // because their results are not checked.
                                        return 1; // successfully updated
                                    }
                                    else
                                    {
                                        return -4; // An error occurred
                                    }
                                }
                                else
                                {
                                    return -3; // No devices in this access zone
                                }
                            }
                            else
                            {
                                return -3; // No devices in this access zone
                            }
                        }
                        else
                        {
                            return -2; // This access zone has no capacity set
                        }
                    }
                    else
                    {
                        return -1; // No access zone found with this code
                    }
                }
                else
                {
                    return -1; // No access zone found with this code
                }
            }
            else
            {
                return -1; // No access zone found with this code
            }
        }

        /// <summary>
        /// Inserts one visitor movement with a new key and returns ExecuteScalar's result. Before
        /// the insert, some incoming door and direction ids are rewritten to other fixed ids.
        /// </summary>
        public int AddMovimentVisitors(DateTime date, string idVisitors, string movimentType, string device, string photo, string infoString, string idDoor, string idMovimentsDirection, string cardNumber, int doorId)
        {
            // A door given as the literal "1" is replaced by a fixed door id.
            if (idDoor == "1")
            {
                idDoor = "f1bf845e-6b3b-4dfc-a383-1c2ed984b8fb";
            }

            // The three direction checks run in sequence. None of the replacement values equals a
            // value tested later, so at most one rewrite applies to any input.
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

            string idMovimentsVisitors = Guid.NewGuid().ToString();
            // IF NOT EXISTS skips the insert when a row already exists for this device, visitor
            // and date. The date is formatted to the second, so a second call for the same visitor
            // and device within the same second inserts nothing. Day, month and year are split
            // from the same date, and ignored is always written as 0.
            string SQL = string.Format(
            @"SET DATEFORMAT ymd 
            IF NOT EXISTS (SELECT * from MovimentsVisitors WHERE [device] = '{7}' AND idVisitors = '{5}' AND date = '{1}')
            INSERT INTO [MovimentsVisitors] (idMovimentsVisitos, date, day, month, year, idVisitors, movimentType, device, photo, ignored, infoString, idDoor, idMovimentsDirection, cardNumber, doorId) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', 0, '{9}','{10}','{11}', '{12}', '{13}') "
            , idMovimentsVisitors, Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), date.Day, date.Month, date.Year, EscapeSqlLiteral(idVisitors), EscapeSqlLiteral(movimentType), EscapeSqlLiteral(device), EscapeSqlLiteral(photo), EscapeSqlLiteral(infoString), EscapeSqlLiteral(idDoor), EscapeSqlLiteral(idMovimentsDirection), EscapeSqlLiteral(cardNumber), doorId);

            return this.ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Employee counterpart of AddMovimentVisitors with the same door and direction rewrites.
        /// Unlike the visitor version, it has no existence check, so repeated calls insert repeated
        /// rows.
        /// </summary>
        public int AddEmployeeAccessMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string infoString, string idDoor, string idMovimentsDirection, int doorID, bool isTimeMoviment, bool isAccessMoviment, bool manualyClassified, int eventType, string workCode)
        {
            if (idDoor == "1")
            {
                idDoor = "f1bf845e-6b3b-4dfc-a383-1c2ed984b8fb";
            }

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

            string idSiMoviment = Guid.NewGuid().ToString();
            // isTimeMoviment and isAccessMoviment are formatted with bool.ToString and land as
            // 'True' or 'False', while ignored and manualyClassified go through BoolToInt.
            // aprovmentLevel is fixed at '0' and idUser at a constant id. createdAt is the current
            // time, while date is the movement time passed in.
            string SQL = string.Format(
                 @"SET DATEFORMAT ymd INSERT INTO [Moviments] 
                 (idMoviments, date, day, month, year, idEmployee, movimentType, device, photo, ignored, infoString, idDoor,idMovimentsDirection, doorID, isTimeMoviment, isAccessMoviment, manualyClassified, aprovmentLevel, idUser, createdAt, eventType, workCode) 
                 VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '0', '4a4ba34f-3395-4544-843c-db227dd9c1fb', '{17}', '{18}', '{19}') "
                , idSiMoviment, Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), date.Day, date.Month, date.Year, EscapeSqlLiteral(idEmp), EscapeSqlLiteral(movimentType), EscapeSqlLiteral(device), EscapeSqlLiteral(photo), Conversions.BoolToInt(false), EscapeSqlLiteral(infoString), EscapeSqlLiteral(idDoor), EscapeSqlLiteral(idMovimentsDirection), doorID, isTimeMoviment, isAccessMoviment, Conversions.BoolToInt(manualyClassified), Conversions.DateTimeToString(DateTime.Now, "yyyy-MM-dd HH:mm:ss"), eventType, EscapeSqlLiteral(workCode));

            return this.ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Returns the active reasons sorted by name, or an empty table when there are none. Null
        /// comes back only when no DataSet or table is returned, and in that case the SQL is logged
        /// at info level before the error.
        /// </summary>
        public DataTable GetAllMovimentsReasons()
        {
            string SQL = @"SET DATEFORMAT ymd SELECT * FROM MovimentsReasons WHERE deletedAt IS NULL ORDER BY name ";

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error get MovimentsReasons", null);
            return null;
        }

        /// <summary>
        /// Has the same shape as GetAllMovimentsReasons, filtered by id. A missing or deleted id
        /// gives an empty table, not null, so callers must check the row count.
        /// </summary>
        public DataTable GetMovimentsReasonsById(string idMovimentsReasons)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM MovimentsReasons WHERE deletedAt IS NULL AND idMovimentsReasons = '{0}' ", EscapeSqlLiteral(idMovimentsReasons));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error get MovimentsReasons", null);
            return null;
        }

        /// <summary>
        /// Always returns 0, whatever ExecuteScalar reports.
        /// </summary>
        public int AddMovimentsReasons(string name)
        {
            string idMovimentsReason = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [MovimentsReasons] (idMovimentsReasons, name, createdAt) VALUES ('{0}', '{1}', '{2}');", idMovimentsReason, EscapeSqlLiteral(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(SQL, false, false, false);
            return 0;
        }

        /// <summary>
        /// There is no deletedAt filter, so a soft-deleted reason is renamed as well. Always
        /// returns 0.
        /// </summary>
        public int ChangeMovimentsReasons(string idMovimentsReasons, string name)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [MovimentsReasons] SET name = '{0}', updatedAt = '{2}' WHERE idMovimentsReasons = '{1}'", EscapeSqlLiteral(name), EscapeSqlLiteral(idMovimentsReasons), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(SQL, false, false, false);
            return 0;
        }

        /// <summary>
        /// Soft delete: because of the deletedAt IS NULL condition, a repeated call keeps the first
        /// deletion time. Always returns 0.
        /// </summary>
        public int DeleteMovimentsReasons(string idMovimentsReasons)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE MovimentsReasons SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idMovimentsReasons = '{0}'", EscapeSqlLiteral(idMovimentsReasons), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(SQL, false, false, false);
            return 0;
        }

        /// <summary>
        /// An empty string returns every active point, and any other value filters to that one id.
        /// Rows are ordered by number.
        /// </summary>
        public DataTable GetPatrolPoints(string idPatrolPoints)
        {
            string whereStr = "";
            if (idPatrolPoints != "")
            {
                whereStr = string.Format(" AND idPatrolPoints = '{0}' ", EscapeSqlLiteral(idPatrolPoints));
            }

            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM PatrolPoints WHERE deletedAt IS NULL {0} ORDER BY number ", whereStr);

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolPoints", null);
            return null;
        }

        /// <summary>
        /// Returns ExecuteScalar's result. The number column used for ordering is not set by this
        /// insert.
        /// </summary>
        public int AddPatrolPoints(string name, string card)
        {
            string idPatrolPoints = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolPoints] (idPatrolPoints, name, card, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idPatrolPoints, EscapeSqlLiteral(name), EscapeSqlLiteral(card), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Updates by key without a deletedAt filter, so it also changes soft-deleted points.
        /// </summary>
        public int ChangePatrolPoints(string idPatrolPoints, string name, string card)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [PatrolPoints] SET name = '{1}', card = '{2}', updatedAt = '{3}' WHERE idPatrolPoints = '{0}'; ", EscapeSqlLiteral(idPatrolPoints), EscapeSqlLiteral(name), EscapeSqlLiteral(card), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Marks only the point itself. Its PatrolRoutePoints links stay active, but
        /// GetPatrolRoutePoints still hides them because its join requires an active point.
        /// </summary>
        public int DeletePatrolPoints(string idPatrolPoints)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolPoints SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idPatrolPoints = '{0}'; ", EscapeSqlLiteral(idPatrolPoints), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Works like GetPatrolPoints over PatrolEvents: an empty string lists every active event,
        /// and any other value filters to one id.
        /// </summary>
        public DataTable GetPatrolEvents(string idPatrolEvents)
        {
            string whereStr = "";
            if (idPatrolEvents != "")
            {
                whereStr = string.Format(" AND idPatrolEvents = '{0}' ", EscapeSqlLiteral(idPatrolEvents));
            }

            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM PatrolEvents WHERE deletedAt IS NULL {0} ORDER BY number ", whereStr);

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolEvents", null);
            return null;
        }

        /// <summary>
        /// The local named idPatrolPoints holds the new PatrolEvents key.
        /// </summary>
        public int AddPatrolEvents(string name, string card)
        {
            string idPatrolPoints = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolEvents] (idPatrolEvents, name, card, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idPatrolPoints, EscapeSqlLiteral(name), EscapeSqlLiteral(card), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Updates by key without a deletedAt filter, so it also changes soft-deleted events.
        /// </summary>
        public int ChangePatrolEvents(string idPatrolEvents, string name, string card)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [PatrolEvents] SET name = '{1}', card = '{2}', updatedAt = '{3}' WHERE idPatrolEvents = '{0}'; ", EscapeSqlLiteral(idPatrolEvents), EscapeSqlLiteral(name), EscapeSqlLiteral(card), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Marks only the event; GetPatrolRouteEvents hides its links through the join on active
        /// events.
        /// </summary>
        public int DeletePatrolEvents(string idPatrolEvents)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolEvents SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idPatrolEvents = '{0}'; ", EscapeSqlLiteral(idPatrolEvents), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// An empty string lists every active route, and any other value filters to that one id.
        /// </summary>
        public DataTable GetPatrolRoute(string idPatrolRoute)
        {
            string whereStr = "";
            if (idPatrolRoute != "")
            {
                whereStr = string.Format(" AND idPatrolRoute = '{0}' ", EscapeSqlLiteral(idPatrolRoute));
            }

            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM PatrolRoute WHERE deletedAt IS NULL {0} ORDER BY number ", whereStr);

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// Returns the new key when ExecuteScalar returns zero or more, and otherwise the string
        /// "-1", so callers test for failure by comparing text.
        /// </summary>
        public string AddPatrolRoute(string name)
        {
            string idPatrolRoute = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolRoute] (idPatrolRoute, name, createdAt) VALUES ('{0}', '{1}', '{2}');", idPatrolRoute, EscapeSqlLiteral(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            if (ExecuteScalar(SQL, false, false, false) >= 0)
            {
                return idPatrolRoute;
            }
            return "-1";
        }

        public int ChangePatrolRoute(string idPatrolRoute, string name)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [PatrolRoute] SET name = '{1}', updatedAt = '{2}' WHERE idPatrolRoute = '{0}'; ", EscapeSqlLiteral(idPatrolRoute), EscapeSqlLiteral(name), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Does not touch the route's links; DeletePatrolRoutePointsByPatrolRoute and
        /// DeletePatrolRouteEventsByPatrolRoute must be called to mark those.
        /// </summary>
        public int DeletePatrolRoute(string idPatrolRoute)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolRoute SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idPatrolRoute = '{0}'; ", EscapeSqlLiteral(idPatrolRoute), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Lists the points on a route through its links. Both the link and the point must be
        /// active, and rows are ordered by point number.
        /// </summary>
        public DataTable GetPatrolRoutePoints(string idPatrolRoute)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT prp.idPatrolRoutePoints, prp.idPatrolRoute, pp.idPatrolPoints, pp.number, pp.name, pp.card FROM PatrolRoutePoints prp, PatrolPoints pp WHERE prp.deletedAt IS NULL AND pp.deletedAt IS NULL AND prp.idPatrolPoints = pp.idPatrolPoints AND idPatrolRoute = '{0}' ORDER BY number ", EscapeSqlLiteral(idPatrolRoute));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// No existing link is checked, so adding the same pair twice creates two links, and the
        /// point then appears twice in GetPatrolRoutePoints.
        /// </summary>
        public int AddPatrolRoutePoints(string idPatrolRoute, string idPatrolPoints)
        {
            string idPatrolRoutePoints = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolRoutePoints] (idPatrolRoutePoints, idPatrolRoute, idPatrolPoints, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idPatrolRoutePoints, EscapeSqlLiteral(idPatrolRoute), EscapeSqlLiteral(idPatrolPoints), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Removes one link by its own key, not by point or route.
        /// </summary>
        public int DeletePatrolRoutePoints(string idPatrolRoutePoints)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolRoutePoints SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idPatrolRoutePoints = '{0}'; ", EscapeSqlLiteral(idPatrolRoutePoints), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Soft-deletes every active point link of the route in one statement.
        /// </summary>
        public int DeletePatrolRoutePointsByPatrolRoute(string idPatrolRoute)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolRoutePoints SET deletedAt = '{1}' WHERE deletedAt IS NULL AND deletedAt IS NULL AND idPatrolRoute = '{0}'; ", EscapeSqlLiteral(idPatrolRoute), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Lists the events on a route through its links. Both the link and the event must be
        /// active, and rows are ordered by event number.
        /// </summary>
        public DataTable GetPatrolRouteEvents(string idPatrolRoute)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT pre.idPatrolRouteEvents, pre.idPatrolRoute, pe.idPatrolEvents, pe.number, pe.name, pe.card FROM PatrolRouteEvents pre, PatrolEvents pe WHERE pre.deletedAt IS NULL AND pe.deletedAt IS NULL AND pre.idPatrolEvents = pe.idPatrolEvents AND idPatrolRoute = '{0}' ORDER BY number ", EscapeSqlLiteral(idPatrolRoute));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// No existing link is checked, so repeated calls create duplicate event links.
        /// </summary>
        public int AddPatrolRouteEvents(string idPatrolRoute, string idPatrolEvents)
        {
            string idPatrolRouteEvents = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolRouteEvents] (idPatrolRouteEvents, idPatrolRoute, idPatrolEvents, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idPatrolRouteEvents, EscapeSqlLiteral(idPatrolRoute), EscapeSqlLiteral(idPatrolEvents), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Removes one event link by its own key, not by event or route.
        /// </summary>
        public int DeletePatrolRouteEvents(string idPatrolRouteEvents)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolRouteEvents SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idPatrolRouteEvents = '{0}'; ", EscapeSqlLiteral(idPatrolRouteEvents), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Soft-deletes every active event link of the route in one statement.
        /// </summary>
        public int DeletePatrolRouteEventsByPatrolRoute(string idPatrolRoute)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE PatrolRouteEvents SET deletedAt = '{1}' WHERE deletedAt IS NULL AND deletedAt IS NULL AND idPatrolRoute = '{0}'; ", EscapeSqlLiteral(idPatrolRoute), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Inner joins across five tables, so a log is hidden once its employee, point, event or
        /// route is soft-deleted. The employee list passes through ToSqlInList, and results run
        /// oldest first.
        /// </summary>
        public DataTable GetPatrolLogs(string listIdEmployees)
        {
            string SQL = string.Format(@"SET DATEFORMAT ymd 
            SELECT e.number, e.name, pp.name as pointName, pe.name as eventName, pr.name as routeName, pl.date

            FROM PatrolLogs pl, Employees e, PatrolPoints pp, PatrolEvents pe, PatrolRoute pr

            WHERE pl.deletedAt IS NULL AND e.deletedAt IS NULL AND pp.deletedAt IS NULL AND pe.deletedAt IS NULL AND pr.deletedAt IS NULL
            AND pl.idEmployees = e.idEmployees AND pl.idPatrolPoints = pp.idPatrolPoints AND pl.idPatrolEvents = pe.idPatrolEvents AND pl.idPatrolRoute = pr.idPatrolRoute
            AND pl.idEmployees IN ({0})

            ORDER BY pl.date", ToSqlInList(listIdEmployees));

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolLogs", null);
            return null;
        }

        /// <summary>
        /// Matches the employee and the exact second of the date. Callers decide whether a
        /// duplicate exists from the row count, because AddPatrolLogs does not check this itself
        /// and should be preceded by this call.
        /// </summary>
        public DataTable CheckDuplicatePatrolLogs(string idEmployees, DateTime date)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM PatrolLogs pl WHERE pl.deletedAt IS NULL AND pl.idEmployees = '{0}' AND pl.date = '{1}' ORDER BY pl.date ", EscapeSqlLiteral(idEmployees), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error CheckDuplicatePatrolLogs", null);
            return null;
        }

        /// <summary>
        /// date is the patrol time passed in, while createdAt is the time of the insert.
        /// </summary>
        public int AddPatrolLogs(string idEmployees, string idPatrolPoints, string idPatrolEvents, string idPatrolRoute, DateTime date)
        {
            string idPatrolLogs = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [PatrolLogs] (idPatrolLogs, idEmployees, idPatrolPoints, idPatrolEvents, idPatrolRoute, date, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}');", idPatrolLogs, EscapeSqlLiteral(idEmployees), EscapeSqlLiteral(idPatrolPoints), EscapeSqlLiteral(idPatrolEvents), EscapeSqlLiteral(idPatrolRoute), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// Reverse lookup: returns every active route link that references the given point, one row
        /// per link.
        /// </summary>
        public DataTable GetPatrolRoutePointsByIdPoint(string idPatrolPoints)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT prp.idPatrolRoutePoints, prp.idPatrolRoute, pp.idPatrolPoints, pp.number, pp.name, pp.card FROM PatrolRoutePoints prp, PatrolPoints pp WHERE prp.deletedAt IS NULL AND pp.deletedAt IS NULL AND prp.idPatrolPoints = pp.idPatrolPoints AND pp.idPatrolPoints = '{0}' ORDER BY number ", EscapeSqlLiteral(idPatrolPoints));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// Reverse lookup for events: returns every active route link that references the given
        /// event, with the prp and pp aliases applied to the event tables.
        /// </summary>
        public DataTable GetPatrolRouteEventsByIdEvent(string idPatrolEvents)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT prp.idPatrolRouteEvents, prp.idPatrolRoute, pp.idPatrolEvents, pp.number, pp.name, pp.card FROM PatrolRouteEvents prp, PatrolEvents pp WHERE prp.deletedAt IS NULL AND pp.deletedAt IS NULL AND prp.idPatrolEvents = pp.idPatrolEvents AND pp.idPatrolEvents = '{0}' ORDER BY number ", EscapeSqlLiteral(idPatrolEvents));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// Stores the request with passwordChanged 0. Returns the new key, or the string "-1" when
        /// ExecuteScalar returns a negative value.
        /// </summary>
        public string AddUsersPasswordRequestChange(string idUsers)
        {
            string idUsersPasswordRequestChange = Guid.NewGuid().ToString();
            string SQL = string.Format("SET DATEFORMAT ymd INSERT INTO [UsersPasswordRequestChange] (idUsersPasswordRequestChange, idUsers, passwordChanged, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');", idUsersPasswordRequestChange, EscapeSqlLiteral(idUsers), 0, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            if (ExecuteScalar(SQL, false, false, false) >= 0)
            {
                return idUsersPasswordRequestChange;
            }
            return "-1";
        }

        /// <summary>
        /// The flag is written as 1 or 0 through BoolToInt, and updatedAt is set to now. There is
        /// no deletedAt filter.
        /// </summary>
        public int UpdateUsersPasswordRequestChange(string idUsersPasswordRequestChange, bool passwordChanged)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE [UsersPasswordRequestChange] SET passwordChanged = '{1}', updatedAt = '{2}' WHERE idUsersPasswordRequestChange = '{0}';", EscapeSqlLiteral(idUsersPasswordRequestChange), Conversions.BoolToInt(passwordChanged), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(SQL, false, false, false);
        }

        /// <summary>
        /// A soft-deleted or unknown id gives an empty table. Null comes only from a missing
        /// DataSet or table.
        /// </summary>
        public DataTable GetUsersPasswordRequestChange(string idUsersPasswordRequestChange)
        {
            string SQL = string.Format("SET DATEFORMAT ymd SELECT * FROM UsersPasswordRequestChange WHERE deletedAt IS NULL AND idUsersPasswordRequestChange = '{0}' ", EscapeSqlLiteral(idUsersPasswordRequestChange));
            DataSet ds = GetFromDB(SQL);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(SQL);
            AppLog.Log.Error("Error GetPatrolRoute", null);
            return null;
        }

        /// <summary>
        /// Soft-deletes every active employee row of the given cloud service and always returns 0,
        /// whatever ExecuteScalar reports.
        /// </summary>
        public int DeleteCloudServiceEmployees(string idCloudService)
        {
            string SQL = string.Format("SET DATEFORMAT ymd UPDATE CloudServiceEmployees SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCloudService = '{0}'", EscapeSqlLiteral(idCloudService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(SQL, false, false, false);
            return 0;
        }
    }
}
