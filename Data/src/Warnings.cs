/*
 * Stores and reads warnings that are sent to employees, together with their recipient rows, links
 * to services, skills and departments, attached documents and per-employee document tracking, all
 * through the SqlCommand and query helpers inherited from MainObject. The composite update methods
 * chain several steps and turn each failing stage into its own return code: update the text,
 * soft-delete the recipients, insert new recipients, then replace the service or skill links.
 * Deletions are soft: they stamp deletedAt, and the queries filter on deletedAt IS NULL. Warning
 * inserts, warning text updates and document bytes are bound as parameters; the other statements
 * are built as strings, with values passed through SqlText or SqlInList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using track.infrastructure.logging;
using track.domain.Helpers;

namespace Data
{
    public class Warnings : MainObject
    {
        /// <summary>
        /// Resolves employee ids from a list of services; UpdateWarning is its only user.
        /// </summary>
        private readonly scalesServices scales;

        /// <summary>
        /// The connection is set on the base object first, and the same connection string is handed
        /// to the services helper, so both work against one database.
        /// </summary>
        public Warnings(string conn)
        {
            SetConnection(conn);
            scales = new scalesServices(conn);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien. A null value stays null, and string.Format or concatenation
        /// then inserts nothing between the quotes.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated id list into a quoted SQL IN list. A null or empty list is
        /// returned unchanged. Example: "'a', b ,'O''Neil'" splits into three parts, which become
        /// 'a', 'b' and 'O''Neil', joined as 'a','b','O''Neil'. An empty part such as the middle of
        /// "a,,b" becomes ''.
        /// </summary>
        private static string SqlInList(string list)
        {
            if (string.IsNullOrEmpty(list))
                return list;
            List<string> items = new List<string>();
            foreach (string part in list.Split(','))
            {
                string item = part.Trim();
                // Items that arrive already quoted are unwrapped and un-escaped first, so
                // re-quoting does not double them. A single ' character is too short to unwrap and
                // is escaped to ''''.
                if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                items.Add("'" + SqlText(item) + "'");
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// Creates the warning row, then one recipient row for each row of employeesIds. It returns
        /// the new warning id, or "-1" when either stage reports failure. When the recipient stage
        /// fails, the warning row already inserted is not removed here.
        /// </summary>
        public string InsertWarningAndEmployeeDeps(string title, string description, DateTime publishDate, DateTime entryDate, DataTable employeesIds, string idEmployees)
        {
            string InsertWarningResult = InsertWarning(title, description, publishDate, entryDate, idEmployees);
            if(InsertWarningResult != "-1")
            {
                int AddEmployeeWarningResult = AddEmployeeWarningWithDataTable(employeesIds, InsertWarningResult);
                if (AddEmployeeWarningResult < 0)
                {
                    // There are no employees added to the warning...
                    return "-1";
                }
                return InsertWarningResult;
            }
            return "-1";
        }

        /// <summary>
        /// Rewrites a skill-targeted warning. Return codes: -3 when the text update fails; -1 when
        /// the old recipients cannot be soft-deleted, employeesIds is empty, or the new recipients
        /// fail; -2 when the skill link cannot be replaced; 0 on success. Steps completed before a
        /// failure are not reversed here.
        /// </summary>
        public int UpdateWarningCat(string idWarning, string title, string description, DateTime publishDate, DataTable employeesIds, string idSkill)
        {
            int UpdateWarningResult= UpdateWarningMessage(idWarning, title, description, publishDate);
            if (UpdateWarningResult == 0)
            {
                int DeleteEmployeesWarningsResult = DeleteEmployeesWarnings(idWarning);
                if (DeleteEmployeesWarningsResult == 0)
                {
                    if(employeesIds.Rows.Count!=0)
                    {
                        int AddEmployeesWarningResult = AddEmployeeWarningWithDataTable(employeesIds, idWarning);
                        if(AddEmployeesWarningResult < 0)
                        {
                            return -1;
                        }

                         // Soft-deletes any service links of this warning once the new recipients
                         // are in place. Its result is ignored, so this step cannot change the
                         // return code.
                         DeleteScalesServicesWarnings (idWarning); 
                    }
                    else
                    {
                        // An empty table still returns -1 even though the old recipients were
                        // already soft-deleted above, which leaves the warning with no live
                        // recipients.
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }

                // The skill stage runs only after the recipient stage succeeded. The previous
                // skill links are soft-deleted and a single new link to idSkill is inserted.
                int DeleteSkillsWarningsResult = DeleteSkillsWarnings(idWarning);
                if (DeleteSkillsWarningsResult == 0)
                {
                    int AddSkillsWarningResult = AddSkillsWarnings(idSkill, idWarning);
                    if (AddSkillsWarningResult < 0)
                    {
                        return -2;
                    }
                    else
                    {
                        return 0;
                    }

                }
                else
                {
                    return -2;
                }
            }
            else
            {
                return -3;
            }
        }

        /// <summary>
        /// Same recipient rewrite as UpdateWarningCat but with no link tables involved: -3 when the
        /// text update fails, -1 when the recipient stage fails, 0 otherwise. Unlike
        /// UpdateWarningCat, an empty employeesIds is not rejected.
        /// </summary>
        public int UpdateWarningDeps(string idWarning, string title, string description, DateTime publishDate, DataTable employeesIds)
        {
            int UpdateWarningResult = UpdateWarningMessage(idWarning, title, description, publishDate);
            if (UpdateWarningResult == 0)
            {
                int DeleteEmployeesWarningsResult = DeleteEmployeesWarnings(idWarning);
                if (DeleteEmployeesWarningsResult == 0)
                {
                    int AddEmployeesWarningResult = AddEmployeeWarningWithDataTable(employeesIds, idWarning);
                    if (AddEmployeesWarningResult < 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
                return 0;
            }
            else
            {
                return -3;
            }
        }

        /// <summary>
        /// Rewrites a service-targeted warning. Recipients are not taken from the caller but
        /// derived from the given services. Return codes follow the same scheme: -3 for the text,
        /// -1 for the recipient stage, -2 for the service links, 0 on success.
        /// </summary>
        public int UpdateWarning(string idWarning, string title, string description, DateTime publishDate, ArrayList idServicesAList)
        {
            int UpdateWarningResult= UpdateWarningMessage(idWarning, title, description, publishDate);
            if (UpdateWarningResult == 0)
            {
                int DeleteEmployeesWarningsResult = DeleteEmployeesWarnings(idWarning);
                if (DeleteEmployeesWarningsResult == 0)
                {
                    // The returned table must carry an idEmployees column, because
                    // AddEmployeeWarningWithDataTable reads it. A null table and a table with no
                    // rows both end the update with -1, after the old recipients were already
                    // soft-deleted.
                    DataTable EmployeesServices = scales.GetEmployeesIdByScalesServices(idServicesAList);
                    if (EmployeesServices != null)
                    {
                        if (EmployeesServices.Rows.Count != 0)
                        {
                            int AddEmployeesWarningResult = AddEmployeeWarningWithDataTable(EmployeesServices, idWarning);
                            if(AddEmployeesWarningResult < 0)
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }

                // The service links are replaced only after the recipients were rebuilt: the old
                // links are soft-deleted, then one link is inserted for each entry in
                // idServicesAList.
                int DeleteScalesServicesWarningsResult = DeleteScalesServicesWarnings(idWarning);
                if (DeleteScalesServicesWarningsResult == 0)
                {
                    int ScalesServicesWarningsResult = AddScalesServicesWarnings(idServicesAList, idWarning);
                    if (ScalesServicesWarningsResult < 0)
                    {
                        return -2;
                    }
                    else
                    {
                        return 0;
                    }

                }
                else
                {
                    return -2;
                }
            }
            else
            {
                return -3;
            }
        }

        /// <summary>
        /// The id is a GUID generated here rather than by the database, so the caller gets it back
        /// directly and can use it at once for the recipient rows. Dates are sent as yyyy-MM-dd
        /// HH:mm:ss strings.
        /// </summary>
        public string InsertWarning(string title, string description, DateTime publishDate, DateTime entryDate, string idEmployees)
        {
            string newID = Guid.NewGuid().ToString();
            string strSql = @"INSERT INTO Warnings (idWarnings, title, description, publishDate, entryDate, createdAt, idEmployees) 
                           VALUES (@IdWarning, @Title, @Description, @PublishDate, @EntryDate, @CreatedAt, @IdEmployees) ";
            try
            {
                using (SqlCommand cmd=new SqlCommand(strSql))
                {
                    cmd.Parameters.AddWithValue("@IdWarning", newID);
                    cmd.Parameters.AddWithValue("@Title", title);
                    cmd.Parameters.AddWithValue("@Description", description);
                    cmd.Parameters.AddWithValue("@PublishDate", Conversions.DateTimeToString(publishDate, "yyyy-MM-dd HH:mm:ss"));
                    cmd.Parameters.AddWithValue("@EntryDate", Conversions.DateTimeToString(entryDate, "yyyy-MM-dd HH:mm:ss"));
                    cmd.Parameters.AddWithValue("@CreatedAt", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
                    cmd.Parameters.AddWithValue("@IdEmployees", idEmployees);
                    // Only a non-negative affected count returns the new id. A negative count
                    // falls through to "-1" without being logged, while an exception is logged
                    // together with the SQL text.
                    if (ExecuteNonQuery(cmd) >= 0)
                    {
                        return newID;
                    }
                };
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(strSql);
                AppLog.Log.Error("Error InsertWarning!", ex);
            }
            return "-1";
        }

        /// <summary>
        /// Changes the title, description and publish date, and stamps updatedAt with the current
        /// time. The affected row count is not checked, so an unknown idWarning still returns 0.
        /// Only a caught exception returns -1, which the composite methods map to -3.
        /// </summary>
        public int UpdateWarningMessage(string idWarning, string title, string description, DateTime publishDate)
        {
            string strSql = "UPDATE [Warnings] SET [title] = @Title, [description] = @Description, [publishDate] = @PublishDate, updatedAt = @UpdatedAt WHERE idWarnings = @IdWarning";
            try
            {
                using (SqlCommand cmd = new SqlCommand(strSql))
                {
                    cmd.Parameters.AddWithValue("@Title", title);
                    cmd.Parameters.AddWithValue("@Description", description);
                    cmd.Parameters.AddWithValue("@PublishDate", Conversions.DateTimeToString(publishDate, "yyyy-MM-dd HH:mm:ss"));
                    cmd.Parameters.AddWithValue("@UpdatedAt", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
                    cmd.Parameters.AddWithValue("@IdWarning", idWarning);
                    ExecuteNonQuery(cmd);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Info(strSql);
                AppLog.Log.Error("Error UpdateWarningMessage!", ex);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Lists every live warning, ordered by publishDate ascending. SendToMe is the string
        /// 'True' or 'False', depending on whether the given employee has a live recipient row for
        /// that warning.
        /// </summary>
        public DataTable GetAllWarnings(string idEmployees)
        {
            string sqlStrQuery = @"SET DATEFORMAT ymd SELECT w.*, CASE WHEN EXISTS (SELECT ew.idWarnings FROM EmployeeWarnings ew WHERE ew.deletedAt IS NULL AND ew.idEmployees = '" + SqlText(idEmployees) + @"' AND ew.idWarnings = w.idWarnings) THEN 'True' ELSE 'False' END AS SendToMe FROM Warnings w WHERE w.deletedAt IS NULL ORDER BY w.publishDate, w.title ";
            System.Data.DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Lists the live warnings published strictly before date, newest first. Each row carries
        /// the linked employee's name, or '' when that employee is missing or soft-deleted.
        /// </summary>
        public DataTable GetWarningsByDate(DateTime date, int numberOfRegisters)
        {
            string top = "";
            // A count of zero or below means no limit; for example, 5 produces "TOP 5 " in front
            // of the column list.
            if (numberOfRegisters > 0)
                top = string.Format("TOP {0} ", numberOfRegisters);

            // SET DATEFORMAT ymd makes SQL Server read the date literal as year-month-day, which
            // matches the yyyy-MM-dd string built from date.
            string sqlStrQuery = @"SET DATEFORMAT ymd SELECT " + top + @" w.*, ISNULL(e.name, '') as name
                FROM Warnings w
                LEFT JOIN Employees e ON w.idEmployees = e.idEmployees AND e.deletedAt IS NULL
                WHERE w.deletedAt IS NULL AND w.publishDate < '" + Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss") + @"'
                ORDER BY w.publishDate DESC, w.title ";
            System.Data.DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Returns only warnings that the employee received, each with that employee's recipient id
        /// and read state. The conditions on ew in the WHERE clause drop warnings that have no live
        /// recipient row for this employee, even though the join is a LEFT JOIN.
        /// </summary>
        public DataTable GetWarningsByDateAndEmployee(DateTime date, string idEmployees, int numberOfRegisters)
        {
            string top = "";
            if (numberOfRegisters > 0)
                top = string.Format("TOP {0} ", numberOfRegisters);

            // Placeholder {0} is the cutoff date, {1} the employee id and {2} the optional TOP
            // clause, which is why {2} appears first in the text.
            string sqlStrQuery = string.Format(@"SET DATEFORMAT ymd 
            SELECT {2} w.*, ew.idEmployeeWarnings, ew.readed, ew.dateReaded, ISNULL(e.name, '') as name

            FROM Warnings w
			LEFT JOIN EmployeeWarnings ew ON ew.idWarnings = w.idWarnings
			LEFT JOIN Employees e ON w.idEmployees = e.idEmployees AND e.deletedAt IS NULL

            WHERE w.deletedAt IS NULL AND ew.deletedAt IS NULL AND w.publishDate < '{0}' AND ew.idEmployees = '{1}'

            ORDER BY w.publishDate DESC, w.title", Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), SqlText(idEmployees), top);
            System.Data.DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Returns at most the rows that match this id and are not soft-deleted. When GetFromDB
        /// yields no table, the query is logged and null is returned.
        /// </summary>
        public DataTable GetWarningById (string idWarnings)
        {
            string sqlStrQuery = 
                string.Format(" SELECT idWarnings,title,description,publishDate,entryDate FROM Warnings WHERE deletedAt IS NULL AND Warnings.idWarnings='{0}'", SqlText(idWarnings));

            System.Data.DataSet ds= this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        public DataTable GetWarningByublishDate(DateTime InitDate, DateTime EndDate)
        {
            string sqlStrQuery = 
                string.Format(" SELECT idWarnings,title,description,publishDate,entryDate FROM Warnings WHERE deletedAt IS NULL AND publishDate='{0}'", InitDate, EndDate);

            System.Data.DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;

        }

        /// <summary>
        /// Builds one batch of INSERT statements, one per row, each with a fresh GUID, active set
        /// to 1 and readed set to '0', and sends the whole batch in a single ExecuteScalar call.
        /// The table must have an idEmployees column.
        /// </summary>
        private int AddEmployeeWarningWithDataTable(DataTable employeesIds, string AddWarningResult)
        {
            string strSql = string.Empty;
            for (int i = 0; i < employeesIds.Rows.Count; i++)
            {
                string newEmployeeWarningsID = Guid.NewGuid().ToString();
                // The createdAt time is computed again for each row, so rows in one batch can
                // carry slightly different timestamps.
                strSql += string.Format("INSERT INTO EmployeeWarnings (idEmployeeWarnings, idEmployees, idWarnings, active, createdAt, readed) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '0');", newEmployeeWarningsID, SqlText(employeesIds.Rows[i]["idEmployees"].ToString()), SqlText(AddWarningResult), 1, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            }

            ExecuteScalar(strSql, false, false, false);
            return 0;
        }

        /// <summary>
        /// Returns the department ids still linked to the warning. On a missing result set, the
        /// query is logged and null is returned.
        /// </summary>
        public DataTable GetDepsByWarnings(string idWarnings)
        {
            string strSql = @" SELECT idDepartment FROM WarningsDepartments WHERE deletedAt IS NULL AND idWarnings='{0}'";
            string sqlStrQuery = String.Format(strSql, SqlText(idWarnings));
            DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        public DataTable GetServicesByWarnings(string idWarnings)
        {
            string sqlStrQuery =
                string.Format(" SELECT id_ScalesServices FROM ScalesServicesWarnings WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarnings));
            System.Data.DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        public DataTable GetSkillsByWarnings(string idWarnings)
        {
            string sqlStrQuery =
                string.Format(" SELECT idSkills FROM SkillsWarnings WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarnings));
            DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Only recipients with active = 1 are listed, so rows changed by MarkWarning (2) or
        /// DeactivateWarning (3) drop out of this list.
        /// </summary>
        public DataTable GetEmployeesByWarning (string idWarning)
        {
            string sqlStrQuery =
                string.Format(" SELECT e.[idEmployees], [number], [name] FROM Employees as e, EmployeeWarnings as ew WHERE ew.deletedAt IS NULL AND e.idEmployees=ew.idEmployees AND ew.idWarnings= '{0}' AND ew.active = 1 ", SqlText(idWarning));
            DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Excludes recipient rows with active = 3, which DeactivateWarning sets. Soft-deleted
        /// recipient rows are filtered, as in the other recipient queries.
        /// </summary>
        public DataTable GetEmployeeWarnings (string idEmployees)
        {
            string sqlStrQuery =
                string.Format(" SELECT [EmployeeWarnings].idEmployees, [EmployeeWarnings].active, [Warnings].idWarnings, [Warnings].title, [Warnings].description, [Warnings].publishDate, [Warnings].entryDate FROM [Warnings], [EmployeeWarnings] WHERE Warnings.deletedAt IS NULL AND [EmployeeWarnings].deletedAt IS NULL AND [EmployeeWarnings].idWarnings=[Warnings].idWarnings AND [EmployeeWarnings].idEmployees= '{0}' AND [EmployeeWarnings].active!=3 ORDER BY publishDate DESC", SqlText(idEmployees));
            DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sqlStrQuery);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Sets active to 3 for the employee-warning pair. The match ignores deletedAt, so
        /// soft-deleted rows for the same pair change too. It returns 0 whatever ExecuteScalar
        /// reports.
        /// </summary>
        public int DeactivateWarning(string idEmployee, string idWarning)
        {
            string sqlStrQuery =
                string.Format(" UPDATE [EmployeeWarnings] SET active= '{0}', updatedAt = '{3}' WHERE idEmployees='{1}' AND idWarnings='{2}'", 3, SqlText(idEmployee), SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);

            return 0;
        }

        /// <summary>
        /// Sets active to 2 for the employee-warning pair. It uses the same matching and fixed
        /// return value as DeactivateWarning.
        /// </summary>
        public int MarkWarning(string idEmployee, string idWarning)
        {
            string sqlStrQuery = 
                string.Format(" UPDATE [EmployeeWarnings] SET active= '{0}', updatedAt = '{3}' WHERE idEmployees='{1}' AND idWarnings='{2}'", 2, SqlText(idEmployee), SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);

            return 0;
        }

        /// <summary>
        /// Soft-deletes every live recipient row of the warning with the current timestamp. It is
        /// the first step of each recipient rewrite and returns 0 regardless of the outcome.
        /// </summary>
        public int DeleteEmployeesWarnings(string idWarning)
        {
            string sqlStrQuery =
                string.Format(" UPDATE EmployeeWarnings SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        /// <summary>
        /// Sends one three-statement batch that soft-deletes the recipients, then the department
        /// links, then the warning, all with the same timestamp. Service links, skill links and
        /// documents are not touched by this batch.
        /// </summary>
        public int DeleteWarnings(string idWarning)
        {
            string sqlStrQuery =
                string.Format("UPDATE EmployeeWarnings SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'; UPDATE WarningsDepartments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'; UPDATE Warnings SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        /// <summary>
        /// Each element of the list is converted with ToString and quoted. The INSERT statements
        /// are joined only by their leading space and are sent as a single batch.
        /// </summary>
        private int AddScalesServicesWarnings(ArrayList idServicesAList, string AddWarningResult)
        {
            string strSql = string.Empty;
            foreach(object idService in idServicesAList)
            {
                string newScalesServicesWarningsID = Guid.NewGuid().ToString();
                strSql += string.Format(" INSERT INTO ScalesServicesWarnings (idScalesServicesWarnings, idWarnings, id_ScalesServices, createdAt) VALUES ('{0}','{1}','{2}', '{3}')", newScalesServicesWarningsID, SqlText(AddWarningResult), SqlText(idService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            }

            ExecuteScalar(strSql, false, false, false);
            return 0;
        }

        public int DeleteScalesServicesWarnings(string idWarning)
        {
            string sqlStrQuery =
                string.Format(" UPDATE ScalesServicesWarnings SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        public int DeleteDepsWarnings(string idWarning)
        {
            string strSql = " UPDATE WarningsDepartments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings='{0}'";
            string sqlStrQuery = String.Format(strSql, SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        /// <summary>
        /// Soft-deletes all live skill links of the warning. It returns 0 regardless of the
        /// outcome, so the -2 branch in UpdateWarningCat depends on this value.
        /// </summary>
        private int DeleteSkillsWarnings(string idWarning)
        {
            string sqlStrQuery = string.Format(" UPDATE SkillsWarnings SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings= '{0}'", SqlText(idWarning), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        /// <summary>
        /// Inserts a single skill link with a new GUID. A warning therefore holds one live skill
        /// after UpdateWarningCat.
        /// </summary>
        private int AddSkillsWarnings(string idSkill, string idWarning)
        {
            string newSkillsWarningsID = Guid.NewGuid().ToString();
            string sqlStrQuery =
                string.Format(" INSERT INTO SkillsWarnings (idSkillsWarnings, idWarnings,idSkills, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')", newSkillsWarningsID, SqlText(idWarning), SqlText(idSkill), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
            return 0;
        }

        /// <summary>
        /// Either removes or adds a document. When the call carries no usable file, no file name or
        /// no warning id, it soft-deletes documents instead of inserting. Otherwise it stores the
        /// bytes and creates a tracking row for each employee in dtEmployees. It returns 0, or -1
        /// when the insert path throws.
        /// </summary>
        public int addWarningsDocuments(string filename, byte[] file, string idWarnings, DataTable dtEmployees)
        {
            // Example: ("", null, "W1", dt) soft-deletes every document of W1; ("a.pdf", null,
            // "W1", dt) soft-deletes only the documents of W1 named a.pdf.
            if ((filename == "" || file == null) || idWarnings == "")
            {
                string delSqlStrQuery = string.Format("UPDATE WarningsDocuments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings = '{0}'", SqlText(idWarnings), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
                if (filename != "")
                {
                    delSqlStrQuery = string.Format("UPDATE WarningsDocuments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarnings = '{0}' AND documentName = '{2}' ", SqlText(idWarnings), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), SqlText(filename));
                }
                ExecuteScalar(delSqlStrQuery, false, false, false);
                return 0;
            }
            string newWarningsDocumentsID = Guid.NewGuid().ToString();
            // The text @documentBytes is inserted unquoted in place of {3}, so it stays a
            // parameter reference for the binary value bound below. The other values are inlined.
            string strSql = string.Format("INSERT INTO WarningsDocuments (idWarningsDocuments, [idWarnings], [documentName], [documentBytes], createdAt) VALUES ('{0}', '{1}', '{2}', {3}, '{4}')", newWarningsDocumentsID, SqlText(idWarnings), SqlText(filename), "@documentBytes", Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            try
            {
                // The parameter is declared as VarBinary with its size set to the file length, so
                // the whole array is sent.
                System.Data.SqlClient.SqlParameter paramFile = new System.Data.SqlClient.SqlParameter("@documentBytes", System.Data.SqlDbType.VarBinary, file.Length);
                paramFile.Value = file;

                using (SqlCommand cmd = new SqlCommand(strSql))
                {
                    cmd.Parameters.Add(paramFile);
                    ExecuteNonQuery(cmd);
                }

                // This runs only after the document row was written, and it uses the document's
                // new GUID. If it throws, the document row stays stored while the method returns
                // -1.
                AddWarningsDocumentsEmployees(dtEmployees, newWarningsDocumentsID);
            }
            catch (Exception e)
            {
                AppLog.Log.Info(strSql);
                AppLog.Log.Error("Error addWarningsDocuments!", e);
                return -1;
            }
            return 0;
        }

        public void deleteWarningsDocuments(string idWarningsDocuments)
        {
            string sqlStrQuery = string.Format("UPDATE WarningsDocuments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idWarningsDocuments = '{0}'", SqlText(idWarningsDocuments), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(sqlStrQuery, false, false, false);
        }

        /// <summary>
        /// Returns the live documents of a warning, including their bytes. Unlike the other
        /// readers, it returns null without logging when there is no result set.
        /// </summary>
        public DataTable getWarningsDocumentsByWarning(string idWarnings)
        {
            string sqlStrQuery = string.Format("SELECT idWarningsDocuments, idWarnings, documentBytes, documentName FROM WarningsDocuments WHERE deletedAt IS NULL AND idWarnings = '{0}' ", SqlText(idWarnings));
            DataSet ds = this.GetFromDB(sqlStrQuery);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            return null;
        }

        public DataTable getWarningsDocumentsById(string idWarningsDocuments)
        {
            string sqlStrQuery = string.Format("SELECT idWarningsDocuments, idWarnings, documentBytes, documentName FROM WarningsDocuments WHERE deletedAt IS NULL AND idWarningsDocuments = '{0}' ", SqlText(idWarningsDocuments));
            DataSet ds = this.GetFromDB(sqlStrQuery);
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
        /// Gives each employee a tracking row for the document, with download and readed both set
        /// to '0'. It returns whatever ExecuteScalar reports for the batch, unlike the other batch
        /// inserts, which return a fixed 0.
        /// </summary>
        private int AddWarningsDocumentsEmployees(DataTable employeesIds, string idWarningsDocuments)
        {
            string strSql = string.Empty;
            for (int i = 0; i < employeesIds.Rows.Count; i++)
            {
                strSql += string.Format("INSERT INTO WarningsDocumentsEmployees (id, idWarningsDocuments, idEmployees, download, readed, createdAt) VALUES ('{0}', '{1}', '{2}', '0', '0', '{3}');", Guid.NewGuid(), SqlText(idWarningsDocuments), SqlText(employeesIds.Rows[i]["idEmployees"]), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            }
            return ExecuteScalar(strSql, false, false, false);
        }

        /// <summary>
        /// Marks one tracking row, found by its own id, as downloaded. The current time is
        /// formatted separately for dateDownload and for updatedAt.
        /// </summary>
        public int UpdateWarningsDocumentsEmployeesDownload(string id)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE WarningsDocumentsEmployees SET download = '1', dateDownload = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id = '" + SqlText(id) + "'";
            return ExecuteScalar(strSql, false, false, false);
        }

        public int UpdateWarningsDocumentsEmployeesReaded(string id)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE WarningsDocumentsEmployees SET readed = '1', dateReaded = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id = '" + SqlText(id) + "'";
            return ExecuteScalar(strSql, false, false, false);
        }

        /// <summary>
        /// Marks one recipient row, found by idEmployeeWarnings, as read, and stamps dateReaded and
        /// updatedAt.
        /// </summary>
        public int UpdateWarningsEmployeesReaded(string idEmployeeWarnings)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE EmployeeWarnings SET readed = '1', dateReaded = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idEmployeeWarnings = '" + SqlText(idEmployeeWarnings) + "'";
            return ExecuteScalar(strSql, false, false, false);
        }

        /// <summary>
        /// Returns the live tracking rows of one document for one employee, read through
        /// GetFromDBDataTable.
        /// </summary>
        public DataTable GetWarningsDocumentsEmployees(string idWarningsDocuments, string idEmployees)
        {
            string sqlQuery = "SET DATEFORMAT ymd SELECT * FROM WarningsDocumentsEmployees WHERE deletedAt IS NULL AND idWarningsDocuments = '" + SqlText(idWarningsDocuments) + "' AND idEmployees = '" + SqlText(idEmployees) + "' ";
            return GetFromDBDataTable(sqlQuery, 0);
        }

        /// <summary>
        /// Builds the read and download report for the listed warnings and, optionally, the listed
        /// employees. Only enabled employees with typeOfApproval 0, 3 or 4 in a live department are
        /// included.
        /// </summary>
        public DataTable GetWarningsDocumentsEmployeesByWarnings(string listIdWarnings, string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            string strAND = "";
            // An empty employee list adds no filter, so every matching employee is reported.
            if (!string.IsNullOrEmpty(listIdEmployees))
            {
                strAND = " AND wde.idEmployees in (" + SqlInList(listIdEmployees) + ")";
            }
            string idWarningsList = SqlInList(listIdWarnings);
            // The first SELECT reports one row per document and employee. The second covers
            // warnings with no live document, taking the read state from the recipient rows, with
            // documentName '' and download 'FALSE'. A row is kept when its creation, download
            // (first half only) or read time falls within startDate to endDate. UNION removes
            // duplicate rows before the ORDER BY.
            string sqlQuery = @"SET DATEFORMAT ymd
            SELECT w.title, wd.documentName, wde.download, wde.dateDownload, wde.readed, wde.dateReaded, e.number, e.name, d.name as department
            FROM Warnings w, WarningsDocuments wd, WarningsDocumentsEmployees wde, Employees e, Department d
            WHERE w.deletedAt IS NULL AND wd.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
            AND w.idWarnings = wd.idWarnings AND wd.idWarningsDocuments = wde.idWarningsDocuments AND wde.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment
            AND w.idWarnings IN (" + idWarningsList + ") " + strAND + " AND (wde.createdAt BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' OR wde.dateDownload BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' OR wde.dateReaded BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"')
            
            UNION 
            
            SELECT w.title, '' as documentName, 'FALSE' as download, NULL as dateDownload, wde.readed, wde.dateReaded, e.number, e.name, d.name as department
            FROM Warnings w, EmployeeWarnings wde, Employees e, Department d
            WHERE w.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
            AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
            AND w.idWarnings = wde.idWarnings AND wde.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment AND w.idWarnings NOT IN (SELECT idWarnings FROM WarningsDocuments WHERE deletedAt IS NULL)
            AND w.idWarnings IN (" + idWarningsList + ") " + strAND + " AND (wde.createdAt BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' OR wde.dateReaded BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"')

            ORDER BY title, documentName, number";
            return GetFromDBDataTable(sqlQuery, 0);
        }

        /// <summary>
        /// Returns live warnings whose own idEmployees column matches the employee, or to which the
        /// employee has a live recipient row. SendToMe is always the string 'TRUE'.
        /// </summary>
        public DataTable GetWarningsByEmployee(string idEmployees)
        {
            string sqlStrQuery = @"SET DATEFORMAT ymd SELECT *, 'TRUE' as SendToMe FROM Warnings WHERE deletedAt IS NULL AND (idEmployees = '" + SqlText(idEmployees) + @"' OR (idWarnings in (SELECT idWarnings FROM EmployeeWarnings WHERE deletedAt IS NULL AND idEmployees = '" + SqlText(idEmployees) + @"'))) ORDER BY publishDate, title ";
            return GetFromDBDataTable(sqlStrQuery, 0);
        }
    }
}
