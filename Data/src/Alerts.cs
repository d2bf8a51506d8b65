/*
 * Reads and writes the SQL Server tables behind the alert system: alert definitions, the links
 * from employees and visitors to alerts, and the emails, SMS and mailbox notices those alerts
 * queue. Most methods build one SQL text by string formatting and run it through
 * GetFromDBDataTable, GetFromDB or ExecuteScalar from MainObject. String values pass through
 * EscapeLiteral, and dates are written as yyyy-MM-dd HH:mm:ss after SET DATEFORMAT ymd, so they
 * parse as year-month-day. No row is removed; deletes stamp deletedAt and reads test deletedAt IS
 * NULL. lastProcess queries pick out due alerts or links and lastProcess updates move them
 * forward, while queued messages stay pending until dateSend is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain;
using System.Data.Common;

namespace Data
{
    /// <summary>
    /// Inherits SetConnection, GetFromDBDataTable, GetFromDB and ExecuteScalar from MainObject and
    /// keeps no fields of its own, so every call builds its SQL from scratch.
    /// </summary>
    public class Alerts : MainObject
    {
        /// <summary>
        /// The connection string is handed to the base class once here, and every query method of
        /// this instance relies on it.
        /// </summary>
        public Alerts(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// Saves an alert definition and reports the outcome as a string. An idAlerts of "-1"
        /// inserts a new row and returns its fresh GUID, and any other value updates that row and
        /// returns "0". Failures are logged and return "-2" for the insert or "-3" for the update.
        /// The update returns "0" even when no row has that id, because the affected row count is
        /// not checked.
        /// </summary>
        public string newOrUpdateAlerts(string idAlerts, string idAlertType, string name, string strTime, DateTime date, int active, int repeat,
            string daysToRepeat, bool sendToEmployees, string employeesSubjectTemplate, string employeesBodyTemplate, bool sendToSuperior,
            string superiorSubjectTemplate, string superiorBodyTemplate, bool oneTimePerMonth, int dayOfMonth, string properties, DateTime lastProcess, string sendToSpecificEmail,
            string sendToSpecificSMS, bool sendToEmployeesSMS, bool sendToSuperiorSMS, bool associateWithNewEmployees, bool onlySendIfEmployeeHasFingerPrint,
            bool onlySendOnScheduledTime, bool mergeEmailsIntoOne)
        {
            // "-1" is the only value that means new; a null or empty id takes the update path.
            if (idAlerts == "-1")
            {
                try
                {
                    // Generating the id here lets the method return it without reading it back
                    // from the table.
                    string newIdAlerts = Guid.NewGuid().ToString();
                    // Placeholders follow column order {0} to {26}. sendToEmployees,
                    // sendToSuperior, oneTimePerMonth and the two SMS flags are written through
                    // bool.ToString as 'True' or 'False', while the last four flags go through
                    // Conversions.BoolToInt. createdAt is stamped with the current time, and
                    // lastProcess takes the caller's value, which is where due-time comparisons
                    // start.
                    string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO Alerts (idAlerts, idAlertType, name, time, date, active, repeat, daysToRepeat, sendToEmployees, employeesSubjectTemplate, employeesBodyTemplate, sendToSuperior, superiorSubjectTemplate, superiorBodyTemplate, oneTimePerMonth, dayOfMonth, properties, lastProcess, createdAt, sendToSpecificEmail, sendToSpecificSMS, sendToEmployeesSMS, sendToSuperiorSMS, associateWithNewEmployees, onlySendIfEmployeeHasFingerPrint, onlySendOnScheduledTime, mergeEmailsIntoOne) Values('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}')",
                        newIdAlerts,
                        EscapeLiteral(idAlertType),
                        EscapeLiteral(name),
                        EscapeLiteral(strTime),
                        Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"),
                        active,
                        repeat,
                        EscapeLiteral(daysToRepeat),
                        sendToEmployees,
                        EscapeLiteral(employeesSubjectTemplate),
                        EscapeLiteral(employeesBodyTemplate),
                        sendToSuperior,
                        EscapeLiteral(superiorSubjectTemplate),
                        EscapeLiteral(superiorBodyTemplate),
                        oneTimePerMonth,
                        dayOfMonth,
                        EscapeLiteral(properties),
                        Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"),
                        EscapeLiteral(sendToSpecificEmail),
                        EscapeLiteral(sendToSpecificSMS),
                        sendToEmployeesSMS,
                        sendToSuperiorSMS,
                        Conversions.BoolToInt(associateWithNewEmployees),
                        Conversions.BoolToInt(onlySendIfEmployeeHasFingerPrint),
                        Conversions.BoolToInt(onlySendOnScheduledTime),
                        Conversions.BoolToInt(mergeEmailsIntoOne)
                        );
                    // ExecuteScalar's result is ignored; the insert counts as done once the call
                    // returns without throwing.
                    ExecuteScalar(sql);
                    return newIdAlerts;
                }
                catch (Exception ex)
                {
                    // Any exception, from the formatting or the database, is logged and turned
                    // into "-2", so callers must test the return value rather than catch.
                    AppLog.Log.Error("Error add new Alerts!", ex);
                    return "-2";
                }
            }
            else
            {
                try
                {
                    // Placeholder numbers are not in column order: {14} is updatedAt, {15} is the
                    // id in the WHERE clause and {16} is idAlertType, matching the argument order
                    // below. To add a column, append the next unused number rather than
                    // renumbering. createdAt and lastProcess are not touched; lastProcess changes
                    // through UpdateAlertsLastProcess instead. The WHERE clause has no deletedAt
                    // test.
                    string sql = string.Format(@"SET DATEFORMAT ymd UPDATE Alerts SET name = '{0}', time = '{1}', date = '{2}', active = '{3}', repeat = '{4}', daysToRepeat = '{5}', sendToEmployees = '{6}', employeesSubjectTemplate = '{7}', employeesBodyTemplate = '{8}', sendToSuperior = '{9}', superiorSubjectTemplate = '{10}', superiorBodyTemplate = '{11}', oneTimePerMonth = '{12}', properties = '{13}', updatedAt = '{14}', idAlertType = '{16}', dayOfMonth = '{17}', sendToSpecificEmail = '{18}', sendToSpecificSMS = '{19}', sendToEmployeesSMS = '{20}', sendToSuperiorSMS = '{21}', associateWithNewEmployees = '{22}', onlySendIfEmployeeHasFingerPrint = '{23}', onlySendOnScheduledTime = '{24}', mergeEmailsIntoOne = '{25}' WHERE idAlerts = '{15}'",
                        EscapeLiteral(name),
                        EscapeLiteral(strTime),
                        Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"),
                        active,
                        repeat,
                        EscapeLiteral(daysToRepeat),
                        sendToEmployees,
                        EscapeLiteral(employeesSubjectTemplate),
                        EscapeLiteral(employeesBodyTemplate),
                        sendToSuperior,
                        EscapeLiteral(superiorSubjectTemplate),
                        EscapeLiteral(superiorBodyTemplate),
                        oneTimePerMonth,
                        EscapeLiteral(properties),
                        Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"),
                        EscapeLiteral(idAlerts),
                        EscapeLiteral(idAlertType),
                        dayOfMonth,
                        EscapeLiteral(sendToSpecificEmail),
                        EscapeLiteral(sendToSpecificSMS),
                        sendToEmployeesSMS,
                        sendToSuperiorSMS,
                        Conversions.BoolToInt(associateWithNewEmployees),
                        Conversions.BoolToInt(onlySendIfEmployeeHasFingerPrint),
                        Conversions.BoolToInt(onlySendOnScheduledTime),
                        Conversions.BoolToInt(mergeEmailsIntoOne)
                        );
                    // As with the insert, success is judged only by the absence of an exception.
                    ExecuteScalar(sql);
                }
                catch (Exception ex)
                {
                    // Update failures are logged and reported as "-3", distinct from the insert
                    // failure code.
                    AppLog.Log.Error("Error change Alerts!", ex);
                    return "-3";
                }

                return "0";
            }
        }

        /// <summary>
        /// Returns the alert with that id unless it has been soft-deleted, in which case the table
        /// is empty.
        /// </summary>
        public DataTable getAlertsById(string idAlerts)
        {
            return GetFromDBDataTable(string.Format(@"SET DATEFORMAT ymd SELECT * FROM Alerts WHERE idAlerts = '{0}' AND deletedAt IS NULL", EscapeLiteral(idAlerts)));
        }

        /// <summary>
        /// Builds a parenthesised, quoted SQL list of the twelve alert type ids treated as
        /// immediate, shaped like ('a', 'b', ...), for use right after IN or NOT IN.
        /// getAlertsByLastProcess uses it with IN and getEmployeesAlertsByLastProcess with NOT IN.
        /// A type added here therefore moves from one query's result to the other's.
        /// </summary>
        public string GetListOfImmediateAlerts()
        {
            return string.Format(@"('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')",
                AppIdentifiers.idAlertsTypeVisitorRegister,
                AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors,
                AppIdentifiers.idAlertsTypeImmediateLate,
                AppIdentifiers.idAlertsTypeNetworkFailure,
                AppIdentifiers.idAlertsTypePortalWarnings,
                AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule,
                AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule,
                AppIdentifiers.idAlertsTypeImmediateMovimentFailure,
                AppIdentifiers.idAlertsTypeCountPeopleMinimunPeople,
                AppIdentifiers.idAlertsTypeCountPeopleMaximunPeople,
                AppIdentifiers.idAlertsTypeNoMovementsUntilEntryTolerance,
                AppIdentifiers.idAlertsTypeEntryExitDependencies);
        }

        /// <summary>
        /// Finds alerts whose lastProcess is strictly earlier than the cutoff. Rows with a NULL
        /// lastProcess never match, because a comparison with NULL is not true.
        /// </summary>
        public DataTable getAlertsByLastProcess(DateTime lastProcess, bool processSpecific)
        {
            // The default query returns every non-deleted alert due by the cutoff, of any type and
            // whether active or not.
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM Alerts WHERE deletedAt IS NULL AND lastProcess < '{0}' ", Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"));

            // processSpecific narrows the result to active alerts of the immediate types. For
            // example, with a cutoff of 10:00, an active immediate alert last processed at 09:59
            // is returned and one processed at 10:00 is not.
            if (processSpecific)
            {
                // The query is built by concatenation because GetListOfImmediateAlerts already
                // supplies its own parentheses and quotes. Here active is compared with the string
                // '1'.
                sql = @"SET DATEFORMAT ymd SELECT * FROM Alerts WHERE deletedAt IS NULL AND lastProcess < '" + Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss") + "' AND idAlertType IN " + GetListOfImmediateAlerts() + " AND active = '1' ";
            }

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Exact name match against live alerts only, so a non-empty result means a non-deleted
        /// alert already carries that name.
        /// </summary>
        public DataTable getAlertsByName(string name)
        {
            return GetFromDBDataTable(string.Format(@"SET DATEFORMAT ymd SELECT * FROM Alerts WHERE name = '{0}' AND deletedAt IS NULL", EscapeLiteral(name)));
        }

        /// <summary>
        /// Lists non-deleted alerts sorted by name, inactive ones included.
        /// </summary>
        public DataTable getAllAlerts()
        {
            return GetFromDBDataTable(@"SET DATEFORMAT ymd SELECT * FROM Alerts WHERE deletedAt IS NULL ORDER BY name");
        }

        /// <summary>
        /// Alert types live in their own table and follow the same soft-delete rule.
        /// </summary>
        public DataTable getAllAlertsType()
        {
            return GetFromDBDataTable(@"SET DATEFORMAT ymd SELECT * FROM AlertsType WHERE deletedAt IS NULL ORDER BY name ");
        }

        /// <summary>
        /// Returns the emails created on one calendar day for a given alert and employee.
        /// AlertsEmail is joined to the link row and the alert, and all three must be non-deleted.
        /// </summary>
        public DataTable getAllAlertsEmailOfEmployeeByDate(DateTime date, string idAlerts, string idEmployees)
        {
            // The time of day in date is discarded: a date at 14:20 gives a window from 00:00:00
            // to 23:59:59 of that same day, and BETWEEN includes both ends.
            DateTime startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsEmail ae, EmployeesAlerts ea, Alerts a WHERE ae.deletedAt IS NULL AND ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ae.createdAt BETWEEN '{0}' AND '{1}' AND ae.idEmployeesAlerts = ea.idEmployeesAlerts AND ea.idAlerts = a.idAlerts AND a.idAlerts = '{2}' AND ea.idEmployees = '{3}' ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idAlerts), EscapeLiteral(idEmployees));

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Lists email templates by name, deleted ones excluded.
        /// </summary>
        public DataTable getAllAlertsEmailTemplates()
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM AlertsEmailTemplates WHERE deletedAt IS NULL ORDER BY name ";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Collects every email not yet sent (dateSend IS NULL) together with scheduling columns of
        /// its alert, such as onlySendOnScheduledTime, repeat, date and time. Three forms of
        /// idEmployeesAlerts are covered: a link row, an alert id stored directly, and the fixed
        /// identifier tested in the last branch.
        /// </summary>
        public DataTable getEmailsToSend()
        {
            // For UNION, each branch must return the same fifteen columns in the same order. The
            // last branch has no alert to join, so it fills those columns with constants. UNION
            // also drops rows that are identical across branches. Only AlertsEmail.deletedAt is
            // tested, so an email stays pending even after its link or alert is soft-deleted.
            string normalAlerts = @"SET DATEFORMAT ymd 
            SELECT ae.idAlertsEmail, ae.idEmployeesAlerts, ae.emailsToSend, ae.subjecToSend, ae.bodyToSend, ae.attachPath, ae.dateSend, a.idAlertType, a.onlySendOnScheduledTime, a.oneTimePerMonth, a.dayOfMonth, a.repeat, a.daysToRepeat, a.date, a.time
            FROM AlertsEmail ae, EmployeesAlerts ea, Alerts a
            WHERE ae.deletedAt IS NULL AND ae.dateSend IS NULL
            AND ae.idEmployeesAlerts = ea.idEmployeesAlerts AND ea.idAlerts = a.idAlerts
            UNION
            SELECT ae.idAlertsEmail, ae.idEmployeesAlerts, ae.emailsToSend, ae.subjecToSend, ae.bodyToSend, ae.attachPath, ae.dateSend, a.idAlertType, a.onlySendOnScheduledTime, a.oneTimePerMonth, a.dayOfMonth, a.repeat, a.daysToRepeat, a.date, a.time
            FROM AlertsEmail ae, Alerts a
            WHERE ae.deletedAt IS NULL AND ae.dateSend IS NULL
            AND ae.idEmployeesAlerts = a.idAlerts
            UNION
            SELECT ae.idAlertsEmail, ae.idEmployeesAlerts, ae.emailsToSend, ae.subjecToSend, ae.bodyToSend, ae.attachPath, ae.dateSend, '00000000-0000-0000-0000-000000000000' as idAlertType, 0 as onlySendOnScheduledTime, 0 as oneTimePerMonth, 1 as dayOfMonth, 0 as repeat, '' as daysToRepeat, GETDATE() as date, '' as time
            FROM AlertsEmail ae
            WHERE ae.deletedAt IS NULL AND ae.dateSend IS NULL
            AND ae.idEmployeesAlerts = '00000000-0000-0000-0000-000000000000' ";

            return GetFromDBDataTable(normalAlerts);
        }

        /// <summary>
        /// Lists every live employee-to-alert link with its alert's columns. SELECT * over both
        /// tables repeats the columns they share, such as idAlerts.
        /// </summary>
        public DataTable getEmployeesAlerts()
        {
            return GetFromDBDataTable(@"SET DATEFORMAT ymd SELECT * FROM EmployeesAlerts ea, Alerts a WHERE ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ea.idAlerts = a.idAlerts");
        }

        /// <summary>
        /// Lists the employees linked to one alert, with their department. Only enabled employees
        /// whose typeOfApproval is 0, 3 or 4 are returned. Because the joins are inner joins, an
        /// employee without a live department row drops out.
        /// </summary>
        public DataTable getEmployeesAlertsByAlerts(string idAlerts)
        {
            // ea.*, a.* and e.* bring several columns with the same name, name among them. The
            // aliases employeeName, employeeNumber and department give callers unambiguous names
            // to read.
            string sql = @"
            SET DATEFORMAT ymd;
            SELECT 
                ea.*, 
                a.*,  
                e.*, 
                e.name AS employeeName, 
                e.number AS employeeNumber, 
                d.name AS department
            FROM 
                EmployeesAlerts ea
            JOIN 
                Alerts a ON ea.idAlerts = a.idAlerts 
            JOIN 
                Employees e ON ea.idEmployees = e.idEmployees 
            JOIN 
                Department d ON d.idDepartment = e.idDepartment 
            WHERE 
                ea.deletedAt IS NULL AND a.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
                AND ea.idAlerts = '" + EscapeLiteral(idAlerts) + "'";

                return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Lists all live links of one employee with their alerts, active or not.
        /// </summary>
        public DataTable getEmployeesAlertsByEmployee(string idEmployee)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM EmployeesAlerts ea, Alerts a WHERE ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ea.idAlerts = a.idAlerts AND ea.idEmployees = '{0}' ", EscapeLiteral(idEmployee));
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Returns the active alerts of one type linked to one employee. Both tables have a
        /// lastProcess column, so the link's value is repeated as lastProcessEmployee to read it
        /// without ambiguity.
        /// </summary>
        public DataTable getEmployeesAlertsByEmployeeAndType(string idEmployee, string idAlertType)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT *, ea.lastProcess as lastProcessEmployee FROM EmployeesAlerts ea, Alerts a WHERE ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ea.idAlerts = a.idAlerts AND a.active = 1 AND ea.idEmployees = '{0}' AND a.idAlertType = '{1}' ", EscapeLiteral(idEmployee), EscapeLiteral(idAlertType));
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Returns the active links of one employee that are due: a link whose lastProcess is
        /// before the cutoff, or that has never been processed (NULL), is included.
        /// </summary>
        public DataTable getEmployeesAlertsByEmployeeAndLastProcess(string idEmployee, DateTime lastProcess)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM EmployeesAlerts ea, Alerts a WHERE a.active = 1 AND ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ea.idAlerts = a.idAlerts AND ea.idEmployees = '{0}' AND (ea.lastProcess < '{1}' OR ea.lastProcess IS NULL) ", EscapeLiteral(idEmployee), Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"));
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Per-employee counterpart of getAlertsByLastProcess. It returns active alerts whose type
        /// is not in the immediate list, joined to enabled employees with typeOfApproval 0, 3 or 4
        /// and to their live departments, where the link is due by the cutoff or has never been
        /// processed.
        /// </summary>
        public DataTable getEmployeesAlertsByLastProcess(DateTime lastProcess)
        {
            // With a cutoff of 08:00, a link processed at 07:30 and a link with NULL lastProcess
            // are returned, while one processed at 08:00 is not. The list from
            // GetListOfImmediateAlerts is spliced in after NOT IN.
            string sql = @"
            SET DATEFORMAT ymd;

            SELECT 
                ea.*, 
                a.*,  
                e.*, 
                e.name AS employeeName, 
                e.number AS employeeNumber, 
                d.name AS department
            FROM 
                EmployeesAlerts ea
            JOIN 
                Alerts a ON ea.idAlerts = a.idAlerts 
            JOIN 
                Employees e ON ea.idEmployees = e.idEmployees 
            JOIN 
                Department d ON d.idDepartment = e.idDepartment 
            WHERE 
                e.enable = 'True'  AND e.typeOfApproval IN (0, 3, 4) 
                AND ea.deletedAt IS NULL AND a.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND (ea.lastProcess < '" + Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss") + @"' OR ea.lastProcess IS NULL) 
                AND a.active = 1 
                AND a.idAlertType NOT IN " + GetListOfImmediateAlerts() + @";";

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Soft delete that stamps deletedAt with the current time. The deletedAt IS NULL guard
        /// keeps the first deletion time, so a repeated call changes nothing. The method always
        /// returns 0, which does not say whether a row matched. Links in EmployeesAlerts stay as
        /// they are; deleteEmployeesAlerts covers those.
        /// </summary>
        public int deleteAlerts(string idAlerts)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE Alerts SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAlerts = '{0}'", EscapeLiteral(idAlerts), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Soft-deletes every link belonging to the given alert; the filter is on idAlerts, not on
        /// an employee.
        /// </summary>
        public int deleteEmployeesAlerts(string idAlerts)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE EmployeesAlerts SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAlerts = '{0}'", EscapeLiteral(idAlerts), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Soft-deletes one queued email by its own id. Once stamped, it no longer appears in
        /// getEmailsToSend or in the duplicate checks.
        /// </summary>
        public int deleteAlertsEmails(string idAlertsEmails)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE AlertsEmail SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAlertsEmail = '{0}'", EscapeLiteral(idAlertsEmails), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Links an employee to an alert, with lastProcess seeded from nextProcess. The link is
        /// therefore not due for getEmployeesAlertsByLastProcess until a later cutoff: with
        /// nextProcess at 09:00, a cutoff of 09:00 skips it and 09:01 picks it up. No check is made
        /// for an existing link, and the method always returns 0.
        /// </summary>
        public int AddEmployeesAlerts(string idEmployee, string idAlerts, DateTime nextProcess)
        {
            string newIdEmployeesAlerts = Guid.NewGuid().ToString();
            string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO EmployeesAlerts (idEmployeesAlerts, idEmployees, idAlerts, createdAt, lastProcess) Values('{0}', '{1}', '{2}', '{3}', '{4}')",
                newIdEmployeesAlerts, EscapeLiteral(idEmployee), EscapeLiteral(idAlerts), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(nextProcess, "yyyy-MM-dd HH:mm:ss"));

            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Queues an email. Every path returns 0 except the merge path, which returns
        /// ExecuteScalar's result. With mergeEmailsIntoOne, the text is appended to a pending email
        /// of the same idEmployeesAlerts when one exists. Otherwise CheckDuplicateEmails decides
        /// whether a new row is inserted.
        /// </summary>
        public int AddAlertsEmail(string idEmployeesAlerts, string emailsToSend, string subjecToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne)
        {
            // Merging takes precedence: when a pending row exists, the method returns before
            // CheckDuplicateEmails runs.
            if (mergeEmailsIntoOne)
            {
                // Only unsent rows qualify, so once UpdateAlertsEmail marks an email as sent, the
                // next message starts a new row.
                DataTable dtAlertsEmail = GetFromDBDataTable(@"SET DATEFORMAT ymd SELECT * FROM AlertsEmail WHERE deletedAt IS NULL AND dateSend IS NULL AND idEmployeesAlerts = '" + EscapeLiteral(idEmployeesAlerts) + "' ");
                if (dtAlertsEmail != null && dtAlertsEmail.Rows.Count > 0)
                {
                    // The new body is joined to the stored one with a single space; a DBNull
                    // stored body becomes an empty string, giving " " plus the new text. The
                    // recipients, subject and attachPath of the new message are not used in this
                    // path. With several pending rows, the first one returned is used, and the
                    // query has no ORDER BY.
                    string bodyToSave = dtAlertsEmail.Rows[0]["bodyToSend"]?.ToString() + " " + bodyToSend;
                    return ExecuteScalar(string.Format(@"UPDATE AlertsEmail SET bodyToSend = '{0}' WHERE idAlertsEmail = '{1}' ", EscapeLiteral(bodyToSave), EscapeLiteral(Convert.ToString(dtAlertsEmail.Rows[0]["idAlertsEmail"]))));
                }
            }

            // A non-empty result means an equivalent email already exists, so nothing is inserted;
            // the caller gets 0 either way.
            DataTable dt = CheckDuplicateEmails(emailsToSend, subjecToSend, bodyToSend, checkOnlyEmail, checkEmailSendOnDate);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 0;
            }

            // dateSend is left NULL, which is what marks the row as pending for getEmailsToSend.
            string newIdAlertsEmail = Guid.NewGuid().ToString();
            string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO AlertsEmail (idAlertsEmail, idEmployeesAlerts, emailsToSend, subjecToSend, bodyToSend, createdAt, attachPath) Values('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')",
                newIdAlertsEmail, EscapeLiteral(idEmployeesAlerts), EscapeLiteral(emailsToSend), EscapeLiteral(subjecToSend), EscapeLiteral(bodyToSend), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(attachPath));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Marks an email as sent; setting dateSend removes it from getEmailsToSend and from the
        /// pending-only duplicate checks.
        /// </summary>
        public int UpdateAlertsEmail(string idAlertsEmail, DateTime dateSend)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE AlertsEmail SET dateSend = '{0}', updatedAt = '{1}' WHERE idAlertsEmail = '{2}'",
                    Conversions.DateTimeToString(dateSend, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idAlertsEmail));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Moves an alert's lastProcess forward, so getAlertsByLastProcess skips it until a later
        /// cutoff passes that time. Unlike its neighbours, it returns ExecuteScalar's result.
        /// </summary>
        public int UpdateAlertsLastProcess(string idAlerts, DateTime lastProcess)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE Alerts SET lastProcess = '{0}', updatedAt = '{1}' WHERE idAlerts = '{2}'", Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idAlerts));
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Moves a single employee link forward, as read by getEmployeesAlertsByLastProcess and
        /// getEmployeesAlertsByEmployeeAndLastProcess; always returns 0.
        /// </summary>
        public int UpdateEmployeesAlertsLastProcess(string idEmployeesAlerts, DateTime lastProcess)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE EmployeesAlerts SET lastProcess = '{0}', updatedAt = '{1}' WHERE idEmployeesAlerts = '{2}'", Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idEmployeesAlerts));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Looks for an existing email equivalent to one about to be queued, in one of three modes.
        /// checkOnlyEmail wins over checkEmailSendOnDate, and with neither set the default applies.
        /// </summary>
        public DataTable CheckDuplicateEmails(string emailsToSend, string subjecToSend, string bodyToSend, bool checkOnlyEmail, bool checkEmailSendOnDate)
        {
            string sql;
            if (checkOnlyEmail)
            {
                // Recipients only: any pending email to the same emailsToSend string counts,
                // whatever its subject or body. The whole string is compared, so the same
                // addresses in another order are a different value.
                sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsEmail WHERE deletedAt IS NULL AND emailsToSend = '{0}' AND dateSend IS NULL ", EscapeLiteral(emailsToSend));
            }
            else if (checkEmailSendOnDate)
            {
                // Matches the same recipients, subject and body created on today's local date,
                // sent or not, so a repeat on the same day is rejected. Both sides are cast to
                // DATE, so the time in createdAt is ignored.
                sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsEmail WHERE deletedAt IS NULL AND emailsToSend = '{0}' AND subjecToSend = '{1}' AND bodyToSend = '{2}' AND CAST(createdAt as DATE) = CAST('{3}' as DATE) ", EscapeLiteral(emailsToSend), EscapeLiteral(subjecToSend), EscapeLiteral(bodyToSend), DateTime.Now.ToString("yyyy-MM-dd"));
            }
            else
            {
                // Default mode: the same recipients, subject and body still waiting to be sent.
                // Once the first is sent, an identical email can be queued again.
                sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsEmail WHERE deletedAt IS NULL AND emailsToSend = '{0}' AND subjecToSend = '{1}' AND bodyToSend = '{2}' AND dateSend IS NULL ", EscapeLiteral(emailsToSend), EscapeLiteral(subjecToSend), EscapeLiteral(bodyToSend));
            }

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Returns due visitor links with their alerts, using the employee rule (lastProcess before
        /// the cutoff, or NULL). Unlike the employee queries, there is no test on active.
        /// </summary>
        public DataTable getVisitorsAlertsByLastProcess(DateTime lastProcess)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM VisitorsAlerts ea, Alerts a WHERE ea.deletedAt IS NULL AND a.deletedAt IS NULL AND ea.idAlerts = a.idAlerts AND (ea.lastProcess < '{0}' OR ea.lastProcess IS NULL) ", Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"));
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Moves a visitor link's lastProcess forward; always returns 0.
        /// </summary>
        public int UpdateVisitorsAlertsLastProcess(string idVisitorsAlerts, DateTime lastProcess)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE VisitorsAlerts SET lastProcess = '{0}', updatedAt = '{1}' WHERE idVisitorsAlerts = '{2}'", Conversions.DateTimeToString(lastProcess, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idVisitorsAlerts));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Reads the mailbox whose recipient column idEmployeesSuperior equals idEmployees, newest
        /// occurrence first. all=false keeps only unread rows. numberOfRegisters above zero adds
        /// TOP n, while zero or less returns every row.
        /// </summary>
        public DataTable GetMailBox(string idEmployees, bool all, int numberOfRegisters)
        {
            string showAll = "";
            if (!all)
            {
                showAll = @"AND readed = 0";
            }

            string limitRegisters = "";
            if (numberOfRegisters > 0)
            {
                limitRegisters = string.Format(@"TOP {0}", numberOfRegisters);
            }

            // {2} sits before * so the TOP clause lands where SQL expects it. For example,
            // all=false with 5 gives SELECT TOP 5 * FROM MailBox WHERE ... AND readed = 0 ORDER BY
            // occurrenceDate DESC.
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT {2} * FROM MailBox WHERE deletedAt IS NULL AND idEmployeesSuperior = '{0}' {1} ORDER BY occurrenceDate DESC ", EscapeLiteral(idEmployees), showAll, limitRegisters);
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Matches unread rows with exactly this message text for any recipient; a non-empty result
        /// means the same text is already waiting unread.
        /// </summary>
        public DataTable CheckDuplicateMailBox(string message)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM MailBox WHERE deletedAt IS NULL AND message = '{0}' AND readed = '0' ", EscapeLiteral(message));

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Writes mailbox notices for an employee. With toSuperior, one row is created per
        /// superior; otherwise a single row goes to the employee's own mailbox. The return value is
        /// whatever ExecuteScalar gives.
        /// </summary>
        public int AddMailBox(string idEmployees, string typeMailBox, DateTime occurrenceDate, string message, bool toSuperior)
        {
            if (toSuperior)
            {
                // The INSERT ... SELECT yields one row for each Employees row listed as a live
                // superior of idEmployees in EmployeeSuperior, with that superior as
                // idEmployeesSuperior. With no superiors, nothing is inserted. This path supplies
                // no idMailBox value.
                string sql = string.Format(
                    @"SET DATEFORMAT ymd 
            INSERT INTO MailBox (idEmployees, idEmployeesSuperior, typeMailBox, occurrenceDate, message, readed, createdAt) 
            SELECT '{0}' as idEmployees, idEmployees as idEmployeesSuperior, '{1}' as typeMailBox, '{2}' as occurrenceDate, '{3}' as message, 0 as readed, '{4}' as createdAt
            FROM Employees 
            WHERE idEmployees in (SELECT idEmployeesSuperior FROM EmployeeSuperior WHERE idEmployees = '{0}' AND deletedAt IS NULL);
            ",
                    EscapeLiteral(idEmployees),
                    EscapeLiteral(typeMailBox),
                    Conversions.DateTimeToString(occurrenceDate, "yyyy-MM-dd HH:mm:ss"),
                    EscapeLiteral(message),
                    Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss")
                    );
                return ExecuteScalar(sql);
            }
            else
            {
                string newIdMailBox = Guid.NewGuid().ToString();
                // {1} appears twice, so the employee is both sender and recipient, which makes the
                // row visible through GetMailBox for that same employee.
                string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO MailBox (idMailBox, idEmployees, idEmployeesSuperior, typeMailBox, occurrenceDate, message, readed, createdAt) VALUES ('{0}', '{1}', '{1}', '{2}', '{3}', '{4}', 0, '{5}');",
                    newIdMailBox, EscapeLiteral(idEmployees), EscapeLiteral(typeMailBox), Conversions.DateTimeToString(occurrenceDate, "yyyy-MM-dd HH:mm:ss"), EscapeLiteral(message), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
                return ExecuteScalar(sql);

            }
        }

        /// <summary>
        /// Marks a notice as read, which drops it from GetMailBox with all=false and from
        /// CheckDuplicateMailBox.
        /// </summary>
        public int UpdateMailBoxReaded(string idMailBox)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE MailBox SET readed = '1', updatedAt = '{1}' WHERE idMailBox = '{0}'", EscapeLiteral(idMailBox), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Looks for an SMS equivalent to one about to be queued. By default, a match has the same
        /// number and text and is either unsent or sent after the cutoff. checkSMSSendOnDate
        /// replaces this with any row of the same number and text created today.
        /// </summary>
        public DataTable CheckDuplicateSMS(string numberToSend, string messageToSend, bool checkSMSSendOnDate)
        {
            int minutesAgo = -30;
            // The cutoff is now minus 30 minutes, but it is formatted as yyyy-MM-dd, so only the
            // date survives and the comparison is with midnight of that date. At 14:00 the cutoff
            // is 00:00 today; at 00:10 it is 00:00 of the previous day, since 30 minutes back
            // falls on that day.
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsSMS WHERE deletedAt IS NULL AND numberToSend = '{0}' AND messageToSend = '{1}' AND (dateSend IS NULL OR dateSend > '{2}') ", EscapeLiteral(numberToSend), EscapeLiteral(messageToSend), DateTime.Now.AddMinutes(minutesAgo).ToString("yyyy-MM-dd"));

            // The try covers only building the date-only query. If that throws, the exception is
            // logged with an empty message and the default query built above is kept.
            try
            {
                // check sms was sended on date
                if (checkSMSSendOnDate)
                {
                    // This query matches the same number and text created on today's local date,
                    // whether sent or not.
                    sql = string.Format(@"SET DATEFORMAT ymd SELECT * FROM AlertsSMS WHERE deletedAt IS NULL AND numberToSend = '{0}' AND messageToSend = '{1}' AND CAST(createdAt as DATE) = CAST('{2}' as DATE) ", EscapeLiteral(numberToSend), EscapeLiteral(messageToSend), DateTime.Now.ToString("yyyy-MM-dd"));
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Queues an SMS unless CheckDuplicateSMS finds an equivalent one; 0 is returned whether or
        /// not a row was inserted.
        /// </summary>
        public int AddAlertsSMS(string idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSMSSendOnDate)
        {
            DataTable dt = CheckDuplicateSMS(numberToSend, messageToSend, checkSMSSendOnDate);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 0;
            }

            // dateSend stays unset, so GetSMSToSend returns the row until UpdateAlertsSMS stamps
            // it.
            string newAlertsSMS = Guid.NewGuid().ToString();
            string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO AlertsSMS (idAlertsSMS, idEmployeesAlerts, numberToSend, messageToSend, createdAt) Values('{0}', '{1}', '{2}', '{3}', '{4}')",
                newAlertsSMS, EscapeLiteral(idEmployeesAlerts), EscapeLiteral(numberToSend), EscapeLiteral(messageToSend), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Marks an SMS as sent so it leaves GetSMSToSend; id and dateConfirmation are not touched.
        /// </summary>
        public int UpdateAlertsSMS(string idAlertsSMS, DateTime dateSend)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE AlertsSMS SET dateSend = '{0}', updatedAt = '{1}' WHERE idAlertsSMS = '{2}'",
                    Conversions.DateTimeToString(dateSend, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idAlertsSMS));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Soft-deletes one queued SMS; the deletedAt IS NULL guard keeps the first stamp.
        /// </summary>
        public int DeleteAlertsSMS(string idAlertsSMS)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE AlertsSMS SET deletedAt = '{0}' WHERE deletedAt IS NULL AND idAlertsSMS = '{1}'",
                    Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idAlertsSMS));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Returns pending alert SMS with their alert type. Unlike getEmailsToSend there is a
        /// single branch, so only rows whose idEmployeesAlerts matches a link row are returned.
        /// </summary>
        public DataTable GetSMSToSend()
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT ae.idAlertsSMS, ae.idEmployeesAlerts, ae.numberToSend, ae.messageToSend, ae.dateSend, a.idAlertType
            FROM AlertsSMS ae, EmployeesAlerts ea, Alerts a
            WHERE ae.deletedAt IS NULL AND ae.dateSend IS NULL
            AND ae.idEmployeesAlerts = ea.idEmployeesAlerts AND ea.idAlerts = a.idAlerts ";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Counts sent messages across both SMS tables: the two subquery counts are added in SQL
        /// and read from the first cell. When no table or row comes back, the SQL is logged at info
        /// level and 0 is returned.
        /// </summary>
        public int GetTotalOfSMSSended()
        {
            string sql = @"SELECT (SELECT COUNT(*) FROM AlertsSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL) + (SELECT COUNT(*) FROM ManualSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL) as total";
            DataSet dataSet = GetFromDB(sql);
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                // The sum of two COUNT results is never NULL, so the conversion has a number to
                // work with.
                return Convert.ToInt32(dataSet.Tables[0].Rows[0][0]);
            }

            AppLog.Log.Info(sql);
            return 0;
        }

        /// <summary>
        /// Returns alert SMS awaiting delivery confirmation, meaning an id is set but
        /// dateConfirmation is not, newest first.
        /// </summary>
        public DataTable GetAlertsSMSPendingConfirmation()
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT *
            FROM AlertsSMS
            WHERE deletedAt IS NULL AND dateConfirmation IS NULL AND id IS NOT NULL
            ORDER BY createdAt DESC";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Stores the confirmation time, which removes the row from
        /// GetAlertsSMSPendingConfirmation.
        /// </summary>
        public int UpdateAlertsSMSConfirmation(string idAlertsSMS, DateTime date)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE AlertsSMS SET dateConfirmation = '{1}', updatedAt = '{2}' WHERE idAlertsSMS = '{0}'",
                EscapeLiteral(idAlertsSMS), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Returns manual SMS not yet sent, newest first.
        /// </summary>
        public DataTable GetManualSMSToSend()
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT *
            FROM ManualSMS
            WHERE deletedAt IS NULL AND dateSend IS NULL
            ORDER BY createdAt DESC";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Returns manual SMS that have an id, set by UpdateManualSMS, but no confirmation yet,
        /// newest first.
        /// </summary>
        public DataTable GetManualSMSPendingConfirmation()
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT *
            FROM ManualSMS
            WHERE deletedAt IS NULL AND dateConfirmation IS NULL AND id IS NOT NULL
            ORDER BY createdAt DESC";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Records that a manual SMS was sent. dateSend takes it out of GetManualSMSToSend and
        /// counts it in GetTotalOfSMSSended, and id makes it eligible for
        /// GetManualSMSPendingConfirmation. The first parameter is matched against idManualSMS.
        /// </summary>
        public int UpdateManualSMS(string idAlertsSMS, DateTime dateSend, int id)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE ManualSMS SET dateSend = '{1}', id = '{2}', updatedAt = '{3}' WHERE idManualSMS = '{0}'",
                EscapeLiteral(idAlertsSMS), Conversions.DateTimeToString(dateSend, "yyyy-MM-dd HH:mm:ss"), id, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Sets dateConfirmation, so the row leaves GetManualSMSPendingConfirmation.
        /// </summary>
        public int UpdateManualSMSConfirmation(string idAlertsSMS, DateTime date)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE ManualSMS SET dateConfirmation = '{1}', updatedAt = '{2}' WHERE idManualSMS = '{0}'",
                EscapeLiteral(idAlertsSMS), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Finds manual SMS sent to a number since midnight today, newest first. The number is
        /// matched as given ({0}) and with every "+351" removed ({2}), so a prefixed number also
        /// finds rows stored without the prefix. A number without the prefix yields the same value
        /// twice. A null number throws at Replace.
        /// </summary>
        public DataTable GetManualSMSByNumber(string number)
        {
            // The cutoff is DateTime.Now.Date and the comparison is strict, so a send stamped
            // exactly 00:00:00 today is excluded.
            string sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *
            FROM ManualSMS
            WHERE deletedAt IS NULL AND (number = '{0}' OR number = '{2}') AND dateSend > '{1}'
            ORDER BY createdAt DESC", EscapeLiteral(number), Conversions.DateTimeToString(DateTime.Now.Date, "yyyy-MM-dd HH:mm:ss"), EscapeLiteral(number.Replace("+351", "")));

            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Stores a reply received for a manual SMS and returns ExecuteScalar's result.
        /// </summary>
        public int AddManualSMSResponses(string idManualSMS, string number, string message, DateTime dateReceived)
        {
            string newItem = Guid.NewGuid().ToString();
            string sql = string.Format(@"SET DATEFORMAT ymd INSERT INTO ManualSMSResponses (idManualSMSResponses, idManualSMS, number, message, dateReceived, createdAt) Values('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')",
                newItem, EscapeLiteral(idManualSMS), EscapeLiteral(number), EscapeLiteral(message), Conversions.DateTimeToString(dateReceived, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(sql);
        }

        /// <summary>
        /// Returns alerts flagged associateWithNewEmployees, active or not. newOrUpdateAlerts
        /// writes this flag through BoolToInt, which matches the = 1 test.
        /// </summary>
        public DataTable GetAlertsToAssociateWithNewEmployees()
        {
            string sql = "SET DATEFORMAT ymd SELECT * FROM Alerts WHERE deletedAt IS NULL AND associateWithNewEmployees = 1 ";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Soft-deletes one manual SMS. It then drops out of every ManualSMS read in this class,
        /// the sent count included, since all of them test deletedAt IS NULL.
        /// </summary>
        public int DeleteManualSMS(string idManualSMS)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd UPDATE ManualSMS SET deletedAt = '{0}' WHERE deletedAt IS NULL AND idManualSMS = '{1}'",
                    Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeLiteral(idManualSMS));
            ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Returns queued emails whose idEmployeesAlerts holds this alert id directly, the same
        /// link the second branch of getEmailsToSend follows. Sent and unsent rows are both
        /// included, ordered by dateSend descending, which in SQL Server puts unsent (NULL) rows
        /// last.
        /// </summary>
        public DataTable GetAlertsEmailByAlert(string idAlerts)
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT * 
            FROM AlertsEmail 
            WHERE deletedAt IS NULL AND idEmployeesAlerts = '" + EscapeLiteral(idAlerts) + @"'  
            ORDER BY dateSend DESC ";
            return GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside the '...' literals of the SQL text;
        /// for example, it's becomes it''s. A null stays null, and both string.Format and
        /// concatenation render it as empty, so the SQL receives ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
