/*
 * Reads and writes employee work-hour balances as raw SQL over several tables: per-date minute
 * rows by type (HoursPackageRealTime), monthly totals per type (HoursPackageRealTimeResume), daily
 * resume rows with approval, justification, lock and manual flags (HoursPackageResume), monthly
 * balances (HoursPackage), and manual adjustment tables. Each method builds one SQL string with
 * string.Format, passing every string value through EscapeSql or QuoteSqlList, then runs it
 * through the inherited GetFromDB or ExecuteScalar. Rows are never removed: deletes stamp
 * deletedAt, and nearly every reader filters on deletedAt IS NULL. InsertHourBalanceDate ties the
 * first two tables together, so a per-date change and the matching monthly total are written one
 * after the other. Readers in the later region return null, after logging, when no table comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using track.infrastructure.logging;

namespace Data
{
    /// <summary>
    /// The class has no fields of its own; all state lives in the base after SetConnection, and
    /// every method is a single round trip (or a short fixed sequence) of GetFromDB or
    /// ExecuteScalar calls.
    /// </summary>
    public class HoursPackageRealTime : MainObject
    {
        /// <summary>
        /// The connection string must reach the base before any query method runs, because every
        /// method below relies on GetFromDB or ExecuteScalar already knowing where to connect.
        /// </summary>
        public HoursPackageRealTime(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        ///   Doubles the single quotes of a value placed inside a quoted SQL literal
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Example: O'Neil becomes O''Neil, so the quote stays inside the surrounding '...'
            // literal. A null value stays null, and string.Format renders a null argument as an
            // empty string, giving ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        ///   Builds a comma separated list of quoted SQL literals from a comma separated list of values
        /// </summary>
        private static string QuoteSqlList(string values)
        {
            // A null list returns null, which string.Format then renders as nothing inside the IN
            // ( ) clause of the caller.
            if (values == null)
                return null;

            var items = new List<string>();
            // Each comma-separated piece is trimmed, and pieces that are empty after trimming are
            // dropped, so a trailing comma or doubled commas add no empty literal.
            foreach (string item in values.Split(','))
            {
                string value = item.Trim();
                if (value.Length == 0)
                    continue;

                // An item that already arrives wrapped in single quotes is unwrapped and its
                // doubled quotes are collapsed first. Otherwise EscapeSql would double them a
                // second time. Example: 'a''b' becomes a'b here and 'a''b' after re-quoting.
                if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");

                items.Add("'" + EscapeSql(value) + "'");
            }

            // Example: x, 'y', ,z yields 'x','y','z'. An input with no non-blank items yields an
            // empty string.
            return string.Join(",", items);
        }

        #region HourPackageReal

        /// <summary>
        ///   Query to insert a hour to a date to an employee and verify the employees date. Return 1 if insert or return -1 otherwise.
        /// 
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="nMinutes"></param>
        /// <param name="date"</param>
        public int InsertHourBalanceDate(string idEmployee, string idType, DateTime date, int nMinutes)
        {
            // The result stays -1 only when the per-date lookup returns a null table. Every other
            // path sets it to 1 without inspecting what the individual writes returned.
            int result = -1;

            // The monthly resume row for this employee, type, year and month is created with Total
            // 0 when missing. The later resume writes are UPDATEs matched on those four keys, and
            // without a matching row they would change nothing.
            DataTable dtTotal = GetRealHourBalanceByEmployeeTotalByTypeDT(idEmployee, idType, date);

            // Try to insert the resume if doesn't exist
            if (!(dtTotal.Rows.Count > 0))
                InsertHourPackageRealTimeResumeDB(idEmployee, idType, 0, date);


            // Check if exist
            DataTable dt = GetRealHourBalanceByEmployeeDate(idEmployee, date);

            // The lookup matches the exact date and time to the second, so a package stored for
            // the same day at a different time is not found and a new one is inserted instead.
            if (dt != null)
            {

                // Only the first returned row is considered. If several live packages share this
                // date, the others are left as they are.
                if (dt.Rows.Count > 0)
                {
                    // The stored type is compared to idType as strings with ordinal equality, so
                    // any textual difference, including letter case, routes to the other-type
                    // branch. In the same-type branch the monthly total moves by the difference.
                    // Example: a total of 300, a stored 60 and a new 90 give 300 - 60 + 90 = 330,
                    // and the package row keeps its id.
                    var dbIdType = dt.Rows[0]["idType"].ToString();
                    // The same type
                    if (dbIdType == idType)
                    {
                        // Get the total
                        int total = GetRealHourBalanceByEmployeeTotalByTypeAndDate(idEmployee, idType, date);

                        //Remove the minutes from db
                        total = total - Convert.ToInt32(dt.Rows[0]["nMinutes"]);
                        // Add the minutes from bridge
                        total = total + nMinutes;

                        // Update the package
                        UpdateHourPackageRealDB(
                              dt.Rows[0]["idHoursPackageRealTime"].ToString()
                            , idEmployee
                            , idType
                            , date
                            , nMinutes);

                        // Update the resume
                        UpdateHourPackageRealResumeOfEmpAndTypeDB(
                              idEmployee
                            , idType
                            , total
                            , date);

                        // This is reached after the package row is rewritten in place and its
                        // month's resume total is replaced with the adjusted value.
                        result = 1;
                    }
                    // Other type
                    else
                    {

                        // Get the total
                        int total = GetRealHourBalanceByEmployeeTotalByTypeAndDate(idEmployee, dbIdType, date);

                        //Remove the minutes from db
                        total = total - Convert.ToInt32(dt.Rows[0]["nMinutes"]);

                        // Update the resume
                        UpdateHourPackageRealResumeOfEmpAndTypeDB(
                              idEmployee
                            , dbIdType
                            , total
                            , date);

                        // Remove the package
                        DeleteHourPackageRealDB(
                              dt.Rows[0]["idHoursPackageRealTime"].ToString());

                        // Insert new package
                        InsertHourPackageRealTimeDB(
                              idEmployee
                            , idType
                            , date
                            , nMinutes);

                        // Get the total
                        int totalNew = GetRealHourBalanceByEmployeeTotalByTypeAndDate(idEmployee, idType, date);

                        // Update the resume
                        UpdateHourPackageRealResumeOfEmpAndTypeDB(
                            idEmployee
                            , idType
                            , totalNew + nMinutes
                            , date);

                        // The minutes have moved between types here. The old type's monthly total
                        // loses the stored minutes, the old package is soft-deleted, and a new
                        // package with a new id is inserted. The new type's total then gains
                        // nMinutes. Example: type A at 200 holding 60 and type B at 50 receiving
                        // 90 end as A = 140 and B = 140. The read of B's total happens before its
                        // update, so adding nMinutes to it counts the new package once.
                        result = 1;
                    }

                      
                }
                // Doesn't exist
                else
                {
                    // Insert new package
                    InsertHourPackageRealTimeDB(
                          idEmployee
                        , idType
                        , date
                        , nMinutes);

                    // Get the total
                    int total = GetRealHourBalanceByEmployeeTotalByTypeAndDate(idEmployee, idType, date);

                    // Update the resume
                    UpdateHourPackageRealResumeOfEmpAndTypeDB(
                          idEmployee
                        , idType
                        , (total += nMinutes)
                        , date);

                    // No package exists on this date, so one is inserted and the monthly total for
                    // idType is raised by nMinutes. Example: a resume just created at 0 receiving
                    // 45 minutes becomes 45.
                    result = 1;
                }

            }

            // Callers only learn 1 or -1. Failures inside the individual writes are not reflected
            // here.
            return result;
        }

        /// <summary>
        ///   Query to get all the hours on the date.
        /// 
        /// </summary>
        /// <param name="date"</param>
        public DataTable GetRealHourBalanceByEmployeeDate(string idEmployee, DateTime date)
        {
            // The date is formatted to the second and compared with =, so only a row stored at
            // exactly that instant matches.
            string sql = string.Format(@"SELECT   idHoursPackageRealTime, idEmployees, idType, date, nMinutes
                  FROM HoursPackageRealTime
                  WHERE deletedAt IS NULL AND date='{0}' and idEmployees='{1}'",
                          track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), EscapeSql(idEmployee));

             // Whatever GetFromDB returns is used directly. The result is indexed below without
             // the null and table-count checks used by the HoursPackageResume readers.
             var ds = GetFromDB(sql);

             // The first table holds the package columns listed in the SELECT, in that order.
             return ds.Tables[0];
        }

        /// <summary>
        ///   Query to get all the hours of an employee between two dates
        /// </summary>
        /// <param name="dateInit"></param>
        /// <param name="dateEnd"></param>
        public DataTable GetRealHourBalanceByEmployeeBetweenDate(string idEmployee, DateTime dateInit, DateTime dateEnd)
        {
            // Both bounds are inclusive and compared with their time part. An end date at midnight
            // therefore excludes later rows on that same day.
            string sql = string.Format(@"SELECT   idHoursPackageRealTime, idEmployees, idType, date, nMinutes
                  FROM HoursPackageRealTime
                  WHERE deletedAt IS NULL AND date>='{0}' and date<='{1}' and idEmployees='{2}'",
                          track.domain.Helpers.Conversions.DateTimeToString(dateInit, "yyyy-MM-dd HH:mm:ss"),
                          track.domain.Helpers.Conversions.DateTimeToString(dateEnd, "yyyy-MM-dd HH:mm:ss"),
                          EscapeSql(idEmployee));

            // The result is read the same way as in GetRealHourBalanceByEmployeeDate.
            var ds = GetFromDB(sql);

            // The rows come back in no set order, because the query has no ORDER BY.
            return ds.Tables[0];
        }

        /// <summary>
        ///   Query to get all of the hour type 
        /// 
        ///   Total multiple type: This method only returns ONE TYPE!!!!
        /// </summary>
        /// <param name="date"</param>
        public DataTable GetRealHourBalanceByEmployeeDateType(string idEmployee, DateTime date, string idType)
        {
            // This is the same exact-instant match as GetRealHourBalanceByEmployeeDate, further
            // restricted to one type.
            string sql = string.Format(@"SELECT   idHoursPackageRealTime, idEmployees, idType, date, nMinutes
                  FROM HoursPackageRealTime
                  WHERE deletedAt IS NULL AND date='{0}' and idEmployees='{1}' and idType='{2}'",
                          track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), EscapeSql(idEmployee), EscapeSql(idType));

            // The result is used without checking for a null set.
            var ds = GetFromDB(sql);

            // The caller receives every matching live row of that one type.
            return ds.Tables[0];
        }

        /// <summary>
        ///   Query to insert a hour package to an employee in the database
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="idType"></param>
        /// <param name="date"></param>
        /// <param name="nMinutes"></param>
        public string InsertHourPackageRealTimeDB(string idEmployee, string idType, DateTime date, int nMinutes)
        {
            // The key is generated here rather than by the database, and it is returned so the
            // caller can address the new row later.
            string id = Guid.NewGuid().ToString();

            // The T-SQL set dateformat ymd statement makes the server read the date literal as
            // year-month-day whatever the session language. nMinutes is written as a quoted
            // literal and left to the server to convert.
            string query = string.Format(@"set dateformat ymd 
                    INSERT INTO HoursPackageRealTime (idHoursPackageRealTime, [idEmployees],[idType],[date],[nMinutes], createdAt)
                    VALUES ('{0}','{1}','{2}','{3}','{4}', '{5}')"
                , id, EscapeSql(idEmployee), EscapeSql(idType), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")
                , nMinutes, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The value ExecuteScalar reports is not inspected, and the generated id is returned
            // either way.
            ExecuteScalar(query);

            return id;
        }

        /// <summary>
        ///   Query to update a hour package to an employee in the database
        /// </summary>
        /// <param name="id"></param>
        /// <param name="idEmployee"></param>
        /// <param name="idType"></param>
        /// <param name="date"></param>
        /// <param name="nMinutes"></param>
        public int UpdateHourPackageRealDB(string id, string idEmployee, string idType, DateTime date, int nMinutes)
        {
            // The row is matched by id alone, with no deletedAt filter, so a soft-deleted package
            // can also be rewritten. The placeholders are out of order, with {4} as the id and {5}
            // as the update time.
            string query = string.Format(@"set dateformat ymd 
                    UPDATE HoursPackageRealTime
                    SET [idEmployees] = '{0}', [idType] = '{1}', [date] = '{2}', [nMinutes] = '{3}', updatedAt = '{5}'
                    WHERE idHoursPackageRealTime = '{4}'"
                , EscapeSql(idEmployee), EscapeSql(idType), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")
                , nMinutes, EscapeSql(id), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // Whatever ExecuteScalar reports is passed straight back to the caller.
            return ExecuteScalar(query);
        }

        /// <summary>
        ///   Query to delete a hour package to an employee in the database
        /// </summary>
        /// <param name="id"></param>
        public int DeleteHourPackageRealDB(string id)
        {
            // Only live rows are stamped, so deleting an already deleted package keeps its first
            // deletedAt.
            string query = string.Format(@"UPDATE HoursPackageRealTime SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idHoursPackageRealTime = '{0}' ", EscapeSql(id), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 1 is returned whether or not a row matched.
            return 1;
        }

        #endregion

        #region HourPackageReal for one specific type

        /// <summary>
        ///   Query to get all of the hour type 
        /// 
        ///   Total multiple type: This method only returns ONE TYPE!!!!
        /// </summary>
        /// <param name="type"</param>
        public DataTable GetRealHourBalanceByEmployeeTotalByTypeDT(string idEmployee, string type, DateTime date)
        {
            // The resume table is keyed by year and month taken from date; the day and time of
            // date play no part. InsertHourBalanceDate uses this row count only to decide whether
            // a resume row must be created.
            string sql = string.Format(@"SELECT   idHoursPackageRealResume, idEmployees, idType, Total
                  FROM HoursPackageRealTimeResume
                  WHERE deletedAt IS NULL AND idEmployees = '{0}' and idType= '{1}' and year= '{2}' and month= '{3}'", EscapeSql(idEmployee), EscapeSql(type), date.Year, date.Month);

            // The result is used without checking for a null set.
            var ds = GetFromDB(sql);

            // More than one row can come back if several live resume rows share employee, type and
            // month.
            return ds.Tables[0];
        }

        /// <summary>
        ///   Query to get all of the hour type 
        /// 
        ///   Total multiple type: This method only returns ONE TYPE!!!!
        /// </summary>
        /// <param name="type"</param>
        public int GetRealHourBalanceByEmployeeTotalByType(string idEmployee, int type)
        {
            // This sums Total over every month for the type. The int type is formatted directly
            // without escaping.
            string sql = string.Format(@"SELECT     idEmployees, SUM(Total) AS Total
                  FROM HoursPackageRealTimeResume
                  WHERE deletedAt IS NULL AND (idEmployees = '{0}') AND (idType = '{1}')
                  GROUP BY idEmployees", EscapeSql(idEmployee), type);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            // With GROUP BY, no matching rows yield no result row, which maps to 0 here.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                return Convert.ToInt32(ds.Tables[0].Rows[0]["Total"]);

            // A missing employee or type gives 0 rather than an error.
            return 0;
        }

        /// <summary>
        ///   Query to get all of the hour type 
        /// 
        ///   Total multiple type: This method only returns ONE TYPE!!!!
        /// </summary>
        public int GetRealHourBalanceByEmployeeTotalByTypeAndDate(string idEmployee, string type, DateTime date)
        {
            // This is the same sum limited to one year and month, so duplicate resume rows for
            // that month add together. InsertHourBalanceDate bases its adjustments on this value.
            string sql = string.Format(@"SELECT     idEmployees, SUM(Total) AS Total
                  FROM HoursPackageRealTimeResume
                  WHERE deletedAt IS NULL AND (idEmployees = '{0}') AND (idType = '{1}') AND year='{2}' AND month='{3}'
                  GROUP BY idEmployees", EscapeSql(idEmployee), EscapeSql(type), date.Year, date.Month);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            // The Total of the single grouped row is read and converted to an int.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                return Convert.ToInt32(ds.Tables[0].Rows[0]["Total"]);

            // No resume row for that month gives 0.
            return 0;
        }

        /// <summary>
        ///   Query to get all of the hour type 
        /// 
        ///   Total for all for and employee 
        /// </summary>
        public DataTable GetRealHourBalanceByEmployeeTotal(string idEmployee)
        {
            // This returns every live resume row of the employee across all types and months, one
            // row per type and month.
            string sql = string.Format(@"SELECT   idHoursPackageRealResume, idEmployees, idType, Total
                  FROM HoursPackageRealTimeResume
                  WHERE deletedAt IS NULL AND idEmployees = '{0}'", EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            // The rows come back in no set order.
            return ds.Tables[0];
        }

        /// <summary>
        ///   Query to insert a hour type in the resume
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="idType"></param>
        /// <param name="nMinutes"></param>
        public string InsertHourPackageRealTimeResumeDB(string idEmployee, string idType, int nMinutes, DateTime date)
        {
            // The key is generated client-side and returned.
            string id = Guid.NewGuid().ToString();

            // Year and month are copied from date into their own columns, and the month-scoped
            // reads and updates match on those columns. InsertHourBalanceDate always passes 0 as
            // the starting total.
            string query = string.Format(@"INSERT INTO [HoursPackageRealTimeResume] (idHoursPackageRealResume, [idEmployees], [idType], [Total], [year], [month], createdAt)
                  VALUES ('{0}','{1}','{2}','{3}','{4}','{5}', '{6}')",
                    id, EscapeSql(idEmployee), EscapeSql(idType), nMinutes, date.Year, date.Month, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The result of the insert is not checked.
            ExecuteScalar(query);

            // The id is returned even if the insert did nothing.
            return id;
        }

        /// <summary>
        ///   Query to update a hour package to an employee in the database
        /// </summary>
        /// <param name="id"></param>
        /// <param name="idType"></param>
        /// <param name="nMinutes"></param>
        public string UpdateHourPackageRealResumeDB(string id, string idEmployee, string idType, int nMinutes)
        {
            // The row is matched by resume id only, and nMinutes replaces Total outright rather
            // than being added to it.
            string query = string.Format(@"UPDATE HoursPackageRealTimeResume
                  SET [idEmployees] = '{0}',[idType] = '{1}',[Total] = '{2}', updatedAt = '{4}'
                  WHERE idHoursPackageRealResume='{3}'",
                    EscapeSql(idEmployee), EscapeSql(idType), nMinutes, EscapeSql(id), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The result of the update is not checked.
            ExecuteScalar(query);

            // The given id is echoed back, not a value read from the database.
            return id;
        }

        /// <summary>
        ///   Query to update a hour package to an employee in the database
        /// </summary>
        /// <param name="idType"></param>
        /// <param name="nMinutes"></param>
        public string UpdateHourPackageRealResumeOfEmpAndTypeDB(string idEmployee, string idType, int nMinutes, DateTime date)
        {
            // The WHERE clause has neither an id nor a deletedAt filter, so every resume row for
            // that employee, type, year and month, soft-deleted ones included, receives the same
            // Total.
            string query = string.Format(@"UPDATE HoursPackageRealTimeResume
                  SET  [Total] = '{2}', updatedAt = '{5}'
                  WHERE idEmployees='{0}' and idType='{1}' and year='{3}' and month='{4}'",
                    EscapeSql(idEmployee), EscapeSql(idType), nMinutes, date.Year, date.Month, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // ExecuteScalar's int result is turned into text for the caller.
            return ExecuteScalar(query).ToString();
        }

        /// <summary>
        ///   Query to delete a hour package to an employee in the database
        /// </summary>
        /// <param name="id"></param>
        public int DeleteHourPackageRealResumeDB(string id)
        {
            // Only a live resume row is stamped, keeping any earlier deletedAt.
            string query = string.Format(@"UPDATE HoursPackageRealTimeResume SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idHoursPackageRealResume = '{0}' ", EscapeSql(id), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 1 is returned whether or not a row matched.
            return 1;
        }

        #endregion

        #region HoursPackageResume

        /// <summary>
        ///   Query to insert resume hours to a date to an employee.
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="total"></param>
        /// <param name="date"></param>
        /// <param name="approved"></param>
        /// <param name="idTypeHourPackageReal"></param>
        public string InsertHoursPackageResume(string idEmployee, int total, DateTime date, bool approved, string idTypeHourPackageReal, bool justificationByEmployee)
        {

            // The key is generated client-side and returned on success.
            string id = Guid.NewGuid().ToString();

            // approved is written through bool formatting as True or False, while
            // justificationByEmployee goes through BoolToInt. Day, month and year are stored
            // beside date because the day and month readers below filter on those columns.
            string query = string.Format(string.Format(@"INSERT INTO [HoursPackageResume] (idHoursPackageResume, [idEmployee], [total], [date], [day], [month], [year], createdAt, approved, idTypeHourPackageReal, justificationByEmployee)
                  VALUES ('{0}','{1}','{2}','{3}','{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}')",
                        id, EscapeSql(idEmployee), total, track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), date.Day, date.Month, date.Year, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), approved, EscapeSql(idTypeHourPackageReal), track.domain.Helpers.Conversions.BoolToInt(justificationByEmployee)));

            // A non-negative ExecuteScalar result counts as success. Anything below zero makes the
            // method return the text -1 instead of the new id.
            if (ExecuteScalar(query) >= 0)
            {
                // The caller can address the new resume row by this id.
                return id;
            }

            // The failure marker is the text -1.
            return "-1";
        }

        /// <summary>
        ///   Query to delete a hour package
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <returns>value</returns>
        public int DeleteHoursPackageResumeById(string idHoursPackageResume)
        {
            // Only a live row is stamped.
            string query = string.Format(@"UPDATE HoursPackageResume SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned whether or not a row matched.
            return 0;
        }

        /// <summary>
        ///   Query to delete a hour package
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <returns>value</returns>
        public int DeleteHoursPackageResume(string idEmployee, DateTime date)
        {
            // Every live resume row of the employee on that calendar day is stamped, whatever time
            // its date column holds.
            string query = string.Format(@"UPDATE HoursPackageResume SET deletedAt = '{4}' WHERE deletedAt IS NULL AND idEmployee = '{0}' AND day = '{1}' AND month = '{2}' AND year = '{3}'", EscapeSql(idEmployee), date.Day, date.Month, date.Year, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update a hour package
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="total"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResume(string idHoursPackageResume, int total)
        {
            // Only total changes, matched by id with no deletedAt filter.
            string query = string.Format(@"UPDATE HoursPackageResume SET total = '{1}', updatedAt = '{2}' WHERE idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), total, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update a hour type
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="idTypeHourPackageReal"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResumeTypeAndLocked(string idHoursPackageResume, string idTypeHourPackageReal, bool locked)
        {
            // The type and the lock flag are set together. locked is written as BoolToInt's value.
            string query = string.Format(@"UPDATE HoursPackageResume SET idTypeHourPackageReal = '{1}', updatedAt = '{2}', locked = '{3}' WHERE idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), EscapeSql(idTypeHourPackageReal), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.BoolToInt(locked));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update a hour package
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="approved"></param>
        /// <param name="idTypeHourPackageReal"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResumeApproved(string idHoursPackageResume, bool approved, string idTypeHourPackageReal)
        {
            // approved goes through BoolToInt here, unlike the insert, which formats the bool
            // directly.
            string query = string.Format(@"UPDATE HoursPackageResume SET approved = '{1}', updatedAt = '{2}', idTypeHourPackageReal = '{3}' WHERE idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), track.domain.Helpers.Conversions.BoolToInt(approved), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(idTypeHourPackageReal));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update a hour package
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="justificationByEmployee"></param>
        /// <param name="notesByEmployee"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResumeJustificationAndNotesByEmployee(string idHoursPackageResume, bool justificationByEmployee, string notesByEmployee)
        {
            // The extra SET fragment stays empty unless the employee declines to justify.
            string blocked = "";
            // When justification is false, the row is also locked. When it is true, the current
            // locked value is left untouched.
            if (!justificationByEmployee)
            {
                // The fragment starts with a comma so it can be appended straight after updatedAt
                // in the SET list.
                blocked = ", locked = '1'";
            }

            // The notes are escaped because they are free text placed inside a quoted literal.
            string query = string.Format(@"UPDATE HoursPackageResume SET justificationByEmployee = '{0}', notesByEmployee = '{1}', updatedAt = '{2}'{3} WHERE idHoursPackageResume = '{4}' ", track.domain.Helpers.Conversions.BoolToInt(justificationByEmployee), EscapeSql(notesByEmployee), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), blocked, EscapeSql(idHoursPackageResume));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to get all the hours in a period
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageResume(string idEmployee, DateTime startDate, DateTime endDate, bool onlyPackageHours, bool all)
        {
            // An empty fragment means no type restriction.
            string onlyPackageQuery = "";
            if (onlyPackageHours)
            {
                // This keeps rows whose type is the fixed id written in this literal or has no
                // type at all. The same literal recurs in the month, manual and total readers
                // below.
                onlyPackageQuery = @" AND (hpr.idTypeHourPackageReal = '28e78659-e182-484f-9a16-3db0aaffd012' OR hpr.idTypeHourPackageReal IS NULL)";
            }

            // An empty fragment means rows of any approval state are returned.
            string allQuery = "";
            // With all false, rows explicitly set to not approved are left out, while unset
            // approval still counts.
            if (!all)
            {
                // Approved rows and rows with no approval value remain.
                allQuery = @"AND (hpr.approved = 'true' OR hpr.approved IS NULL)";
            }

            // BETWEEN is inclusive at both ends and compares the time part. Only rows the employee
            // justified are returned, joined to Employees for name and number, oldest first.
            string sql = string.Format(@"SELECT hpr.idHoursPackageResume, hpr.idEmployee, hpr.total, hpr.date, hpr.day, hpr.month, hpr.year, hpr.approved, hpr.idTypeHourPackageReal, e.name, e.number, hpr.locked, hpr.manual, hpr.totalManual, hpr.justificationByEmployee, hpr.notesByEmployee FROM HoursPackageResume hpr, Employees e WHERE hpr.deletedAt IS NULL AND hpr.idEmployee = '{0}'AND hpr.date BETWEEN '{1}' AND '{2}' AND e.idEmployees = hpr.idEmployee AND hpr.justificationByEmployee = 'true' {3} {4} ORDER BY hpr.date ASC ",
            EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
            track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), onlyPackageQuery, allQuery);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            // A null set or one with no tables falls through to logging.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The exact SQL is logged before the error line so the failing query can be seen.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetHoursPackageToApprove");

            // Callers must handle null, because no exception is raised here.
            return null;
        }

        /// <summary>
        ///   Query to get all the hours in a period to approve
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageToApprove(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Only rows explicitly marked not approved are pending. Rows with a null approved
            // value are not returned, and the order is unspecified.
            string sql = string.Format(@"SELECT hpr.idHoursPackageResume, hpr.idEmployee, hpr.total, hpr.date, hpr.day, hpr.month, hpr.year, e.name, e.number, hpr.locked, hpr.approved, hpr.totalManual, hpr.justificationByEmployee, hpr.notesByEmployee FROM HoursPackageResume hpr, Employees e WHERE hpr.deletedAt IS NULL AND hpr.idEmployee = '{0}'AND hpr.date BETWEEN '{1}' AND '{2}' AND hpr.approved = 'false' AND e.idEmployees = hpr.idEmployee AND hpr.justificationByEmployee = 'true' ",
            EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
            track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetHoursPackageToApprove");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///  Obter os pacotes de horas não justificados pelo utilizador numa determinada janela de tempo
        /// </summary>
        public DataTable GetHoursPackageToJustificationByEmployee(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // This selects rows the employee has not justified and that are not locked. A row
            // locked by declining justification therefore drops out.
            string sql = string.Format(@"SELECT hpr.idHoursPackageResume, hpr.idEmployee, hpr.total, hpr.date, hpr.day, hpr.month, hpr.year, e.name, e.number, hpr.locked, hpr.approved, hpr.totalManual, hpr.justificationByEmployee, hpr.notesByEmployee FROM HoursPackageResume hpr, Employees e WHERE hpr.deletedAt IS NULL AND hpr.idEmployee = '{0}'AND hpr.date BETWEEN '{1}' AND '{2}' AND hpr.justificationByEmployee = 'false' AND e.idEmployees = hpr.idEmployee AND hpr.locked = 'false' ",
                                 EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                                 track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetHoursPackageToApprove");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get all the hours in a day
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageResumeDay(string idEmployee, DateTime date)
        {
            // Matching on day, month and year selects the calendar day whatever time is stored in
            // date. SELECT * returns every column of the table.
            string sql = string.Format(@"SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee = '{0}'AND day = '{1}' AND month = '{2}' AND year = '{3}' ",
               EscapeSql(idEmployee), date.Day,
               date.Month, date.Year);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetHoursPackageResumeDay");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get manual records from a month of an employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="month"></param>
        /// <param name="year"</param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageManualFromMonthOfEmployee(string idEmployee, int month, int year)
        {
            // This selects manual rows of one month that are approved or have no approval value,
            // limited to the fixed type id or no type.
            string sql = string.Format(@"SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee = '{0}' AND month = '{1}' AND year = '{2}' AND (approved IS NULL OR approved = 'true' ) AND (idTypeHourPackageReal IS NULL OR idTypeHourPackageReal = '28e78659-e182-484f-9a16-3db0aaffd012' ) AND manual = 1 ", EscapeSql(idEmployee), month, year);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL and the month key are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromMonthOfEmployee: idEmployee  " + idEmployee + "  month " + month.ToString() + "  year  " + year.ToString());

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get all the total hours in a period that the user was that approved and he justified by employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="month"></param>
        /// <param name="year"</param>
        /// <param name="day="-1"</param>
        /// <returns>List<object></returns>
        public DataTable GetTotalHoursPackageFromMonthOfEmployee(string idEmployee, int month, int year, int day = -1)
        {
            // The default day of -1 leaves the whole month in the sum.
            string excludeDay = "";
            // Any other day value removes that day from the sum.
            if (day != -1)
            {
                // Example: day 15 adds AND day <> '15', so the month total leaves that day out.
                excludeDay = string.Format(@"AND day <> '{0}'", day);
            }

            // An aggregate without GROUP BY always yields one row, and that row holds DBNull when
            // nothing matches. Callers must check for that before converting.
            string sql = string.Format(@"SELECT SUM(total) FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee = '{0}' AND month = '{1}' AND year = '{2}' AND (approved IS NULL OR approved = 'true' ) AND (idTypeHourPackageReal IS NULL OR idTypeHourPackageReal = '28e78659-e182-484f-9a16-3db0aaffd012' ) AND justificationByEmployee = 'true' {3} ", EscapeSql(idEmployee), month, year, excludeDay);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL and the month key are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromMonthOfEmployee: idEmployee  " + idEmployee + "  month " + month.ToString() + "  year  " + year.ToString());

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get all the total hours of an employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public DataTable GetTotalHoursPackageFromEmployee(string idEmployee)
        {
            // This is the all-time sum of justified rows, with no approval or type filter, unlike
            // the month sum above. It returns one row, which holds DBNull when nothing matches.
            string sql = string.Format(@"SELECT SUM(total) FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee = '{0}' AND justificationByEmployee = 'true'", EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL and the employee id are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromEmployee: idEmployee  " + idEmployee);

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to insert balance
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <param name="balance"></param>
        public int InsertHoursPackage(string idEmployee, DateTime date, int balance)
        {

            // The key is generated but not returned; the method returns 0.
            string id = Guid.NewGuid().ToString();

            // Month and year are taken from date into their own columns, which UpdateHoursPackage
            // and DeleteHoursPackage match on.
            string query = string.Format(@"INSERT INTO [HoursPackage] (idHoursPackage, [idEmployee], [date], [month], [year], balance, createdAt)
                  VALUES ('{0}','{1}','{2}','{3}','{4}','{5}', '{6}')",
                        id, EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), date.Month, date.Year, balance, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The result of the insert is not checked.
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update balance
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <param name="balance"></param>
        public int UpdateHoursPackage(string idEmployee, DateTime date, int balance)
        {
            // Every row for that employee, month and year, soft-deleted or not, receives the new
            // balance.
            string query = string.Format(@"UPDATE [HoursPackage] SET balance = '{0}', updatedAt = '{1}' WHERE idEmployee = '{2}' AND month = '{3}' AND year = '{4}' ", balance, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(idEmployee), date.Month, date.Year);
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to delete a hour package
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <returns>value</returns>
        public int DeleteHoursPackage(string idEmployee, DateTime date)
        {
            // This stamps every live balance row of the employee's month.
            string query = string.Format(@"UPDATE HoursPackage SET deletedAt = '{3}' WHERE deletedAt IS NULL AND idEmployee = '{0}' AND month = '{1}' AND year = '{2}'", EscapeSql(idEmployee), date.Month, date.Year, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to get balance from all
        /// </summary>
        /// <returns>List<object></returns>
        public DataTable GetAllHoursPackage()
        {
            // No employee filter is applied, so every live balance row is returned.
            string sql = "SELECT idHoursPackage, idEmployee, date, month, year, balance FROM HoursPackage WHERE deletedAt IS NULL ";

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetAllHoursPackage");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to balance from all by id and date
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <returns>List<object></returns>
        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndDate(string idEmployee, int month, int year)
        {
            // Month and year come in as ints and are compared with the stored month and year
            // columns.
            string sql = string.Format(@"SELECT idHoursPackage, idEmployee, date, month, year, balance FROM HoursPackage WHERE deletedAt IS NULL AND idEmployee = '{0}' AND month = '{1}' AND year = '{2}'", EscapeSql(idEmployee), month, year);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetAllHoursPackage");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to balance from all by id
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public DataTable GetAllHoursPackageFiltrerByIdEmployee(string idEmployee)
        {
            // The newest balance comes first.
            string sql = string.Format(@"SELECT idHoursPackage, idEmployee, date, month, year, balance FROM HoursPackage WHERE deletedAt IS NULL AND idEmployee = '{0}' ORDER BY date DESC", EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The returned table gets an extra text column filled row by row below.
                    DataTable table = ds.Tables[0];

                    // Add new colum formats
                    table.Columns.Add("balanceStr", typeof(string));

                    // Add columns for format style
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // balance is read as minutes and must be non-null in every row for the
                        // conversion to succeed.
                        TimeSpan timeSpan = TimeSpan.FromMinutes(Convert.ToInt32(table.Rows[i]["balance"]));

                        // (int)TotalHours truncates toward zero and mm prints the minute part as
                        // two digits, then any minus sign is stripped. Example: -90 minutes gives
                        // -1:30, which becomes 1:30.
                        string time = string.Format("{0}:{1:mm}", (int)timeSpan.TotalHours, timeSpan).Replace("-", "");

                        // The hours are padded to two digits. 1:30 becomes 01:30, while 10:00 and
                        // longer values stay as they are.
                        if (time.Length < 5)
                        {
                            time = "0" + time;
                        }

                        // The sign is restored from the total, so -30 minutes, whose hour part 0
                        // carries no sign, still ends as -00:30.
                        if (timeSpan.TotalMinutes < 0.0)
                        {
                            time = "-" + time;
                        }

                        // The formatted text is stored in the added column of the current row.
                        table.Rows[i]["balanceStr"] = time;
                    }

                    // The same table is returned, now with balanceStr filled in.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetAllHoursPackage");

            // A null return means the query produced no table.
            return null;
        }
        /// <summary>
        ///   Query to balance from all by id and period
        /// </summary>
        /// <param name="idEmployeesList"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns>List<object></returns>
        public DataTable GetAllHoursPackageFiltrerByAllEmployeesMonth(string idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // The IN list comes from QuoteSqlList. The join drops balance rows whose employee or
            // department row is missing or soft-deleted. Results are ordered by employee number,
            // then date.
            string sql = string.Format(@"SELECT hp.idHoursPackage, hp.idEmployee, hp.date, hp.month, hp.year, hp.balance, e.number, e.name, d.name AS depName, e.rhEmployeeNumber FROM HoursPackage hp, Employees e, Department d
                WHERE hp.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND hp.idEmployee IN ({0}) AND hp.idEmployee = e.idEmployees AND hp.date BETWEEN '{1}' AND '{2}' AND e.idDepartment = d.idDepartment
                ORDER BY e.number, hp.date", QuoteSqlList(idEmployeesList), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), 
                track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The returned table gets an extra text column filled below.
                    DataTable table = ds.Tables[0];

                    // Add new colum formats
                    table.Columns.Add("balanceStr", typeof(string));

                    // Add columns for format style
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // This is the same minutes-to-text conversion as in
                        // GetAllHoursPackageFiltrerByIdEmployee.
                        TimeSpan timeSpan = TimeSpan.FromMinutes(Convert.ToInt32(table.Rows[i]["balance"]));

                        // Hours are truncated, the minute part is printed as two digits, and the
                        // minus is stripped.
                        string time = string.Format("{0}:{1:mm}", (int)timeSpan.TotalHours, timeSpan).Replace("-", "");

                        // Single-digit hours are padded to two digits.
                        if (time.Length < 5)
                        {
                            time = "0" + time;
                        }

                        // The minus is restored from the total's sign.
                        if (timeSpan.TotalMinutes < 0.0)
                        {
                            time = "-" + time;
                        }

                        // The formatted text is stored in the added column of the current row.
                        table.Rows[i]["balanceStr"] = time;
                    }

                    // The table is returned with balanceStr filled in.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetAllHoursPackage");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to balance from all by id and period
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <returns>List<object></returns>
        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(string idEmployee, DateTime date)
        {
            // This keeps months strictly before date's month. Example: for month 3 of year Y it
            // returns months 1 and 2 of Y and every month of earlier years, but not month 3.
            string sql = string.Format(@"SELECT idHoursPackage, idEmployee, date, month, year, balance FROM HoursPackage WHERE deletedAt IS NULL AND idEmployee = '{0}' AND ((month < '{1}' AND year <= '{2}') OR (year < '{2}')) ORDER BY date DESC ", EscapeSql(idEmployee), date.Month, date.Year);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetAllHoursPackage");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to clear all the hours package of an employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public int ClearHoursPackage(string idEmployee)
        {
            // Two UPDATE statements share one batch and one timestamp, soft-deleting the
            // employee's live monthly balances and daily resume rows together.
            string sql = string.Format(@"UPDATE HoursPackage SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idEmployee = '{0}'; UPDATE HoursPackageResume SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idEmployee = '{0}';  ",
              EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The batch runs in a single ExecuteScalar call.
            ExecuteScalar(sql);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to get all the hours of an employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageResume(string idEmployee)
        {
            // This overload has no date range. It returns every justified row of the employee that
            // is approved or has no approval value, oldest first, with no type filter.
            string sql = string.Format(@"SELECT hpr.idHoursPackageResume, hpr.idEmployee, hpr.total, hpr.date, hpr.day, hpr.month, hpr.year, hpr.approved, hpr.idTypeHourPackageReal, e.name, e.number, hpr.locked, hpr.justificationByEmployee, hpr.notesByEmployee FROM HoursPackageResume hpr, Employees e WHERE hpr.deletedAt IS NULL AND hpr.idEmployee = '{0}' AND (hpr.approved = 'true' OR hpr.approved IS NULL) AND e.idEmployees = hpr.idEmployee AND hpr.justificationByEmployee = 'true' ORDER BY hpr.date ASC ",
            EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL is logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetHoursPackageToApprove");

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get all manual adjustments added by user
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageManualAdjustments(string idEmployee)
        {
            // Note the employee column here is idEmployees, not idEmployee as in
            // HoursPackageResume.
            string sql = string.Format(@"SELECT * FROM HoursPackageManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}'", EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The returned table gets an extra text column filled below.
                    DataTable table = ds.Tables[0];

                    // Add new colum formats
                    table.Columns.Add("balanceStr", typeof(string));

                    // Add columns for format style
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // The adjustment balance is treated as minutes and formatted like the
                        // monthly balances, for example -90 giving -01:30.
                        TimeSpan timeSpan = TimeSpan.FromMinutes(Convert.ToInt32(table.Rows[i]["balance"]));

                        // Hours are truncated, the minute part is printed as two digits, and the
                        // minus is stripped.
                        string time = string.Format("{0}:{1:mm}", (int)timeSpan.TotalHours, timeSpan).Replace("-", "");

                        // Single-digit hours are padded to two digits.
                        if (time.Length < 5)
                        {
                            time = "0" + time;
                        }

                        // The minus is restored from the total's sign.
                        if (timeSpan.TotalMinutes < 0.0)
                        {
                            time = "-" + time;
                        }

                        // The formatted text is stored in the added column of the current row.
                        table.Rows[i]["balanceStr"] = time;
                    }

                    // The table is returned with balanceStr filled in.
                    return ds.Tables[0];
                }
            }

            // The SQL and the employee id are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromEmployee: idEmployee  " + idEmployee);

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to get all manual adjustments added by user on a specifc month and year
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="month"></param>
        /// <param name="year"</param>
        /// <returns>List<object></returns>
        public DataTable GetHoursPackageManualAdjustmentsByDate(string idEmployee, int month, int year)
        {
            // This matches one month and year exactly and adds no formatted column.
            string sql = string.Format(@"SELECT * FROM HoursPackageManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}' AND month = '{1}' AND year = '{2}'", EscapeSql(idEmployee), month, year);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The first table is returned.
                    return ds.Tables[0];
                }
            }

            // The SQL and the employee id are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromEmployee: idEmployee  " + idEmployee);

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to insert a manual adjustments on the balance
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <param name="balance"></param>
        public int InsertHoursPackageManualAdjustments(string idEmployees, int month, int year, int balance)
        {
            // The key is generated but not returned.
            string id = Guid.NewGuid().ToString();

            // Month and year are stored as given, with no date column.
            string query = string.Format(@"INSERT INTO [HoursPackageManualAdjustments] (idHoursPackageManualAdjustments, [idEmployees], [month], [year], balance, createdAt)
                  VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')",
                        id, EscapeSql(idEmployees), month, year, balance, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The result of the insert is not checked.
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to delete manual adjustments of the balance
        /// </summary>
        /// <param name="idHoursPackageManualAdjustments"></param>
        public int DeleteHoursPackageManualAdjustments(string idHoursPackageManualAdjustments)
        {
            // Only a live adjustment is stamped.
            string query = string.Format(@"UPDATE HoursPackageManualAdjustments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idHoursPackageManualAdjustments = '{0}' ", EscapeSql(idHoursPackageManualAdjustments), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update the locked state
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="locked"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResumeLocked(string idHoursPackageResume, bool locked)
        {
            // The row is matched by id only, and locked is written as BoolToInt's value.
            string query = string.Format(@"UPDATE HoursPackageResume SET locked = '{1}', updatedAt = '{2}' WHERE idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), track.domain.Helpers.Conversions.BoolToInt(locked), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to get all the total hours in a period that the user was that approved and he justified by employee
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="option">0 => Positives and Negatives, 1=> Only Positives, 2=> Only Negatives</param>
        /// <param name="includeManual">Whether or not to include manual adjustments</param>
        /// <returns>int total</returns>
        public int GetTotalHoursPackageFromEmployeeAndDate(string idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual)
        {
            // The total stays 0 when the query returns nothing usable.
            int total = 0;

            // Get vars ready for total option
            string totalOp = "";
            // Option 1 keeps only positive daily totals. Option 2 keeps only negative ones, and
            // any other value keeps both.
            if (option == 1)
            {
                // The fragment is appended to the WHERE clause of the sum.
                totalOp = " AND total > 0 ";
            }
            else if (option == 2)
            {
                totalOp = " AND total < 0 ";
            }

            // approved must be exactly true here; rows with a null approval value are excluded,
            // unlike the month readers. The end bound is pushed to 23:59:59 of endDate's day, so
            // every row on that day counts whatever its time.
            string sql = string.Format(@"SELECT SUM(total) as total FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee = '{0}' AND date BETWEEN '{1}' AND '{2}' AND approved = 'true' AND justificationByEmployee = 'true' AND (idTypeHourPackageReal IS NULL OR idTypeHourPackageReal = '28e78659-e182-484f-9a16-3db0aaffd012' )  {3} ", EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate.Date.AddDays(1).AddSeconds(-1), "yyyy-MM-dd HH:mm:ss"), totalOp);

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // When nothing matches, SUM yields DBNull, whose text is empty, so the
                    // conversion is skipped and the total stays 0.
                    if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                    {
                        // The single aggregate value is converted to an int.
                        total = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    }
                }
            }

            // Manual adjustments are added on top when requested. Their window ignores startDate.
            if (includeManual)
            {
                // Manual adjustments
                sql = string.Format(@"SELECT SUM(balance) as total FROM HoursPackageManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}' AND ((month <= '{1}' AND year <= '{2}') OR year < '{2}')", EscapeSql(idEmployee), endDate.Month, endDate.Year);

                // The query is executed with GetFromDB.
                ds = GetFromDB(sql);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // A DBNull sum is skipped, so having no adjustments adds nothing.
                        if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                        {
                            // The adjustment sum is added to any resume total already found.
                            total += Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }

            // The result is in the same minutes unit as the stored totals.
            return total;
        }

        /// <summary>
        ///   Query to get the total compensatory break of an employee in a period
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="option">0 => Positives and Negatives, 1=> Only Positives, 2=> Only Negatives</param>
        /// <param name="includeManual">Whether or not to include manual adjustments</param>
        /// <returns>int total</returns>
        public int GetTotalCompensatoryBreakFromEmployeeAndDate(string idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual, bool onlyManual)
        {
            // Values here are seconds, taken from compensatoryBreakSeconds and the adjustment
            // balance.
            int total = 0;
            string sql;

            // With onlyManual set, the WorkResume sum is skipped entirely.
            if (!onlyManual)
            {

                // Get vars ready for total option
                string totalOp = "";
                // Option 1 keeps positive values and option 2 negative ones; any other value keeps
                // both.
                if (option == 1)
                {
                    // The fragment is appended to the WHERE clause of the WorkResume sum.
                    totalOp = " AND compensatoryBreakSeconds > 0 ";
                }
                else if (option == 2)
                {
                    totalOp = " AND compensatoryBreakSeconds < 0 ";
                }

                // The end bound is extended to 23:59:59 of endDate's day, as in the hours total.
                sql = string.Format(@"SELECT SUM(compensatoryBreakSeconds) as total FROM WorkResume WHERE deletedAt IS NULL AND idEmployee = '{0}' AND date BETWEEN '{1}' AND '{2}' {3} ", EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate.Date.AddDays(1).AddSeconds(-1), "yyyy-MM-dd HH:mm:ss"), totalOp);

                // The query is executed with GetFromDB.
                var ds = GetFromDB(sql);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // A DBNull sum is skipped, so the total stays 0.
                        if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                        {
                            // The WorkResume sum becomes the starting total.
                            total = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }

            // With includeManual set, this adds every adjustment dated strictly before endDate as
            // given, without the end-of-day extension and without a start bound.
            if (includeManual)
            {
                // Manual adjustments
                sql = string.Format(@"SELECT SUM(balance) as total FROM CompensatoryBreakManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}' AND date < '{1}'", EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

                // The query is executed with GetFromDB.
                var ds = GetFromDB(sql);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // A DBNull sum is skipped, so having no adjustments adds nothing.
                        if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                        {
                            // The adjustment sum is added to the running total.
                            total += Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }

            // With onlyManual set, this adds adjustments between startDate and endDate inclusive.
            // If includeManual is also true, both adjustment sums are added.
            if (onlyManual)
            {
                // Manual adjustments
                sql = string.Format(@"SELECT SUM(balance) as total FROM CompensatoryBreakManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}' AND date BETWEEN '{1}' AND '{2}' ", EscapeSql(idEmployee), track.domain.Helpers.Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), track.domain.Helpers.Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

                // The query is executed with GetFromDB.
                var ds = GetFromDB(sql);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // A DBNull sum is skipped, so having no adjustments adds nothing.
                        if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                        {
                            // The in-range adjustment sum is added to the running total.
                            total += Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }

            // The total is returned in seconds.
            return total;
        }


        /// <summary>
        ///   Query to get all manual adjustments added by user
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns>List<object></returns>
        public DataTable GetCompensatoryBreakManualAdjustments(string idEmployee)
        {
            // Note the employee column is idEmployees.
            string sql = string.Format(@"SELECT * FROM CompensatoryBreakManualAdjustments WHERE deletedAt IS NULL AND idEmployees = '{0}'", EscapeSql(idEmployee));

            // The query is executed with GetFromDB.
            var ds = GetFromDB(sql);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // The returned table gets an extra text column filled below.
                    DataTable table = ds.Tables[0];

                    // Add new colum formats
                    table.Columns.Add("balanceStr", typeof(string));

                    // Add columns for format style
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // This balance is in seconds, hence FromSeconds. Example: 5400 seconds
                        // gives 1:30, padded to 01:30, and -5400 gives -01:30.
                        TimeSpan timeSpan = TimeSpan.FromSeconds(Convert.ToInt32(table.Rows[i]["balance"]));

                        // Hours are truncated, the minute part is printed as two digits, and the
                        // minus is stripped.
                        string time = string.Format("{0}:{1:mm}", (int)timeSpan.TotalHours, timeSpan).Replace("-", "");

                        // Single-digit hours are padded to two digits.
                        if (time.Length < 5)
                        {
                            time = "0" + time;
                        }

                        // The minus is restored from the total's sign.
                        if (timeSpan.TotalMinutes < 0.0)
                        {
                            time = "-" + time;
                        }

                        // The formatted text is stored in the added column of the current row.
                        table.Rows[i]["balanceStr"] = time;
                    }

                    // The table is returned with balanceStr filled in.
                    return ds.Tables[0];
                }
            }

            // The SQL and the employee id are logged before returning null.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("GetTotalHoursPackageFromEmployee: idEmployee  " + idEmployee);

            // A null return means the query produced no table.
            return null;
        }

        /// <summary>
        ///   Query to insert a manual adjustments on the balance
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <param name="date"></param>
        /// <param name="balance"></param>
        public int InsertCompensatoryBreakManualAdjustments(string idEmployees, DateTime date, int balance)
        {
            // The key is generated but not returned.
            string id = Guid.NewGuid().ToString();

            // This table stores a full date instead of month and year columns. The compensatory
            // readers filter on that date.
            string query = string.Format(@"INSERT INTO [CompensatoryBreakManualAdjustments] (idCompensatoryBreakManualAdjustments, [idEmployees], [date], balance, createdAt)
                  VALUES ('{0}','{1}','{2}','{3}','{4}')",
                        id, EscapeSql(idEmployees), track.domain.Helpers.Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), balance, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            // The result of the insert is not checked.
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to delete manual adjustments of the balance
        /// </summary>
        /// <param name="idCompensatoryBreakManualAdjustments"></param>
        public int DeleteCompensatoryBreakManualAdjustments(string idCompensatoryBreakManualAdjustments)
        {
            // Only a live adjustment is stamped.
            string query = string.Format(@"UPDATE CompensatoryBreakManualAdjustments SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCompensatoryBreakManualAdjustments = '{0}' ", EscapeSql(idCompensatoryBreakManualAdjustments), track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }

        /// <summary>
        ///   Query to update a hour package
        /// </summary>
        /// <param name="idHoursPackageResume"></param>
        /// <param name="manual"></param>
        /// <param name="totalManual"></param>
        /// <returns>value</returns>
        public int UpdateHoursPackageResumeManual(string idHoursPackageResume, bool manual, int totalManual)
        {
            // Setting a manual total also marks the row as justified by the employee, so it
            // becomes visible to the justified-only readers.
            string query = string.Format(@"UPDATE HoursPackageResume SET manual = '{1}', totalManual = '{2}', updatedAt = '{3}', justificationByEmployee = 'true' WHERE idHoursPackageResume = '{0}' ", EscapeSql(idHoursPackageResume), track.domain.Helpers.Conversions.BoolToInt(manual), totalManual, track.domain.Helpers.Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(query);

            // 0 is returned regardless of the outcome.
            return 0;
        }
        #endregion
    }
}
