/*
 * Payroll data access against SQL Server: each method builds SQL text with String.Format and sends
 * it to ExecuteScalar for writes or GetFromDB for reads. Most reads return the first table or the
 * whole DataSet, or null when no table comes back. Text values pass through SqlText, and dates are
 * written with the pattern "yyyy-MM-dd HH:mm:ss" behind SET DATEFORMAT ymd. The class covers
 * payroll template lines, per-employee salary and template lines for a start/end period, month
 * salary records, and the social security (RH_ManageSS) and IRS bracket (RH_ManageIRS) tables.
 * CalculateIRS reads those brackets to pick one and compute a tax value. Period records are
 * matched on exact startDate and endDate, so a read must pass the same two values used when the
 * rows were written.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using track.infrastructure.logging;
using track.domain.Helpers;

namespace Data
{
    /// <summary>
    /// Every query is a string assembled in code; new keys come from Guid.NewGuid in C# or NEWID()
    /// in SQL, and the RH_ManageSS and RH_ManageIRS rows are hidden by setting deletedAt rather
    /// than being removed.
    /// </summary>
    public class Payroll : MainObject
    {
        #region class

        /// <summary>
        /// The connection string is handed to SetConnection once, when the object is built.
        /// </summary>
        public Payroll(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// Doubles each single quote so a value placed between the quotes of a SQL literal keeps
        /// its quote instead of ending the literal, e.g. O'Neil becomes O''Neil; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion class

        #region Buildup

        /// <summary>
        /// Rebuilds one employee's salary lines for a period in three ordered steps: remove the old
        /// lines, copy every template line, then overwrite formulas by Code from dataResult.
        /// </summary>
        public void addEmplPayroll(DataTable dataResult, string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The delete runs first so that running this again for the same employee and period
            // replaces the lines instead of adding a second copy of every template line.
            string strSQLDEl = string.Format("SET DATEFORMAT ymd DELETE FROM RH_EmployeeSalary WHERE idEmployee='{0}' AND " +
                " startDate = '{1}' AND endDate = '{2}'", SqlText(idEmployee),
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(strSQLDEl, false);

            // Copies every RH_TemplatePayroll row, giving each a fresh NEWID() key and the
            // employee and period as literals, and keeps Ord, Type, Code, Description, Formula and
            // idPerfilEmployee from the template.
            string strSQL = string.Format("SET DATEFORMAT ymd INSERT INTO RH_EmployeeSalary (idEmployeeSalary, idEmployee, startDate, endDate, Ord, Type, Code, " +
                " Description, Formula, idPerfilEmployee)\r\n" +
                "                                                    SELECT NEWID(), '{0}', '{1}', '{2}', Ord, Type, Code, " +
                " Description, Formula, idPerfilEmployee\r\n" +
                "                                                    FROM RH_TemplatePayroll", SqlText(idEmployee),
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(strSQL, false);

            // The updates must come after the insert because they only match rows that the copy
            // has just created.
            string strSQLUpdate = "";
            // One UPDATE per row of dataResult, each ended with a semicolon, so that all of them
            // go to the server in one ExecuteScalar call.
            for(int i = 0; i < dataResult.Rows.Count; i++)
            {
                // For a row with Code A and Formula x*2 this gives UPDATE ... SET formula = 'x*2'
                // WHERE Code = 'A' AND the same employee and period; a Code not found in the
                // template updates nothing.
                strSQLUpdate += string.Format("UPDATE RH_EmployeeSalary SET formula = '{4}' WHERE Code = '{0}' AND idEmployee = '{1}' AND " +
                    "startDate = '{2}' AND endDate = '{3}' ;",
                    SqlText(dataResult.Rows[i]["Code"].ToString()),
                    SqlText(idEmployee),
                    Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                    Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                    SqlText(dataResult.Rows[i]["Formula"].ToString()));
            }
            ExecuteScalar(strSQLUpdate, false);
        }

        #endregion Buildup

        #region Employee Payroll

        /// <summary>
        /// Returns the employee's RH_EmployeePayroll rows with number, name, department name,
        /// fiscal number and social security number from Employees and Department.
        /// </summary>
        public DataTable GetEmpPayroll(string idEmployee)
        {
            // The comma joins act as inner joins, so an employee whose idDepartment has no
            // Department row gives no result.
            string strSQL = string.Format("SELECT e.number, e.name, d.name as department, e.fiscalnumber, e.socialSecurity, re.* " +
                "FROM Employees e, RH_EmployeePayroll re, Department d " +
                "WHERE " +
                " e.idDepartment = d.idDepartment and re.idEmployee = e.idEmployees and re.idEmployee = '{0}' ", SqlText(idEmployee));

            DataSet ds = GetFromDB(strSQL);
            // Null when GetFromDB gives no DataSet or a DataSet with no tables; an empty table is
            // still returned as a table.
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        #endregion Employee Payroll

        #region Employee Salary Balcade

        /// <summary>
        /// Returns the salary lines stored for one employee and exactly this start and end, with
        /// the same employee and department columns as GetEmpPayroll.
        /// </summary>
        public DataTable GetEmpSalary(string idEmployee, DateTime startDate, DateTime endDate)
        {
            string strSQL = string.Format("SELECT e.number, e.name, d.name as department, e.fiscalnumber, e.socialSecurity, es.* " +
                "FROM Employees e, RH_EmployeeSalary es, Department d " +
                "WHERE " +
                " e.idDepartment = d.idDepartment and es.idEmployee = e.idEmployees and es.idEmployee = '{0}' ", SqlText(idEmployee));

            DataSet ds;
            // Both bounds are compared for equality with the stored values, so a period that
            // differs by even a second returns no rows.
            strSQL += string.Format(" and es.startDate = '{0}' and es.endDate = '{1}'", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
            
            ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        #endregion Employee Salary Balcade

        #region TaxGuide

        /// <summary>
        /// Returns every RH_TaxGuide row unfiltered, or null when no table comes back.
        /// </summary>
        public DataTable GetTaxGuide()
        {
            string strSQL = string.Format("SELECT * FROM RH_TaxGuide");

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        #endregion TaxGuide

        #region Employee Salary

        /// <summary>
        /// Returns the whole DataSet with the employee's payroll rates, marital status, deficiency
        /// and social security scheme taxes; any exception is logged and turned into null.
        /// </summary>
        public DataSet GetEmployeePayrollRate(string idEmployee)
        {
            try
            {
                // The LEFT JOINs keep the RH_EmployeePayroll row even when its ManageSS or
                // employee has no match; those columns then come back as NULL.
                string strSQL = string.Format(" SET DATEFORMAT ymd SELECT p.idEmployee, p.Dependents, p.Holders, p.GrossSalary, p.ValueHour, p.SyndicateRate,\r\n" +
                                            "                                            p.RateFoodAllowance,p.RateIRS, e.deficiency, e.maritalStatus, s.description, s.employeeTax, s.companyTax, p.payIRT\r\n" +
                                            "                                            FROM RH_EmployeePayroll p\r\n" +
                                            "\t\t\t\t\t\t\t\t\t\t\tLEFT JOIN RH_ManageSS s ON p.ManageSS = s.idManageSS\r\n" +
                                            "\t\t\t\t\t\t\t\t\t\t\tLEFT JOIN Employees e ON e.idEmployees = p.idEmployee\r\n" +
                                            "\t\t\t\t\t\t\t\t\t\t\twhere p.idEmployee = '{0}'"
                                            , SqlText(idEmployee));

                DataSet ds = GetFromDB(strSQL);
                if (ds != null)
                    if (ds.Tables.Count > 0)
                        return ds;
            }
            catch (Exception e)
            {
                // The error is logged with an empty message, and control falls through to the null
                // return below.
                AppLog.Log.Error("", e);
            }

            return null;
        }

        /// <summary>
        /// Returns the payroll template lines as a DataSet, or null when no table comes back.
        /// </summary>
        public DataSet GetEmployeePayroll(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The bounds are widened to whole days: a start at 14:30 becomes 00:00:00 of that day
            // and an end becomes 23:59:59 of its day.
            DateTime beginerMounth = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            DateTime endMounth = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);

            string strSQL;
            // The query reads every template line in Ord order with no employee or date filter in
            // its text.
            strSQL = "SET DATEFORMAT ymd SELECT t.Ord, t.Type, t.Code, t.Description, t.Formula, t.idPerfilEmployee FROM RH_TemplatePayroll t ORDER BY t.Ord";

            string strSQL2 = string.Format(strSQL, idEmployee, Conversions.DateTimeToString(beginerMounth, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endMounth, "yyyy-MM-dd HH:mm:ss"));
            DataSet ds = GetFromDB(strSQL2);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds;
            return null;
        }

        #endregion Employee Salary

        #region Manage SS

        /// <summary>
        /// Inserts a social security scheme with a new GUID and createdAt set to now, and returns
        /// that GUID so the caller can refer to the row.
        /// </summary>
        public string AddManageSS(string code, string Description, string CompanyTax, string EmployeeTax, bool enable)
        {
            string idManageSS = Guid.NewGuid().ToString();

            // companyTax and employeeTax are taken as text and written as quoted literals, so any
            // conversion to a number is left to the server.
            string strSql = "SET DATEFORMAT ymd INSERT INTO [RH_ManageSS] (idManageSS, [code],[description],[companyTax],[employeeTax],[enable], createdAt) " +
                " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')";

            string strSQL = String.Format(strSql, idManageSS, SqlText(code), SqlText(Description), SqlText(CompanyTax), SqlText(EmployeeTax), Conversions.BoolToInt(enable), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSQL, false);

            // The id is created in C# before the insert, which lets it be returned without reading
            // it back from the database.
            return idManageSS;
        }

        /// <summary>
        /// Overwrites every editable column of one scheme and stamps updatedAt; it returns 0
        /// whatever the number of rows affected.
        /// </summary>
        public int UpdateManageSS(string idManageSS, string code, string description, string companyTax, string employeeTax, bool enable)
        {
            // Placeholders follow argument order, not their place in the text: {4} is enable, {5}
            // the id in the WHERE clause and {6} updatedAt.
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_ManageSS] SET [code] = '{0}' , [description] = '{1}', [companyTax] = '{2}', [employeeTax] = '{3}', [enable] = '{4}', updatedAt = '{6}' " +
                "WHERE [idManageSS] = '{5}'";

            string strSQL = String.Format(strSql, SqlText(code), SqlText(description), SqlText(companyTax), SqlText(employeeTax), Conversions.BoolToInt(enable), SqlText(idManageSS), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

                ExecuteScalar(strSQL, false);

            return 0;
        }

        /// <summary>
        /// Soft delete: only deletedAt is set, and the deletedAt IS NULL test means a second call
        /// leaves the first timestamp in place.
        /// </summary>
        public int DelManageSS(string idManageSS)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE RH_ManageSS SET deletedAt = '{1}' WHERE deletedAt IS NULL AND [idManageSS] = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idManageSS), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return 0;
        }

        /// <summary>
        /// Lists all schemes not soft-deleted; when no table comes back the query text is logged at
        /// Info before the error, and null is returned.
        /// </summary>
        public DataSet GetAllManageSS()
        {
            string strSQL = "SET DATEFORMAT ymd SELECT [idManageSS], [code], [description], [companyTax], [employeeTax], [enable] FROM [RH_ManageSS] WHERE deletedAt IS NULL ";

            DataSet ds;
            ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting all Schedule Sequence.", null);
            return null;
        }

        /// <summary>
        /// Same columns as GetAllManageSS, limited to one id, which gives one row or none.
        /// </summary>
        public DataSet GetManageSS(string idManageSS)
        {
            string strSql = "SET DATEFORMAT ymd SELECT [idManageSS], [code], [description], [companyTax], [employeeTax], [enable] FROM [RH_ManageSS]" +
            "WHERE deletedAt IS NULL AND [idManageSS] = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idManageSS));

            DataSet ds;
            ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting ManageSS details.", null);
            return null;
        }

        #endregion Manage SS

        #region Manage IRS

        /// <summary>
        /// Inserts an IRS bracket row with a new GUID and createdAt now; zone, maritalStatus and
        /// holders are formatted from ints, while income and rates pass as text.
        /// </summary>
        public string AddManageIRS(string description, int zone, int maritalStatus, int holders, bool disabledPerson, string incomeValue,
            string taxDependent0, string taxDependent1, string taxDependent2, string taxDependent3, string taxDependent4, string taxDependent5,
            string taxAbove, string _fixed)
        {
            string idManageIRS = Guid.NewGuid().ToString();

            string strSql = @"SET DATEFORMAT ymd 
                INSERT INTO [RH_ManageIRS] (idManageIRS, [description],[zone],[maritalStatus],[holders],[disabledPerson], incomeValue, taxDependent0, taxDependent1, taxDependent2, taxDependent3, taxDependent4, taxDependent5, taxAbove, [fixed], createdAt) 
                 VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}')";

            // The sixteen arguments fill {0} to {15} in the same order as the column list above.
            string strSQL = String.Format(strSql, idManageIRS, SqlText(description), zone, maritalStatus, holders,
                Conversions.BoolToInt(disabledPerson), SqlText(incomeValue), SqlText(taxDependent0), SqlText(taxDependent1), SqlText(taxDependent2), SqlText(taxDependent3), SqlText(taxDependent4), SqlText(taxDependent5), SqlText(taxAbove), SqlText(_fixed), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return "" ;
        }

        /// <summary>
        /// Overwrites every column of one IRS bracket and stamps updatedAt; {0} is the id, used
        /// only in the WHERE clause.
        /// </summary>
        public int UpdateManageIRS(string idManageIRS, string description, int zone, int maritalStatus, int holders, bool disabledPerson, string incomeValue,
            string taxDependent0, string taxDependent1, string taxDependent2, string taxDependent3, string taxDependent4, string taxDependent5,
            string taxAbove, string _fixed)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_ManageIRS] SET [description] = '{1}' , [zone] = '{2}', [maritalStatus] = '{3}'" +
                ", [holders] = '{4}', [disabledPerson] = '{5}', [incomeValue] = '{6}',[taxDependent0] = '{7}',[taxDependent1] = '{8}',[taxDependent2] = '{9}',[taxDependent3] = '{10}',[taxDependent4] = '{11}',[taxDependent5] = '{12}',[taxAbove] = '{13}', [fixed] = '{14}', updatedAt = '{15}' " +
                "WHERE [idManageIRS] = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idManageIRS), SqlText(description), zone, maritalStatus, holders,
                Conversions.BoolToInt(disabledPerson), SqlText(incomeValue), SqlText(taxDependent0), SqlText(taxDependent1), SqlText(taxDependent2), SqlText(taxDependent3), SqlText(taxDependent4), SqlText(taxDependent5), SqlText(taxAbove), SqlText(_fixed), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return 0;
        }

        /// <summary>
        /// Soft delete for an IRS bracket, the same as DelManageSS: deletedAt is set once and is
        /// kept on later calls.
        /// </summary>
        public int DelManageIRS(string idManageIRS)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE RH_ManageIRS SET deletedAt = '{1}' WHERE deletedAt IS NULL AND [idManageIRS] = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idManageIRS), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return 0;
        }

        /// <summary>
        /// Returns each distinct description among the brackets not deleted, the values that
        /// GetAllManageIRS and CalculateIRS take as their description.
        /// </summary>
        public DataSet GetAllManageIRSDescription()
        {
            string strSQL = "SET DATEFORMAT ymd SELECT DISTINCT description " +
                " FROM [RH_ManageIRS] WHERE deletedAt IS NULL ";

            DataSet ds;
            ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting all.", null);
            return null;
        }

        public DataSet GetAllManageIRS(string description)
        {
            // The description is matched with LIKE, so % or _ in it act as wildcards; rows come
            // out in Ord order, and CalculateIRS depends on that order.
            string strSQL = "SET DATEFORMAT ymd SELECT * FROM [RH_ManageIRS] WHERE (deletedAt IS NULL) AND (description LIKE '" + SqlText(description) + "') ORDER BY Ord";

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting all.", null);
            return null;
        }

        /// <summary>
        /// Returns one non-deleted bracket row with all its columns, or logs the query and returns
        /// null when no table comes back.
        /// </summary>
        public DataSet GetManageIRS(string idManageIRS)
        {
            string strSql = "SET DATEFORMAT ymd SELECT * FROM [RH_ManageIRS] " +
            "WHERE deletedAt IS NULL AND [idManageIRS] = '{0}' ";

            string strSQL = String.Format(strSql, SqlText(idManageIRS));

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting ManageIRS details.", null);
            return null;
        }

        /// <summary>
        /// Finds the first bracket for this description that fits the income and the person's
        /// status, and returns a one-row table with the rate used and the computed tax.
        /// </summary>
        public DataTable CalculateIRS(string description, double _income, int numDep, int maritalStatus, int holders, int disabledPerson)
        {
            // Both columns are added with no type, so the rate and value are stored in the table
            // as strings.
            DataTable data = new DataTable();

            data.Columns.Add("Tax");
            data.Columns.Add("Value");
            
            // Convert.ToInt32 rounds to the nearest whole number and sends halves to the even one:
            // 1000.5 gives 1000, 1001.5 gives 1002.
            int _incomeInt = Convert.ToInt32(_income);
            
            // Select() with no filter takes every row of the bracket table fetched for the
            // description.
            DataTable dt = GetAllManageIRS(description).Tables[0];
            DataRow[] foundRows;
            foundRows = dt.Select();

            double tax = 0;

            // The first row whose maritalStatus, holders and disabledPerson all match, and whose
            // limit covers the income, wins; rows must therefore rise in incomeValue by Ord for
            // the lowest bracket that fits to be chosen.
            foreach (DataRow row in foundRows) 
            {
                double income = Convert.ToSingle(row["incomeValue"]);
                int ms = Convert.ToInt32(row["maritalStatus"]);
                int d = Convert.ToInt32(row["holders"]);
                double dp = Convert.ToInt32(row["disabledPerson"]);

                if (ms == maritalStatus && d == holders && dp == disabledPerson)
                {
                    // A row fits when the income is at or below its incomeValue; an incomeValue of
                    // -1 marks a bracket with no upper limit, which fits any income.
                    if (_incomeInt <= income || income == -1)
                    {
                        double td0 = Convert.ToSingle(row["taxDependent0"]);
                        double td1 = Convert.ToSingle(row["taxDependent1"]);
                        double td2 = Convert.ToSingle(row["taxDependent2"]);
                        double td3 = Convert.ToSingle(row["taxDependent3"]);
                        double td4 = Convert.ToSingle(row["taxDependent4"]);
                        double td5 = Convert.ToSingle(row["taxDependent5"]);
                        double ta = Convert.ToSingle(row["taxAbove"]);
                        double f = Convert.ToSingle(row["fixed"]);

                        // Dependents choose the rate column: 0 to 4 take the column of that
                        // number, 5 or more take taxDependent5, and a negative count leaves the
                        // rate at 0.
                        if (numDep == 0) tax = td0;
                        else if (numDep == 1) tax = td1;
                        else if (numDep == 2) tax = td2;
                        else if (numDep == 3) tax = td3;
                        else if (numDep == 4) tax = td4;
                        else if (numDep >= 5) tax = td5;

                        // The tax applies only to the part of the income above taxAbove.
                        double diffInc = _incomeInt - ta;

                        // The rate is a percentage: income 150000, taxAbove 100000, rate 10 and
                        // fixed 5000 give 50000 * 0.1 + 5000 = 10000.
                        double value = diffInc * (tax * 0.01) + f;

                        data.Rows.Add(tax, value);
                        // Only one bracket is applied, so the result never has more than one row.
                        break;
                    }
                }
            }

            // When no bracket matches, the table comes back with its two columns and no rows.
            return data;
        }

        /// <summary>
        /// Returns the social security scheme linked to the employee through
        /// RH_EmployeePayroll.ManageSS, skipping a scheme that has been soft-deleted.
        /// </summary>
        public DataSet GetManageSSEmployee(string idEmployee)
        {
            string strSql = "SET DATEFORMAT ymd SELECT s.idManageSS, s.code, s.description, s.companyTax, s.employeeTax," +
                "s.enable FROM RH_ManageSS s, RH_EmployeePayroll p" +
            " WHERE s.deletedAt IS NULL AND " +
            " s.idManageSS = p.ManageSS AND " +
            "p.idEmployee = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idEmployee));

            DataSet ds;
            ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            AppLog.Log.Info(strSQL);
            AppLog.Log.Error("Error getting ManageSS details.", null);
            return null;
        }

        #endregion Manage IRS

        #region Template Month

        /// <summary>
        /// Returns all template lines in Ord order, the same lines addEmplPayroll copies for an
        /// employee.
        /// </summary>
        public DataTable GetTemplatePayroll()
        {
            string strSQL = string.Format("SELECT * FROM RH_TemplatePayroll ORDER BY Ord");

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        public DataTable GetOptionalTemplatePayroll()
        {
            // Only lines whose optional column equals the literal 'True' are returned, in Ord
            // order.
            string strSQL = string.Format("SELECT * FROM RH_TemplatePayroll WHERE optional = 'True' ORDER BY Ord");

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }
        #endregion

        #region MonthSalary
        
        /// <summary>
        /// Returns the month salary record or records for one employee with exactly this start and
        /// end.
        /// </summary>
        public DataTable GetEmployeeMonthSalary(string idEmployee, DateTime startDate, DateTime endDate)
        {

            string strSQL = string.Format("SELECT * FROM RH_EmployeeMonthSalary WHERE idEmployee = '{0}' AND startDate = '{1}' AND endDate = '{2}' "
                , SqlText(idEmployee),
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        /// <summary>
        /// Returns the employee's template values for exactly this period, without the template's
        /// own columns.
        /// </summary>
        public DataTable GetEmployeeTemplate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            string strSQL = string.Format("SELECT * FROM RH_EmployeeTemplate WHERE idEmployee = '{0}' AND startDate = '{1}' AND endDate = '{2}' "
                , SqlText(idEmployee),
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        /// <summary>
        /// Adds each line's Ord, Type, Code, Description and Formula from RH_TemplatePayroll to the
        /// employee values, sorted by Ord.
        /// </summary>
        public DataTable GetEmployeeTemplateWithData(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The inner join drops any employee template row whose idTemplatePayroll has no
            // matching template line.
            string strSQL = string.Format("SELECT et.*, tp.Ord, tp.Type, tp.Code, tp.Description, tp.Formula FROM RH_EmployeeTemplate et, RH_TemplatePayroll tp " +
                "WHERE et.idTemplatePayroll = tp.idTemplatePayroll AND et.idEmployee = '{0}' AND et.startDate = '{1}' AND et.endDate = '{2}' ORDER BY tp.Ord"
                , SqlText(idEmployee),
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));

            DataSet ds = GetFromDB(strSQL);
            if (ds != null)
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            return null;
        }

        /// <summary>
        /// Inserts one employee value row for a template line and period with a new GUID;
        /// quantities and amounts are written as text, and lock and visible go through BoolToInt.
        /// </summary>
        public string AddEmployeeTemplate(string idTemplatePayroll, string idEmployee, DateTime startDate, DateTime endDate, string qtd, string unitValue, string allowanceValue, string discountValue, string incidence, string percentage, bool lockValue, bool visible)
        {
            string idEmployeeTemplate = Guid.NewGuid().ToString();

            // The fourteen placeholders {0} to {13} map in order to the fourteen columns listed.
            string strSql = @"SET DATEFORMAT ymd INSERT INTO [RH_EmployeeTemplate] (idEmployeeTemplate, idTemplatePayroll, [idEmployee], [startDate], [endDate], [qtd], [unitValue], allowanceValue, discountValue, incidence, percentage, [lock], visible, createdAt) " +
                " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}')";

            string strSQL = String.Format(strSql, idEmployeeTemplate, SqlText(idTemplatePayroll), SqlText(idEmployee), 
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), SqlText(qtd), SqlText(unitValue), 
                SqlText(allowanceValue), SqlText(discountValue), SqlText(incidence), SqlText(percentage), Conversions.BoolToInt(lockValue), 
                Conversions.BoolToInt(visible), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            ExecuteScalar(strSQL, false);
            return "";
        }

        /// <summary>
        /// Inserts one month salary record for an employee and period with a new GUID and createdAt
        /// now; all amounts and day counts are given as text.
        /// </summary>
        public string AddEmployeeMonthSalary(string idEmployee, DateTime startDate, DateTime endDate,  string loan, string transporteAllowance, string vacationsAllowance, string christmasAllowance,
            string faultsReal, string faults, string vacationsReal, string vacations, string extraHoursReal, string extraHours, string workingDaysReal, string workingDays, string paymentMethod,
            string nib, string baseSalary, string totalGross, string totalDiscount, string totalNet, bool lockValue)
        {
            string idEmployeeMonthSalary = Guid.NewGuid().ToString();

            // The 24 columns line up with placeholders {0} to {23} in order, ending with lock and
            // createdAt.
            string strSql = "SET DATEFORMAT ymd INSERT INTO [RH_EmployeeMonthSalary] (idEmployeeMonthSalary, [idEmployee], [startDate], [endDate], [loan], [transporteAllowance], " +
                "vacationsAllowance, christmasAllowance, faultsReal, faults, [vacationsReal], vacations, extraHoursReal, extraHours, workingDaysReal, workingDays, paymentMethod, " +
                "nib, baseSalary, totalGross, totalDiscount, totalNet, [lock], createdAt) " +
                " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', " +
                "'{18}', '{19}', '{20}', '{21}', '{22}', '{23}')";

            string strSQL = String.Format(strSql, idEmployeeMonthSalary, SqlText(idEmployee), 
                Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),  SqlText(loan), SqlText(transporteAllowance), SqlText(vacationsAllowance), SqlText(christmasAllowance),
                SqlText(faultsReal), SqlText(faults), SqlText(vacationsReal), SqlText(vacations), SqlText(extraHoursReal), SqlText(extraHours), SqlText(workingDaysReal), SqlText(workingDays), SqlText(paymentMethod), 
                SqlText(nib), SqlText(baseSalary), SqlText(totalGross), SqlText(totalDiscount), SqlText(totalNet), Conversions.BoolToInt(lockValue), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);
            return "";

        }

    /// <summary>
    /// Overwrites the editable values of one employee template row, found by its id, and stamps
    /// updatedAt.
    /// </summary>
    public string UpdateEmployeeTemplate(string idEmployeeTemplate, string qtd, string unitValue, string allowanceValue, string discountValue, string incidence, string percentage, bool lockValue, bool visible)
        {
            // {8} is updatedAt and {9} the id in the WHERE clause, matching the last two
            // arguments.
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_EmployeeTemplate] SET " +
                " [qtd] = '{0}', [unitValue] = '{1}', allowanceValue = '{2}', discountValue = '{3}', incidence = '{4}', percentage = '{5}', [lock] = '{6}', visible = '{7}', updatedAt = '{8}' WHERE idEmployeeTemplate = '{9}' ";

            string strSQL = String.Format(strSql, SqlText(qtd), SqlText(unitValue), SqlText(allowanceValue), SqlText(discountValue), SqlText(incidence), SqlText(percentage), Conversions.BoolToInt(lockValue), Conversions.BoolToInt(visible), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), SqlText(idEmployeeTemplate));
            
            ExecuteScalar(strSQL, false);

            return "";
        }

        /// <summary>
        /// Overwrites every amount, day count and the lock flag of one month salary record, found
        /// by id, and stamps updatedAt.
        /// </summary>
        public string UpdateEmployeeMonthSalary(string idEmployeeMonthSalary, string loan, string transporteAllowance, string vacationsAllowance, string christmasAllowance,
            string faultsReal, string faults, string vacationsReal, string vacations, string extraHoursReal, string extraHours, string workingDaysReal, string workingDays, string paymentMethod,
            string nib, string baseSalary, string totalGross, string totalDiscount, string totalNet, bool lockValue)
        {
            // {0} is the id used in the WHERE clause, {1} to {19} are the set values in argument
            // order, and {20} is updatedAt.
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_EmployeeMonthSalary] SET [loan] = '{1}', [transporteAllowance] = '{2}', " +
                "vacationsAllowance = '{3}', christmasAllowance = '{4}', faultsReal = '{5}', faults = '{6}', [vacationsReal] = '{7}', vacations = '{8}', extraHoursReal = '{9}', extraHours = '{10}', " +
                "workingDaysReal = '{11}', workingDays = '{12}', paymentMethod = '{13}', nib = '{14}', baseSalary = '{15}', totalGross = '{16}', totalDiscount = '{17}', " +
                "totalNet = '{18}', [lock] = '{19}', updatedAt = '{20}' WHERE idEmployeeMonthSalary = '{0}'";
            
            string strSQL = String.Format(strSql, SqlText(idEmployeeMonthSalary), SqlText(loan), SqlText(transporteAllowance), SqlText(vacationsAllowance), SqlText(christmasAllowance),
            SqlText(faultsReal), SqlText(faults), SqlText(vacationsReal), SqlText(vacations), SqlText(extraHoursReal), SqlText(extraHours), SqlText(workingDaysReal), SqlText(workingDays), SqlText(paymentMethod),
            SqlText(nib), SqlText(baseSalary), SqlText(totalGross), SqlText(totalDiscount), SqlText(totalNet), Conversions.BoolToInt(lockValue), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return "";
        }


        /// <summary>
        /// Changes only the lock flag and updatedAt of one month salary record and leaves its
        /// amounts untouched.
        /// </summary>
        public string changeEmployeeMonthSalaryLockState(string idEmployeeMonthSalary, bool lockValue)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_EmployeeMonthSalary] SET [lock] = '{1}', updatedAt = '{2}' WHERE idEmployeeMonthSalary = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idEmployeeMonthSalary), Conversions.BoolToInt(lockValue), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return "";
        }

        /// <summary>
        /// Sets only the lock flag and updatedAt of one employee template row; its other values
        /// stay as they are.
        /// </summary>
        public string changeEmployeeTemplate(string idEmployeeTemplate, bool lockValue)
        {
            string strSql = "SET DATEFORMAT ymd UPDATE [RH_EmployeeTemplate] SET [lock] = '{1}', updatedAt = '{2}' WHERE idEmployeeTemplate = '{0}'";

            string strSQL = String.Format(strSql, SqlText(idEmployeeTemplate), Conversions.BoolToInt(lockValue), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(strSQL, false);

            return "";
        }
        #endregion MonthSalary
    }
}
