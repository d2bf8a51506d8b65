/*
 * Builds SQL text for production records, unfinished production trees, news, holidays and
 * scheduled cloud services, and runs it through the base-class helpers GetFromDB,
 * GetFromDBDataTable and ExecuteScalar. String arguments go through SqlEscape, comma-separated id
 * lists through SqlQuotedList, and dates are written as yyyy-MM-dd HH:mm:ss text, with most
 * statements starting with SET DATEFORMAT ymd so the server reads those literals year-first.
 * Deletes are soft: they stamp deletedAt, and the readers skip rows where it is set. Services
 * follow a cycle: AddOrUpdateService stores a computed nextRun, GetServicesToRun picks the
 * services that are due, and UpdateServiceLastRun and UpdateServiceNextRun record each run so the
 * service leaves the due set.
 */
using System;
using System.Data;

namespace Data
{
    public partial class AuxTables:MainObject
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// O'Neil becomes O''Neil. A null input returns null, which string.Format writes as an
        /// empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated text into a list of quoted, escaped literals for an IN (...)
        /// clause; for example "a, 'b'" becomes "'a', 'b'". A null or empty input yields a single
        /// empty literal ''. No item can itself contain a comma, because the split happens before
        /// any quoting.
        /// </summary>
        private static string SqlQuotedList(string values)
        {
            string[] items = (values ?? "").Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Spaces and then surrounding single quotes are trimmed before escaping, so input
                // that the caller already quoted does not end up quoted twice.
                items[i] = "'" + SqlEscape(items[i].Trim().Trim('\'')) + "'";
            }
            return string.Join(", ", items);
        }

        public DataSet getTaskManagementProductionById(string idTaskManagementProduction)
        {
            DataSet resultado;
            // The id is escaped and placed in quotes. A DataSet whose table has no rows still
            // counts as success below; only a null result or one with no tables is logged and
            // turned into null.
            string sqlSelect = string.Format("SET dateformat ymd SELECT * FROM TaskManagementProduction WHERE idTaskManagementProduction = '{0}' AND deletedAt IS NULL ", SqlEscape(idTaskManagementProduction));
            resultado = GetFromDB(sqlSelect);
            // Every reader in this file that returns a DataSet uses this test: an empty result
            // table is a valid answer, and null means the query itself gave nothing back.
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProduction!");
            return null;
        }

        public DataSet getTaskManagementProductionByDate(DateTime startDate, DateTime endDate)
        {
            DataSet resultado;
            // BETWEEN includes both ends and compares full timestamps. An endDate at 00:00:00
            // therefore leaves out rows that started later on that same day.
            string sqlSelect = string.Format("SET dateformat ymd SELECT * FROM TaskManagementProduction WHERE deletedAt IS NULL AND startDate BETWEEN '{0}' AND '{1}' ", track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProduction!");
            return null;
        }

        public DataSet getTaskManagementProductionByDateAndIdEmployees(DateTime startDate, DateTime endDate, string idEmployees)
        {
            // The list is quoted once here because the same text fills both IN ({2}) clauses of
            // the query below.
            idEmployees = SqlQuotedList(idEmployees);

            DataSet resultado;
            // Production rows, joined to their task, employee and unit names, are combined with
            // complaint rows that have the same shape. Complaint rows fill the production-only
            // columns with constants, use the complaint date as both start and end, put the
            // complaint value in packageHours, and set countToPackageHours to 1. UNION (not UNION
            // ALL) drops rows that are identical across the whole combined result. The ORDER BY
            // applies to the merged set.
            string sqlSelect = string.Format(@"SET dateformat ymd SELECT tmp.idTaskManagementProduction, tmp.idTaskManagement, tmp.idTaskManagementUnits, tmp.idEmployees, tmp.startDate, tmp.endDate, tmp.quantity, tmp.waste,
            tm.name as taskManagementName, e.name, e.number, tmu.name as taskManagementUnitsName, tmp.average, tmp.numberMinutes, tmp.indexProduction, tmp.packageHours, tm.taskManagementIndexType, tm.taskManagementIndexValue, tmp.countToPackageHours, tmp.observations
            FROM TaskManagementProduction tmp, TaskManagement tm, Employees e, TaskManagementUnits tmu
            WHERE tmp.deletedAt IS NULL AND tmp.startDate BETWEEN '{0}' AND '{1}' AND tmp.idEmployees IN ({2})
            AND tmp.idTaskManagement = tm.idTaskManagement AND tmp.idTaskManagementUnits = tmu.idTaskManagementUnits AND tmp.idEmployees = e.idEmployees

            UNION

            SELECT '00000000-0000-0000-0000-000000000000' as idTaskManagementProduction, '00000000-0000-0000-0000-000000000000' as idTaskManagement, 
            '00000000-0000-0000-0000-000000000000' as idTaskManagementUnits, e.idEmployees, ec.[date] as startDate,  ec.[date] as endDate, '0' as quantity, '0' as waste,
            'Reclamação' as taskManagementName, e.name, e.number, '' as taskManagementUnitsName, '0' as average,  '0' as numberMinutes, '0' as indexProduction, ec.value as packageHours, 
            '0' as taskManagementIndexType, '0' as taskManagementIndexValue, 1, ''
            FROM EmployeesComplaints ec, Employees e
            WHERE ec.deletedAt IS NULL AND e.deletedAt IS NULL AND ec.date BETWEEN '{0}' AND '{1}' AND ec.idEmployees IN ({2})
            AND ec.idEmployees = e.idEmployees

            ORDER BY tmp.startDate, tmp.endDate, e.number ", track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), idEmployees);
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProduction!");
            return null;
        }

        /// <summary>
        /// Lists task definitions with their profile and cost center names, narrowed by up to three
        /// optional AND filters. Because the filters are added together, a cost center list and a
        /// user restriction both apply at once, and the result is their intersection.
        /// </summary>
        public DataSet getAllTaskManagement(string listCostCenter, bool showDisable, string idUser)
        {
            string strCostCenter = "";
            string strActive = "";
            // An empty or null listCostCenter adds no cost center filter.
            if (!String.IsNullOrEmpty(listCostCenter)) { strCostCenter = string.Format("AND tm.idCostCenter IN ({0})", SqlQuotedList(listCostCenter)); }
            // When showDisable is false, only rows with active = 1 are kept; when it is true,
            // inactive tasks are included too.
            if (!showDisable) { strActive = "AND active = 1"; }

            string strUserFilterCostCenter = "";
            // When no idUser is given, the user-based restriction is skipped entirely and every
            // cost center is visible.
            if (!String.IsNullOrEmpty(idUser))
            {
                bool isAdmin = false;
                DataTable userRole = GetUserRoles(idUser);
                // Only the first role row is checked. Its idRoles is lower-cased and compared with
                // the string form of AppIdentifiers.idRolesAdmin.
                if ((userRole != null) && (userRole.Rows.Count > 0) && (userRole.Rows[0]["idRoles"].ToString().ToLower() == track.domain.AppIdentifiers.idRolesAdmin.ToString()))
                {
                    isAdmin = true;
                }

                if (!isAdmin)
                {
                    // A user who is not an admin sees only tasks from a fixed cost center id plus
                    // the cost centers returned for that user.
                    DataSet userCostCenter = getUsersCostCenter(idUser);
                    // This fixed id is always in the list, so even a user with no cost centers of
                    // their own still matches tasks from that one cost center.
                    string estaticCostCenters = "'623e6c22-5f51-469d-851e-818b95d5bf32'";
                    if ((userCostCenter.Tables.Count > 0) && (userCostCenter.Tables[0].Rows.Count > 0))
                    {
                        for (int i = 0; i < userCostCenter.Tables[0].Rows.Count; i++)
                        {
                            estaticCostCenters += string.Format(", '{0}'", userCostCenter.Tables[0].Rows[i]["idCostCenter"]);
                        }
                    }
                    // The built list goes into the third filter slot of the query.
                    strUserFilterCostCenter = string.Format("AND tm.idCostCenter IN ({0})", estaticCostCenters);
                }
            }

            DataSet resultado;
            string sqlSelect = string.Format(@"SET DATEFORMAT ymd 
            SELECT tm.[idTaskManagement], tm.[code], tm.[name], tm.[idTaskManagementProfile], tm.active, tmp.name as profile, tm.barcodeNumber, tm.idTaskManagementUnits, tm.minNumberEmployees, tm.idParent, 
            tm.maxNumberEmployees, tm.taskManagementIndexType, tm.taskManagementIndexValue, tm.idCostCenter, cc.name as costCenter, tm.nameDevice, tm.observations, tm.expectedHours, (tm.[code] + ' - ' + tm.[name]) as codeName
            FROM TaskManagement tm, TaskManagementProfile tmp, CostCenter cc 
            WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile AND cc.idCostCenter = tm.idCostCenter 
            {0}
            {1}
            {2}
            ORDER BY tm.code ", strCostCenter, strActive, strUserFilterCostCenter);
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) 
            { 
                if (resultado.Tables.Count > 0) 
                {
                    return resultado;
                } 
            }
            // On failure only the SQL is logged, with no error entry, and null is returned.
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            return null;
        }

        /// <summary>
        /// Returns the total packageHours of an employee list from a fixed lower bound up to date,
        /// adding production hours and complaint values together.
        /// </summary>
        public double getTaskManagementProductionAccumulatedByDateAndIdEmployees(DateTime date, string idEmployees)
        {
            DataSet resultado;
            // Each half yields one SUM row. UNION ALL keeps both rows even when the two sums are
            // equal, whereas UNION would merge them into one. The code below reads row 0 as
            // productions and row 1 as complaints.
            string sqlSelect = string.Format(@"SET dateformat ymd 
            SELECT SUM(tmp.packageHours) as packageHours
            FROM TaskManagementProduction tmp, TaskManagement tm, Employees e, TaskManagementUnits tmu
            WHERE tmp.deletedAt IS NULL AND tmp.startDate BETWEEN '2000-01-01' AND '{0}' AND tmp.idEmployees IN ({1})
            AND tmp.idTaskManagement = tm.idTaskManagement AND tmp.idTaskManagementUnits = tmu.idTaskManagementUnits AND tmp.idEmployees = e.idEmployees

            UNION ALL

            SELECT SUM(ec.value) as packageHours
            FROM EmployeesComplaints ec, Employees e
            WHERE ec.deletedAt IS NULL AND e.deletedAt IS NULL AND ec.date BETWEEN '2000-01-01' AND '{0}' AND ec.idEmployees IN ({1})
            AND ec.idEmployees = e.idEmployees", track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), SqlQuotedList(idEmployees));
            resultado = GetFromDB(sqlSelect);
            if (resultado != null)
            {
                if (resultado.Tables.Count > 0)
                {
                    double productions = 0;
                    double complaints = 0;

                    if (resultado.Tables[0].Rows.Count > 0)
                    {
                        try
                        {
                            // A SUM over no matching rows comes back as NULL, whose ToString is
                            // empty. The empty case is skipped, so that part stays 0 instead of
                            // being converted.
                            if (resultado.Tables[0].Rows[0][0].ToString() != "")
                            {
                                productions = track.domain.Helpers.Conversions.GetDouble(resultado.Tables[0].Rows[0][0]);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A conversion failure is logged, and productions keeps its value of
                            // 0, so the total still includes the complaints.
                            track.infrastructure.logging.AppLog.Log.Error("", ex);
                        }
                    }

                    // The second row exists only when the first row is also present; its
                    // conversion is guarded in the same way as the first.
                    if (resultado.Tables[0].Rows.Count > 1)
                    {
                        try
                        {
                            if (resultado.Tables[0].Rows[1][0].ToString() != "")
                            {
                                complaints = track.domain.Helpers.Conversions.GetDouble(resultado.Tables[0].Rows[1][0]);
                            }
                        }
                        catch (Exception ex)
                        {
                            track.infrastructure.logging.AppLog.Log.Error("", ex);
                        }
                    }

                    // For example, 12.5 production hours and 3 complaint hours return 15.5.
                    return productions + complaints;
                }
            }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProduction!");
            // A query failure also returns 0, which callers cannot tell apart from an employee who
            // has no hours.
            return 0;
        }

        /// <summary>
        /// Like the date-and-employee query, but it filters by task ids and reads only production
        /// rows, with no complaint rows added. The id list is passed through
        /// Conversions.CheckGuidStartAndEndChars before it is placed in IN ({2}).
        /// </summary>
        public DataSet getTaskManagementProductionByDateAndTaskManagementList(DateTime startDate, DateTime endDate, string idTaskManagement)
        {
            DataSet resultado;
            string sqlSelect = string.Format(@"SET dateformat ymd SELECT tmp.idTaskManagementProduction, tmp.idTaskManagement, tmp.idTaskManagementUnits, tmp.idEmployees, tmp.startDate, tmp.endDate, tmp.quantity, tmp.waste,
            tm.name as taskManagementName, e.name, e.number, tmu.name as taskManagementUnitsName, tmp.average, tmp.numberMinutes, tmp.indexProduction, tmp.packageHours, tm.taskManagementIndexType, tm.taskManagementIndexValue, tmp.countToPackageHours, tmp.observations
            FROM TaskManagementProduction tmp, TaskManagement tm, Employees e, TaskManagementUnits tmu
            WHERE tmp.deletedAt IS NULL AND tmp.startDate BETWEEN '{0}' AND '{1}' AND tmp.idTaskManagement IN ({2})
            AND tmp.idTaskManagement = tm.idTaskManagement AND tmp.idTaskManagementUnits = tmu.idTaskManagementUnits AND tmp.idEmployees = e.idEmployees
            ORDER BY tmp.startDate, tmp.endDate, e.number ", track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.CheckGuidStartAndEndChars(idTaskManagement));
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProduction!");
            return null;
        }

        /// <summary>
        /// Inserts an in-progress production row under a new GUID and returns that id, or "-1" when
        /// ExecuteScalar reports a negative value.
        /// </summary>
        public string addTaskManagementProductionUnfinished(string idTaskManagement, string idTaskManagementUnits, string idEmployees, double quantity, string startDate, string endDate, string units,
                                                            string taskManagementName, string name, string number, string parent, int pause, double waste)
        {
            string idTaskManagementProductionUnfinished = System.Guid.NewGuid().ToString();
            // The doubles are written with ToString, then any comma is replaced by a dot, so a
            // culture that prints 2,5 still produces 2.5 in the SQL. pause is written as a plain
            // integer. createdAt is taken from Conversions.DateTimeNowToString.
            string sqlInsert = string.Format(@"SET DATEFORMAT ymd 
            INSERT INTO [TaskManagementProductionUnfinished] (idTaskManagementProductionUnfinished, idTaskManagement, idTaskManagementUnits, idEmployees, quantity, startDate, 
            endDate, units, taskManagementName, name, number, createdAt, pause, waste) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}');", idTaskManagementProductionUnfinished, 
                SqlEscape(idTaskManagement), SqlEscape(idTaskManagementUnits), SqlEscape(idEmployees), quantity.ToString().Replace(",", "."), SqlEscape(startDate), SqlEscape(endDate), SqlEscape(units), SqlEscape(taskManagementName), SqlEscape(name), SqlEscape(number), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), pause, waste.ToString().Replace(",", "."));

            // Only a non-empty parent uses this second form with the parent column. Otherwise the
            // parent column is not written at all, and a row whose parent is NULL becomes a root
            // in getAllTaskManagementProductionUnfinished.
            if (parent != "")
            {
                sqlInsert = string.Format(@"SET DATEFORMAT ymd 
            INSERT INTO [TaskManagementProductionUnfinished] (idTaskManagementProductionUnfinished, idTaskManagement, idTaskManagementUnits, idEmployees, quantity, startDate, 
            endDate, units, taskManagementName, name, number, createdAt, parent, pause, waste) 
            VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}');", idTaskManagementProductionUnfinished,
                SqlEscape(idTaskManagement), SqlEscape(idTaskManagementUnits), SqlEscape(idEmployees), quantity.ToString().Replace(",", "."), SqlEscape(startDate), SqlEscape(endDate), SqlEscape(units), SqlEscape(taskManagementName), SqlEscape(name), SqlEscape(number), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), SqlEscape(parent), pause, waste.ToString().Replace(",", "."));
            }

            // The GUID is made before the insert runs, so on success the caller gets the key that
            // was actually stored.
            if (ExecuteScalar(sqlInsert) >= 0) { return idTaskManagementProductionUnfinished; }
            return "-1";
        }

        /// <summary>
        /// Updates the changing fields of an in-progress row and stamps updatedAt. Quantity and
        /// waste use the same comma-to-dot step as the insert, and the value from ExecuteScalar is
        /// returned unchanged.
        /// </summary>
        public int changeTaskManagementProductionUnfinished(string idTaskManagementProductionUnfinished, string idEmployees, double quantity, string endDate, int pause, double waste)
        {
            string sqlUpdate = string.Format(@"SET DATEFORMAT ymd 
            UPDATE [TaskManagementProductionUnfinished] SET idEmployees = '{1}', quantity = '{2}', endDate = '{3}', updatedAt = '{4}', pause = '{5}', waste = '{6}'
            WHERE idTaskManagementProductionUnfinished = '{0}'", SqlEscape(idTaskManagementProductionUnfinished), SqlEscape(idEmployees), quantity.ToString().Replace(",", "."), SqlEscape(endDate), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), pause, waste.ToString().Replace(",", "."));
            return ExecuteScalar(sqlUpdate);
        }

        /// <summary>
        /// Soft-deletes the row. The deletedAt IS NULL condition means a second call does not
        /// change the first timestamp, and the method returns 0 whatever ExecuteScalar reports.
        /// Children are not updated here, but they drop out of the tree query, because the
        /// recursion there only grows from rows that have not been deleted.
        /// </summary>
        public int deleteTaskManagementProductionUnfinished(string idTaskManagementProductionUnfinished)
        {
            string sqlUpdate = string.Format("SET DATEFORMAT ymd UPDATE TaskManagementProductionUnfinished SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idTaskManagementProductionUnfinished = '{0}'", SqlEscape(idTaskManagementProductionUnfinished), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlUpdate);
            return 0;
        }

        public DataSet getAllTaskManagementProductionUnfinished()
        {
            DataSet resultado;
            // The recursive CTE starts from roots that have no parent and are not deleted, giving
            // them level 0 and an orderSequence equal to their own id. Each recursive step adds
            // the children of rows already found, at level+1, with the parent's orderSequence plus
            // '_' plus the child id. A parent's path is a prefix of its children's paths, so
            // sorting by orderSequence puts every node right before its subtree; for example, A
            // sorts before A_B, and A_B before A_B_C. The relation CTE has no deletedAt column, so
            // the unqualified deletedAt in the join refers to tmpu.
            string sqlSelect = @"WITH relation (idTaskManagementProductionUnfinished, idTaskManagement, idTaskManagementUnits, idEmployees, quantity, waste, startDate, endDate, units, taskManagementName, name, number, parent, pause, [level], [orderSequence])  
            AS  
            (  
            SELECT idTaskManagementProductionUnfinished, idTaskManagement, idTaskManagementUnits, idEmployees, quantity, waste, startDate, endDate, units, taskManagementName, name, number, parent, pause, 0, cast(idTaskManagementProductionUnfinished AS varchar(100))    
            FROM TaskManagementProductionUnfinished  
            WHERE parent IS NULL AND deletedAt IS NULL
            UNION ALL
            SELECT tmpu.idTaskManagementProductionUnfinished, tmpu.idTaskManagement, tmpu.idTaskManagementUnits, tmpu.idEmployees, tmpu.quantity, tmpu.waste, tmpu.startDate, tmpu.endDate, tmpu.units, tmpu.taskManagementName, tmpu.name, tmpu.number, tmpu.parent, tmpu.pause, r.[level]+1, CAST(r.orderSequence + '_' + CAST(tmpu.idTaskManagementProductionUnfinished AS varchar(100)) AS varchar(100))  
            FROM TaskManagementProductionUnfinished tmpu
            INNER JOIN relation r ON tmpu.parent = r.idTaskManagementProductionUnfinished AND deletedAt IS NULL
            )  
            SELECT * 
            FROM relation  
            ORDER BY orderSequence";
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error selecting TaskManagementProductionUnfinished!");
            return null;
        }

        /// <summary>
        /// Inserts a news item under a new GUID and returns that id whatever ExecuteScalar reports.
        /// The start and stop dates are stored as full timestamps.
        /// </summary>
        public string addNews(string name, string description, string idNewsType, DateTime start, DateTime stop)
        {
            string idNews = System.Guid.NewGuid().ToString();
            string sqlInsert = string.Format("SET DATEFORMAT ymd INSERT INTO [News] (idNews, idNewsType, name, description, start, stop, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}') ", idNews, SqlEscape(idNewsType), SqlEscape(name), SqlEscape(description), track.domain.Helpers.Conversions.DateTimeToString(start, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(stop, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlInsert);
            return idNews;
        }

        /// <summary>
        /// Overwrites every editable field and stamps updatedAt; it always returns 0.
        /// </summary>
        public int changeNews(string idNews, string name, string description, string idNewsType, DateTime start, DateTime stop)
        {
            string sqlUpdate = string.Format("SET DATEFORMAT ymd UPDATE [News] SET idNewsType = '{1}', name = '{2}', description = '{3}', start = '{4}', stop = '{5}', updatedAt = '{6}' WHERE idNews = '{0}'", SqlEscape(idNews), SqlEscape(idNewsType), SqlEscape(name), SqlEscape(description), track.domain.Helpers.Conversions.DateTimeToString(start, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(stop, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlUpdate);
            return 0;
        }

        /// <summary>
        /// Returns the first table, which is empty when the id does not match or the row has been
        /// soft-deleted.
        /// </summary>
        public DataTable getNewsDetails(string idNews)
        {
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT * FROM News WHERE deletedAt IS NULL AND idNews= '{0}'", SqlEscape(idNews));
            DataSet resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado.Tables[0]; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error Select GetDepartmentsDetailr!");
            return null;
        }

        public DataTable getAllNews()
        {
            // Joins each news item to its type name, so an item whose type has been soft-deleted
            // is left out.
            string sqlSelect = "SET DATEFORMAT ymd SELECT n.idNews, n.idNewsType, n.name, n.start, n.stop, nt.name as type FROM News n, NewsType nt WHERE n.deletedAt IS NULL AND nt.deletedAt IS NULL AND n.idNewsType = nt.idNewsType ";
            DataSet resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado.Tables[0]; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error Select getAllNews!");
            return null;
        }

        public DataTable getNewsByDate(DateTime date)
        {
            // The date is cut to midnight before the comparison, so an item is returned only if
            // start <= that midnight <= stop. For example, an item whose start is 09:00 on the
            // requested day is not included for that day.
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT n.idNews, n.idNewsType, n.name, n.description, n.start, n.stop, nt.name as type FROM News n, NewsType nt WHERE n.deletedAt IS NULL AND nt.deletedAt IS NULL AND n.idNewsType = nt.idNewsType AND '{0}' BETWEEN n.start AND n.stop ORDER BY n.start ", track.domain.Helpers.Conversions.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss"));
            DataSet resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado.Tables[0]; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error Select getAllNews!");
            return null;
        }

        public int deleteNews(string idNews)
        {
            // Soft delete: only a row that is still live gets deletedAt, and the method always
            // returns 0.
            string sqlUpdate = string.Format("SET DATEFORMAT ymd UPDATE News SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idNews = '{0}'", SqlEscape(idNews), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlUpdate);
            return 0;
        }

        public DataTable getNewsType()
        {
            string sqlSelect = "SET DATEFORMAT ymd SELECT * FROM NewsType WHERE deletedAt IS NULL ";
            // Returns whatever GetFromDBDataTable gives, with no null check or logging in this
            // method.
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable GetHolidaysByYear(int year)
        {
            // Rows with fixed = 1 are returned for every requested year, together with the rows
            // stored for that year. The results are sorted by month, then day.
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT [idHolidays], [day], [month], [year], [fixed], [name], [description], [holidayCity], halfDay FROM Holidays WHERE deletedAt IS NULL AND (year = '{0}' OR fixed = 1) ORDER BY month, day", year);
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable GetHolidaysByYearAndWorkCity(int year, string idCity)
        {
            // Same year rule as GetHolidaysByYear, but it keeps only holidays whose holidayCity is
            // either the given city or one constant id that is always included.
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT [idHolidays], [day], [month], [year], [fixed], [name], [description], [holidayCity], halfDay FROM Holidays WHERE deletedAt IS NULL AND (year = '{0}' OR fixed = 1) AND (holidayCity = '34e64f4f-07a3-4723-a660-27a1eef32f0d' OR holidayCity = '{1}') ORDER BY month, day", year, SqlEscape(idCity));
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable getAllService()
        {
            // Lists all services that are not deleted, including inactive ones, sorted by name.
            string sqlSelect = "SET DATEFORMAT ymd SELECT * FROM CloudService WHERE deletedAt IS NULL ORDER BY name ";
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable GetAllServiceEnabled()
        {
            string sqlSelect = "SET DATEFORMAT ymd SELECT * FROM CloudService WHERE deletedAt IS NULL AND active = 1 ORDER BY name ";
            // Like getAllService, but keeps only services with active = 1.
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable getServiceType()
        {
            string sqlSelect = "SET DATEFORMAT ymd SELECT * FROM CloudServiceType WHERE deletedAt IS NULL ORDER BY name ";
            return GetFromDBDataTable(sqlSelect);
        }

        public DataTable GetServicesToRun()
        {
            // The seconds are removed so the one-time window below covers the whole current
            // minute; for example, 10:15:42 gives a window from 10:15:00 to 10:15:59. Milliseconds
            // are not removed here, but the yyyy-MM-dd HH:mm:ss format does not write them.
            DateTime dtNow = DateTime.Now;
            dtNow = dtNow.AddSeconds(-dtNow.Second);
            // An active service is due when nextRun is NULL, or when it repeats and nextRun is at
            // or before the current time, which also picks up overdue runs. A non-repeating
            // service is due only when nextRun falls inside the current minute, so one whose time
            // passed in an earlier minute is not selected.
            string sqlSelect = "SET DATEFORMAT ymd SELECT * FROM CloudService WHERE deletedAt IS NULL AND active = 1 AND (nextRun IS NULL OR ((repeat = 1 AND nextRun <= '" + track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "') OR (repeat = 0 AND nextRun BETWEEN '" + track.domain.Helpers.Conversions.DateTimeToString(dtNow, "yyyy-MM-dd HH:mm:ss") + "' AND '" + track.domain.Helpers.Conversions.DateTimeToString(dtNow.AddSeconds(59), "yyyy-MM-dd HH:mm:ss") + "'))) ORDER BY name ";
            return GetFromDBDataTable(sqlSelect);
        }

        public int UpdateServiceLastRun(string idCloudService, DateTime lastRun)
        {
            // Records when a service ran and stamps updatedAt, returning the value from
            // ExecuteScalar.
            return ExecuteScalar("SET DATEFORMAT ymd UPDATE CloudService SET lastRun = '" + track.domain.Helpers.Conversions.DateTimeToString(lastRun, "yyyy-MM-dd HH:mm:ss") + "', updatedAt = '" + track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idCloudService = '" + SqlEscape(idCloudService) + "'");
        }

        public int UpdateServiceNextRun(string idCloudService, DateTime nextRun)
        {
            // Moving nextRun past the current time is what stops a repeating service from being
            // selected again by GetServicesToRun.
            return ExecuteScalar("SET DATEFORMAT ymd UPDATE CloudService SET nextRun = '" + track.domain.Helpers.Conversions.DateTimeToString(nextRun, "yyyy-MM-dd HH:mm:ss") + "', updatedAt = '" + track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idCloudService = '" + SqlEscape(idCloudService) + "'");
        }

        public string AddOrUpdateService(string idCloudService, string idCloudServiceType, string name, string strTime, DateTime date, bool active, bool repeat, string daysToRepeat, int numberDaysBack,
                                        bool repeatTime, string timeToRepeat, string repeatDuration, bool allEmployees, string companyCode, bool onlyFromLastExport, string fileName,
                                        string sqlInstance, string sqlDatabase, string sqlLogin, string sqlPass, string apiUrl, bool oneTimePerMonth, int dayOfMonth)
        {
            // nextRun is worked out from the scheduling inputs before either branch runs, so both
            // insert and update store it.
            DateTime dtNextRun = track.domain.Helpers.Conversions.GetNextRunDate(repeat, date, daysToRepeat, strTime, repeatTime, timeToRepeat, repeatDuration, oneTimePerMonth, dayOfMonth);

            // The id "-1" means a new service: the insert returns the new GUID, or "-2" when
            // ExecuteScalar is negative or an exception is thrown.
            if (idCloudService == "-1")
            {
                try
                {
                    string idNewCloudService = System.Guid.NewGuid().ToString();
                    // Booleans are stored as integers via BoolToInt, text values are escaped, and
                    // numberDaysBack and dayOfMonth are written as plain numbers.
                    string sqlInsert = string.Format("INSERT INTO CloudService (idCloudService, idCloudServiceType, name, time, date, active, repeat, daysToRepeat, numberDaysBack, repeatTime, timeToRepeat, repeatDuration, createdAt, allEmployees, companyCode, onlyFromLastExport, fileName, sqlInstance, sqlDatabase, sqlLogin, sqlPass, apiUrl, nextRun, oneTimePerMonth, dayOfMonth) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}') ", idNewCloudService, SqlEscape(idCloudServiceType), SqlEscape(name), SqlEscape(strTime), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.BoolToInt(active), track.domain.Helpers.Conversions.BoolToInt(repeat), SqlEscape(daysToRepeat), numberDaysBack, track.domain.Helpers.Conversions.BoolToInt(repeatTime), SqlEscape(timeToRepeat), SqlEscape(repeatDuration), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), track.domain.Helpers.Conversions.BoolToInt(allEmployees), SqlEscape(companyCode), track.domain.Helpers.Conversions.BoolToInt(onlyFromLastExport), SqlEscape(fileName), SqlEscape(sqlInstance), SqlEscape(sqlDatabase), SqlEscape(sqlLogin), SqlEscape(sqlPass), SqlEscape(apiUrl), track.domain.Helpers.Conversions.DateTimeToString(dtNextRun, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.BoolToInt(oneTimePerMonth), dayOfMonth);
                    if (ExecuteScalar(sqlInsert) >= 0) { return idNewCloudService; }
                    return "-2";
                }
                catch (System.Exception e)
                {
                    track.infrastructure.logging.AppLog.Log.Error("Error add new alarm!", e);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // The update writes all the same fields as the insert, except createdAt, which
                    // is replaced by updatedAt.
                    string sqlUpdate = string.Format("UPDATE CloudService SET idCloudServiceType = '{0}', name = '{1}', time = '{2}', date = '{3}', active = '{4}', repeat = '{5}', daysToRepeat = '{6}', numberDaysBack = '{7}', repeatTime = '{8}', timeToRepeat = '{9}', repeatDuration = '{10}', updatedAt = '{11}', allEmployees = '{12}', companyCode = '{13}', onlyFromLastExport = '{14}', fileName = '{15}', sqlInstance = '{16}', sqlDatabase = '{17}', sqlLogin = '{18}', sqlPass = '{19}', apiUrl = '{20}', nextRun = '{21}', oneTimePerMonth = '{22}', dayOfMonth = '{23}' WHERE idCloudService = '{24}' ",
                        SqlEscape(idCloudServiceType), SqlEscape(name), SqlEscape(strTime), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.BoolToInt(active), track.domain.Helpers.Conversions.BoolToInt(repeat), SqlEscape(daysToRepeat), numberDaysBack, track.domain.Helpers.Conversions.BoolToInt(repeatTime), SqlEscape(timeToRepeat), SqlEscape(repeatDuration), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), track.domain.Helpers.Conversions.BoolToInt(allEmployees), SqlEscape(companyCode), track.domain.Helpers.Conversions.BoolToInt(onlyFromLastExport), SqlEscape(fileName), SqlEscape(sqlInstance), SqlEscape(sqlDatabase), SqlEscape(sqlLogin), SqlEscape(sqlPass), SqlEscape(apiUrl), track.domain.Helpers.Conversions.DateTimeToString(dtNextRun, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.BoolToInt(oneTimePerMonth), dayOfMonth, SqlEscape(idCloudService));

                    // The value from ExecuteScalar is not checked here; only an exception leads to
                    // "-3", and every other outcome returns "0".
                    ExecuteScalar(sqlUpdate);
                }
                catch (System.Exception e)
                {
                    track.infrastructure.logging.AppLog.Log.Error("Error change alarm!", e);
                    return "-3";
                }
                return "0";
            }
        }

        public DataSet getServiceByID(string idCloudService)
        {
            DataSet resultado;
            // Returns at most the live service with that id; the ORDER BY has no effect on a
            // single row.
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT * FROM CloudService WHERE deletedAt IS NULL AND idCloudService = '{0}' ORDER BY name ", SqlEscape(idCloudService));
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error getiing all holidays!");
            return null;
        }

        public DataSet getServiceByName(string name)
        {
            DataSet resultado;
            // Names are not treated as unique here, so every live service with an exactly matching
            // name is returned.
            string sqlSelect = string.Format("SET DATEFORMAT ymd SELECT * FROM CloudService WHERE deletedAt IS NULL AND name = '{0}' ORDER BY name ", SqlEscape(name));
            resultado = GetFromDB(sqlSelect);
            if (resultado != null) { if (resultado.Tables.Count > 0) { return resultado; } }
            track.infrastructure.logging.AppLog.Log.Info(sqlSelect);
            track.infrastructure.logging.AppLog.Log.Error("Error getiing all holidays!");
            return null;
        }

        public int deleteService(string idCloudService)
        {
            // Soft delete of a service that is still live. A deleted service also drops out of
            // GetServicesToRun, because that query requires deletedAt IS NULL. The method returns
            // 0.
            string sqlUpdate = string.Format("SET DATEFORMAT ymd UPDATE cloudService SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCloudService = '{0}' ", SqlEscape(idCloudService), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlUpdate);
            return 0;
        }
    }
}
