/*
 * Stores and reads construction records and the employee and device links attached to them, in the
 * Constructions, ConstructionEmployees and ConstructionDevices tables. Each method builds a T-SQL
 * statement as formatted text and sends it through helpers inherited from MainObject. Each new
 * construction gets a GUID string key, but NewOrUpdateConstruction works from the integer number:
 * ConfirmConstructionData refuses duplicate inserts by number, and updates find their row by
 * number. No method here issues DELETE; the Del methods stamp deletedAt, and every SELECT filters
 * on deletedAt IS NULL.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public class Constructions : MainObject
    {
        /// <summary>
        /// Hands the connection string to the base class before any statement in this class is
        /// built or sent.
        /// </summary>
        public Constructions(string conn)
        {
            this.SetConnection(conn);
        }

        /// <summary>
        /// Doubles each single quote so a value cannot end its quoted SQL literal early, e.g.
        /// O'Neil becomes O''Neil. A null stays null, and string.Format then writes it as an empty
        /// string, giving ''.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the new row's id after a successful insert, and "0" after a successful update.
        /// On insert it returns "-2" for a duplicate number or any exception, and "-1" when the
        /// read-back has no table. On update it returns "-3" for any exception.
        /// </summary>
        public string NewOrUpdateConstruction(bool insert, int number, string name, string place, DateTime beginDate, DateTime endDate, bool active, string idCostCenter, string idDepartment)
        {
            if (insert)
            {
                try
                {
                    // Only a positive count blocks the insert; a -1 from a failed lookup lets the
                    // insert go ahead.
                    if (ConfirmConstructionData(number) > 0)
                    {
                        AppLog.Log.Info("Insert Construction : Já existe uma construção com o mesmo nr!  - construção (" + name + ") nr " + number);
                        return "-2";
                    }

                    // The key is created here rather than by the database, and it is then read
                    // back by number below.
                    string guid = Guid.NewGuid().ToString();
                    // The bool active is written as "True" or "False", which is the text the
                    // active = 'True' filters in the read methods compare against. SET DATEFORMAT
                    // ymd makes the server read the yyyy-MM-dd HH:mm:ss strings in year-month-day
                    // order.
                    string insertStr = string.Format("SET DATEFORMAT ymd INSERT INTO Constructions (idConstructions, number, name, place, beginDate, endDate, active, idCostCenter, idDepartment, createdAt) " +
                                                     "VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}', '{9}')",
                        guid, number, SqlEscape(name), SqlEscape(place), Conversions.DateTimeToString(beginDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), active, SqlEscape(idCostCenter), SqlEscape(idDepartment), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
                    this.ExecuteScalar(insertStr);

                    // Among rows with this number, the descending sort on the GUID text puts the
                    // largest id first, and that first row's id is returned.
                    string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructions FROM Constructions WHERE deletedAt IS NULL AND number ='{0}' ORDER BY idConstructions DESC", number);
                    DataSet ds = this.GetFromDB(selectStr);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            DataRow data = ds.Tables[0].Rows[0];
                            return data[0].ToString();
                        }
                        else
                        {
                            AppLog.Log.Error("Error select construction id!");
                            return "-1";
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error add new construction!", ex);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // The row to update is found by number and the same number is written back.
                    // This branch can change every field except the number. If no row matches,
                    // Rows[0] throws and the catch returns "-3".
                    string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructions FROM Constructions WHERE deletedAt IS NULL AND number ='{0}'", number);
                    DataSet ds = GetFromDB(selectStr);
                    DataTable table = ds.Tables[0];
                    string id = table.Rows[0][0].ToString();

                    // The placeholders are out of order: {8} is the looked-up id used in WHERE,
                    // and {9} is the updatedAt timestamp.
                    string updateStr = string.Format("SET DATEFORMAT ymd UPDATE Constructions SET number ='{0}', name = '{1}', place = '{2}', beginDate = '{3}', endDate = '{4}', active = '{5}', idCostCenter ='{6}', idDepartment ='{7}', updatedAt = '{9}' WHERE idConstructions ='{8}'",
                        number, SqlEscape(name), SqlEscape(place), Conversions.DateTimeToString(beginDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), active, SqlEscape(idCostCenter), SqlEscape(idDepartment), SqlEscape(id), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
                    this.ExecuteScalar(updateStr);
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error change construction!", ex);
                    return "-3";
                }
            }
            return "0";
        }

        /// <summary>
        /// Returns how many non-deleted constructions use this number, or -1 if GetFromDB returned
        /// null.
        /// </summary>
        public int ConfirmConstructionData(int number)
        {
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructions FROM Constructions WHERE deletedAt IS NULL AND number ='{0}'", number);
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                DataTable table = ds.Tables[0];
                AppLog.Log.Info(table.Rows.Count.ToString());
                return table.Rows.Count;
            }
            else
            {
                AppLog.Log.Info(selectStr);
                AppLog.Log.Error("Error checking if exist equal employee number!");
                return -1;
            }
        }

        public DataTable GetAllConstructions(bool active)
        {
            string UpdateStr;

            // With active false, all non-deleted constructions are returned whatever their active
            // flag; with true, only rows whose active is 'True'.
            if (!active)
            {
                UpdateStr = "SET DATEFORMAT ymd SELECT idConstructions, number, name, place, beginDate, endDate, active, idCostCenter, idDepartment FROM Constructions WHERE deletedAt IS NULL ";
            }
            else
            {
                UpdateStr = "SET DATEFORMAT ymd SELECT idConstructions,number,name,place,beginDate,endDate,active, idCostCenter, idDepartment FROM Constructions WHERE deletedAt IS NULL AND active ='True'";
            }

            return this.GetFromDBDataTable(UpdateStr, 0);
        }

        public DataTable GetConstructionsName(string name, bool active)
        {
            // Unlike GetAllConstructions, active is always used as a filter here, so false returns
            // only inactive rows with this exact name.
            string UpdateStr = string.Format("SET DATEFORMAT ymd SELECT idConstructions,number,name,place,beginDate,endDate,active, idCostCenter, idDepartment FROM Constructions WHERE deletedAt IS NULL AND name = '{0}' AND active = '{1}' ORDER BY idConstructions DESC", SqlEscape(name), active);
            return this.GetFromDBDataTable(UpdateStr, 0);
        }

        public DataTable GetConstructionsByID(string id)
        {
            string UpdateStr = string.Format("SET DATEFORMAT ymd SELECT idConstructions,number,name,place,beginDate,endDate,active,idCostCenter, idDepartment FROM Constructions WHERE deletedAt IS NULL AND idConstructions ='{0}'", SqlEscape(id));
            return this.GetFromDBDataTable(UpdateStr, 0);
        }

        public int closeConstruction(string idConstruction)
        {
            // Closes a construction by clearing active and setting both endDate and updatedAt to
            // the current time. The result is 0 whatever the update affected.
            string UpdateStr = string.Format("SET DATEFORMAT ymd UPDATE Constructions SET active = '{0}', endDate = '{1}', updatedAt = '{3}' WHERE idConstructions ='{2}'",
                    Conversions.BoolToInt(false), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), SqlEscape(idConstruction), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(UpdateStr);
            return 0;
        }

        public int AddConstructionsEmployees(string idConstruction, string idEmployees)
        {
            string guid = Guid.NewGuid().ToString();
            // There is no duplicate check, so two calls with the same pair create two link rows
            // with different keys.
            string insertStr = string.Format("SET DATEFORMAT ymd INSERT INTO ConstructionEmployees (idConstructionEmployees, idConstructions, idEmployees, createdAt) " +
                                                "VALUES ('{0}','{1}','{2}', '{3}')",
                   guid, SqlEscape(idConstruction), SqlEscape(idEmployees), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(insertStr);
            return 0;
        }

        public int DelConstructionsEmployees(string idConstruction)
        {
            // Soft-deletes every current employee link of the construction at once. The deletedAt
            // IS NULL condition keeps the earlier timestamp on links that were already removed.
            string updateStr = string.Format("SET DATEFORMAT ymd UPDATE ConstructionEmployees SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idConstructions ='{0}'",
                SqlEscape(idConstruction), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(updateStr);
            return 0;
        }

        public DataSet GetConstructionsEmployeesByIdConstructions(string idConstruction)
        {
            // Returns the DataSet only when GetFromDB gave at least one table. Otherwise it logs
            // the query and returns null, so callers must check for null. An empty table still
            // counts as a result.
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructionEmployees, idConstructions, idEmployees FROM ConstructionEmployees WHERE deletedAt IS NULL AND idConstructions ='{0}'", SqlEscape(idConstruction));
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(selectStr);
            AppLog.Log.Error("GetConstructionsEmployeesByIdConstructions!");
            return null;
        }

        public int DelConstructionsDevices(string idConstruction)
        {
            // Soft-deletes every current device link of the construction, the same way
            // DelConstructionsEmployees does for employees.
            string updateStr = string.Format("SET DATEFORMAT ymd UPDATE ConstructionDevices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idConstructions ='{0}'",
                SqlEscape(idConstruction), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(updateStr);
            return 0;
        }

        public int AddConstructionsDevices(string idConstruction, string idDevices, DateTime beginDate, DateTime endDate)
        {
            string guid = Guid.NewGuid().ToString();
            // Each device link carries its own beginDate and endDate period.
            // GetConstructionsEmployeesByDate and getConstructionDevicesByIdDevices read these
            // periods.
            string insertStr = string.Format("SET DATEFORMAT ymd INSERT INTO ConstructionDevices (idConstructionDevices, idConstructions, idDevices, beginDate, endDate, createdAt) " +
                                                "VALUES ('{0}','{1}', '{2}', '{3}', '{4}', '{5}')",
                           guid, SqlEscape(idConstruction), SqlEscape(idDevices), Conversions.DateTimeToString(beginDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(insertStr);
            return 0;
        }

        /// <summary>
        /// Despite its name, this overload reads ConstructionDevices and returns the current link
        /// rows for one construction and device pair, or null as in the one-argument version.
        /// </summary>
        public DataSet GetConstructionsEmployeesByIdConstructions(string idConstruction, string idDevices)
        {
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructionDevices, idConstructions, idDevices, beginDate, endDate FROM ConstructionDevices WHERE deletedAt IS NULL AND idConstructions ='{0}' AND idDevices ='{1}'", SqlEscape(idConstruction), SqlEscape(idDevices));
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(selectStr);
            AppLog.Log.Error("GetConstructionsEmployeesByIdConstructions!");
            return null;
        }

        public DataSet GetConstructionsEmployeesByDate(DateTime bDate, DateTime eDate, DateTime beginDate, DateTime endDate, string idDevices)
        {
            // The bracketed test holds when the periods bDate–eDate and beginDate–endDate overlap,
            // because an endpoint of one lies inside the other. For example, 10:00–12:00 against
            // 11:00–13:00 matches, since 11:00 lies between 10:00 and 12:00. Both sides are quoted
            // literals, so they compare as text. The fixed-width yyyy-MM-dd HH:mm:ss format makes
            // that text order follow time order.
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructionDevices, idConstructions, idDevices, beginDate, endDate FROM ConstructionDevices WHERE deletedAt IS NULL AND ('{0}' BETWEEN '{2}' AND '{3}' OR '{1}' BETWEEN '{2}' AND '{3}' OR '{2}' BETWEEN '{0}' AND '{1}' OR '{3}' BETWEEN '{0}' AND '{1}') AND idDevices ='{4}'",
                Conversions.DateTimeToString(bDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(eDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(beginDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), SqlEscape(idDevices));
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(selectStr);
            AppLog.Log.Error("GetConstructionsEmployeesByDate!");
            return null;
        }

        public DataSet getConstructionDevicesByIdDevices(string idDevices)
        {
            // Returns only the periods for one device across all constructions, with no ids, e.g.
            // for checking whether a new period collides with an existing one.
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT beginDate, endDate FROM ConstructionDevices WHERE deletedAt IS NULL AND idDevices ='{0}'",
                SqlEscape(idDevices));
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(selectStr);
            AppLog.Log.Error("GetConstructionsEmployeesByDate!");
            return null;
        }

        public DataSet getConstructionDevicesByIdConstructions(string idConstructions)
        {
            // Returns all current device links of one construction with their periods, or null
            // after logging when no table comes back.
            string selectStr = string.Format("SET DATEFORMAT ymd SELECT idConstructionDevices, idConstructions, idDevices, beginDate, endDate FROM ConstructionDevices WHERE deletedAt IS NULL AND idConstructions ='{0}'",
                 SqlEscape(idConstructions));
            DataSet ds = this.GetFromDB(selectStr);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(selectStr);
            AppLog.Log.Error("GetConstructionsEmployeesByDate!");
            return null;
        }
    }
}
