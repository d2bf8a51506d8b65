/*
 * Reads, inserts, updates and soft-deletes rows of the CostCenter table by building SQL text with
 * quotes doubled by EscapeSql and passing it to the inherited MainObject query helpers.
 * GetAllCostCenter narrows the list for non-admin users through the role and cost center lookups
 * of AuxTables. DeleteCostCenter first asks HasConstruction whether any live
 * ConstructionCostCenter row still points at the cost center. DBUtils keeps one SqlConnection per
 * thread: OpenConnection reuses it while it is open, otherwise opens the caller's connection with
 * retries and caches it, and ResetConnection clears that cache.
 */
using System;
using System.Data;
using track.infrastructure.logging;

namespace Data
{
    public class CostCenter : MainObject
    {
        /// <summary>
        /// Built in the constructor from the same connection string as this object, and used only
        /// by GetAllCostCenter.
        /// </summary>
        private readonly AuxTables aux;

        #region Costructor

        public CostCenter(string conn)
        {
            SetConnection(conn);
            aux = new AuxTables(conn);
        }

        #endregion

        #region Select

        public DataTable GetAllCostCenter(string idUser)
        {
            var isAdmin = false;

            var user = aux.GetUserRoles(idUser);

            // Only the first role row is compared, lowercased, with idRolesAdmin, so a user counts
            // as admin only when that first row is the admin role.
            if (user != null && user.Rows.Count > 0 &&
                user.Rows[0]["idRoles"].ToString().ToLower() == track.domain.AppIdentifiers.idRolesAdmin.ToString())
                isAdmin = true;

            // Rows with deletedAt set are excluded, and the trailing space lets a permission
            // filter or ORDER BY be appended.
            string query = "SET DATEFORMAT ymd SELECT idCostCenter, idParent, name, description, code FROM CostCenter WHERE deletedAt IS NULL ";

            if (!isAdmin)
            {
                // Get the cost center by user
                var userCostCenters = aux.getUsersCostCenter(idUser);
                if (userCostCenters != null && userCostCenters.Tables.Count > 0)
                {
                    // The query is replaced by whatever AddUserCostCenterPermissions builds from
                    // the user's cost center rows.
                    if (userCostCenters.Tables[0].Rows.Count > 0)
                        query = Parameters.AddUserCostCenterPermissions(query, userCostCenters.Tables[0], string.Empty);
                    else
                    {
                        // Does not have
                        DataTable emptyDb = new DataTable();
                        // The empty table carries the same five columns as the real query, so
                        // callers reading by column name still work, and a non-admin with no cost
                        // centers sees none rather than all.
                        emptyDb.Columns.Add("idCostCenter", typeof(string));
                        emptyDb.Columns.Add("idParent", typeof(string));
                        emptyDb.Columns.Add("name", typeof(string));
                        emptyDb.Columns.Add("description", typeof(string));
                        emptyDb.Columns.Add("code", typeof(string));
                        return emptyDb;
                    }
                }
                else
                {
                    // Returning null here, rather than an empty table, marks a failed lookup apart
                    // from a user with no permissions.
                    AppLog.Log.Error("Error finding allowed cost center for user: " + idUser + "!", null);
                    return null;
                }
            }

            // Appended after any permission filter so the ordering ends the statement.
            query += " ORDER BY Name";

            return GetFromDBDataTable(query, 0);
        }

        public DataTable GetAllCostCenterByID(string idCostCenter)
        {
            // Unlike GetAllCostCenter, the idCostCenter column itself is not selected.
            string query = string.Format("SET DATEFORMAT ymd SELECT idParent, name, description, code FROM CostCenter WHERE deletedAt IS NULL AND (idCostCenter ='{0}')", EscapeSql(idCostCenter));

            return GetFromDBDataTable(query, 0);
        }
        #endregion

        #region Update
        public string AddCostCenter(string idFather, string name, string description, string codigo)
        {
            // The key is made here so it can be returned without reading the row back.
            string id = Guid.NewGuid().ToString();
            string insert = string.Format("SET DATEFORMAT ymd INSERT INTO CostCenter (idCostCenter, idParent, name, description, code, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')  ", id, EscapeSql(idFather), EscapeSql(name), EscapeSql(description), EscapeSql(codigo), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            // A null or "0" parent marks a root: the insert built above is discarded for one that
            // leaves idParent out.
            if ((idFather == null) || (idFather == "0"))
            {
                insert = string.Format("SET DATEFORMAT ymd INSERT INTO CostCenter (idCostCenter, name, description, code, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}') ", id, EscapeSql(name), EscapeSql(description), EscapeSql(codigo), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            }

            // Success is any ExecuteScalar result of zero or more; otherwise the string "-1" comes
            // back instead of an id.
            if (ExecuteScalar(insert, false, false, false) >= 0)
            {
                return id;
            }

            return "-1";
        }

        public int ChangeCostCenter(string id, string idFather, string name, string description, string codigo)
        {
            try
            {
                // A root parent becomes the unquoted literal NULL, any other one a quoted escaped
                // id: "0" gives idParent =NULL, ab'c gives idParent ='ab''c'.
                string parent = ((idFather == null) || (idFather == "0")) ? "NULL" : "'" + EscapeSql(idFather) + "'";
                // The placeholders are out of order: {3} is the id in WHERE, {4} the code and {5}
                // the update time.
                string update = string.Format("SET DATEFORMAT ymd UPDATE CostCenter SET idParent ={0}, name = '{1}', description = '{2}', code = '{4}', updatedAt = '{5}' WHERE idCostCenter = '{3}'", parent, EscapeSql(name), EscapeSql(description), EscapeSql(id), EscapeSql(codigo), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

                // The result is ignored, so only an exception turns the return value into -3.
                ExecuteScalar(update, false, false, false);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error change cost center!", ex);
                return -3;
            }

            return 0;
        }

        public int DeleteCostCenter(string idCostCenter)
        {
            // HasConstruction gives "0" when nothing is linked, the id when linked and "-1" on
            // error, so a failed check also blocks deletion with -1.
            string hasIt = HasConstruction(idCostCenter);

            if (hasIt != "0")
            {
                return -1;
            }

            // A soft delete: deletedAt IS NULL keeps the first deletion time when the same id is
            // deleted again.
            string update = string.Format("SET DATEFORMAT ymd UPDATE CostCenter SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCostCenter ='{0}'", EscapeSql(idCostCenter), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(update, false, false, false);

            return 0;
        }
        
        public string HasConstruction(string idCostCenter)
        {
            // This string is only logged on failure; the actual lookup runs through
            // GetAllCostCenterConstruction.
            string select = string.Format("SELECT idCostCenter From ConstructionCostCenter WHERE deletedAt IS NULL AND idCostCenter='{0}'", idCostCenter);
            try
            {
                DataTable colab = GetAllCostCenterConstruction(idCostCenter);

                if (colab != null)
                {
                    if (colab.Rows.Count != 0)
                    {
                        // The table is disposed on both the linked and the unlinked path before
                        // returning.
                        colab.Dispose();

                        return idCostCenter;
                    }

                    colab.Dispose();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(select);
                AppLog.Log.Error("Error del cost center id(" + idCostCenter + ")!", ex);

                return "-1";
            }

            return "0";
        }

        /// <summary>
        /// Only the row count of this result is used, by HasConstruction.
        /// </summary>
        public DataTable GetAllCostCenterConstruction(string idCostCenter)
        {
            string query = string.Format("SET DATEFORMAT ymd SELECT idCostCenter From ConstructionCostCenter WHERE deletedAt IS NULL AND idCostCenter ='{0}'", EscapeSql(idCostCenter));

            return GetFromDBDataTable(query, 0);
        }
        #endregion

        #region Other

        public string GetCentroCustoName(string id)
        {
            string query = string.Format("SELECT name FROM CostCenter WHERE deletedAt IS NULL AND idCostCenter = '{0}'", EscapeSql(id));

            DataSet dataSet = GetFromDB(query);

            DataTable dt = dataSet.Tables[0];

            // Returns an empty string when no live row has that id.
            if (dt != null && dt.Rows.Count != 0)
            {
                return Convert.ToString(dt.Rows[0]["name"]);
            }

            return string.Empty;
        }

        public DataTable GetCostCenterByName(string name)
        {
            string query = string.Format("SELECT * FROM CostCenter WHERE deletedAt IS NULL AND name = '{0}'", EscapeSql(name));
            var ds = GetFromDB(query);
            // Null comes back when no table was returned, and an empty table when nothing matches,
            // so callers must check both.
            if(ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }    

            return null;
        }

        public DataTable GetCostCenterByCode(string code)
        {
            string query = string.Format("SELECT * FROM CostCenter WHERE deletedAt IS NULL AND code = '{0}'", EscapeSql(code));
            var ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }

            return null;
        }

        private static string EscapeSql(string value)
        {
            // Doubling single quotes keeps a value inside its '...' literal, e.g. O'Neil becomes
            // O''Neil; null passes through, and string.Format renders it as nothing.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion


    }

    public class DBUtils
    {
        /// <summary>
        /// Caps the open attempts in OpenConnection; being public static, a change applies to every
        /// later call.
        /// </summary>
        public static int MaxTentativas = 3;

        /// <summary>
        /// ThreadStatic gives each thread its own cached connection, null on a thread that has not
        /// yet cached one.
        /// </summary>
        [ThreadStatic]
        private static System.Data.SqlClient.SqlConnection _connection;

        /// <summary>
        /// Clears only the current thread's cache without closing anything; result is never
        /// changed, so the method returns true.
        /// </summary>
        public static bool ResetConnection()
        {
            bool result = true;

            try
            {
                _connection = null;
            }
            catch (Exception ex)
            {
                AppLog.Log.Debug(ex.Message);
            }

            return result;
        }

        public static bool OpenConnection(ref System.Data.SqlClient.SqlConnection pConnection)
        {
            var isConnected = false;

            try
            {
                // A cached open connection wins: it is handed back through pConnection and the
                // caller's own object is left untouched.
                if (_connection == null || (_connection != null && _connection.State != System.Data.ConnectionState.Open))
                {
                    int iTentativas = 0;

                    // With MaxTentativas at 3, up to three opens are tried with a 500 ms pause
                    // after each failure. If pConnection is already open the loop is skipped, true
                    // is returned, and nothing is cached.
                    while (pConnection.State != System.Data.ConnectionState.Open && iTentativas < MaxTentativas)
                    {
                        iTentativas++;

                        try
                        {
                            pConnection.Open();

                            // Caching happens only after a successful Open, so later calls on this
                            // thread reuse this connection.
                            _connection = pConnection;
                            AppLog.Log.Debug("Devolver connection");
                        }
                        catch (Exception ex)
                        {
                            System.Threading.Thread.Sleep(500);

                            AppLog.Log.Error("OpenConnection: " + ex.Message, ex);
                        }
                    }

                    if (pConnection.State == System.Data.ConnectionState.Open)
                    {
                        isConnected = true;
                    }
                }
                else
                {
                    isConnected = true;
                    pConnection = _connection;
                    AppLog.Log.Debug("Devolver connection");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("OpenConnection global: " + ex.Message, ex);

                // Failures outside the per-attempt catch, such as a null pConnection, are logged
                // and thrown on to the caller.
                throw ex;
            }

            return isConnected;
        }

        public static void CloseConnection(System.Data.SqlClient.SqlConnection objConnection)
        {
            try
            {
                AppLog.Log.Debug("CloseConnection");
                // The cache is not cleared, but a closed cached connection is no longer Open, so
                // the next OpenConnection opens the caller's connection instead. Close errors are
                // logged and swallowed.
                objConnection.Close();
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Error close connection: " + e.Message, e);
            }
        }
    }
}
