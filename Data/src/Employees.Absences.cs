/*
 * Reads and changes employee absences, their justification files, approval records, tracking
 * requests and movement change logs for the partial Employees class. Almost every absence query
 * goes through GetAbsences, which appends a WHERE fragment to the shared SQL_SELECT_Absences join,
 * orders by employee number and start date, and passes the result through Decrypt. The list-based
 * queries go one step further, through GetAbsencesOfList. The fragments are built from the
 * SQL_Approved, SQL_NotApproved and SQL_Overlaps constants, and values travel as parameters built
 * with Param or InParameters. Deletions are soft: they stamp deletedAt with the local time, and
 * the absence, justification and approval reads skip stamped rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Data
{
    public partial class Employees : MainObject
    {
        /// <summary>
        /// Absences with the employee and the reason: reason flags (r.*), idEmployee, idReason,
        /// nameEmployee (also as emplName), numberProfessionalSituation, reasonName, codeReason, and the length as hours and minutes.
        /// </summary>
        private const string SQL_SELECT_Absences = @"SELECT a.*, r.*, a.idEmployees AS idEmployee, a.reason AS idReason, e.number, e.name AS nameEmployee, e.name AS emplName,
            e.rhEmployeeNumber, e.numberProfessionalSituation, e.idDepartment, r.name AS reasonName, r.code AS codeReason,
            DATEDIFF(MINUTE, a.startDate, a.endDate) / 60 AS hours, DATEDIFF(MINUTE, a.startDate, a.endDate) % 60 AS minutes
            FROM Absences a INNER JOIN Employees e ON e.idEmployees = a.idEmployees INNER JOIN Reasons r ON r.idReasons = a.reason
            WHERE a.deletedAt IS NULL AND e.deletedAt IS NULL ";

        /// <summary>
        /// An absence counts as approved only when both the approval flag and the superior's flag
        /// are 1.
        /// </summary>
        private const string SQL_Approved = " AND a.approved = 1 AND a.approvedBySuperior = 1 ";
        /// <summary>
        /// The complement of SQL_Approved for 0/1 values: either flag at 0 is enough. Under SQL
        /// NULL logic, a row with a NULL flag and no 0 flag matches neither fragment.
        /// </summary>
        private const string SQL_NotApproved = " AND (a.approved = 0 OR a.approvedBySuperior = 0) ";
        /// <summary>
        /// An inclusive overlap test, so an absence merely touching the period matches: one ending
        /// at 12:00 is found for a period starting at 12:00.
        /// </summary>
        private const string SQL_Overlaps = " AND a.startDate <= @end AND a.endDate >= @start ";

        private DataSet GetAbsences(string where, params SqlParameter[] parameters)
        {
            // The base query already ends in an open WHERE clause with a trailing space, so every
            // where fragment must start with " AND" for the SQL to stay valid.
            return Decrypt(GetFromDB(SQL_SELECT_Absences + where + " ORDER BY e.number, a.startDate", parameters));
        }

        /// <summary>
        /// Absences of the listed employees overlapping the period; approvedFilter 1 keeps the
        /// approved ones, 2 the others, anything else all.
        /// </summary>
        private DataTable GetAbsencesOfList(string listIdEmployees, DateTime startDate, DateTime endDate, int approvedFilter, string where = "", List<SqlParameter> parameters = null)
        {
            // The caller's list may already hold parameters (see
            // GetEmployeesDatePeriodAbsencesByReasons), so new ones are appended to it rather than
            // replacing it.
            parameters = parameters ?? new List<SqlParameter>();
            parameters.Add(Param("@start", startDate));
            parameters.Add(Param("@end", endDate));
            // InParameters is given the same list it adds to and returns the placeholder text for
            // the IN clause. The reason filter passes the prefix "reason", so its list keeps a
            // separate name prefix from these ids.
            string ids = InParameters(listIdEmployees, "id", parameters);
            // For example, approvedFilter 2 appends SQL_NotApproved, while 0 or 3 add no approval
            // condition at all.
            string approval = approvedFilter == 1 ? SQL_Approved : approvedFilter == 2 ? SQL_NotApproved : "";
            DataSet ds = GetAbsences($" AND a.idEmployees IN ({ids}){SQL_Overlaps}{approval}{where}", parameters.ToArray());
            // Only the first table is returned, or null when the call yields no DataSet or no
            // table.
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// Approved absences of the employee in the month (-1: the whole year) whose reason has
        /// the given flag.
        /// </summary>
        private DataSet GetAbsencesWithReasonFlag(string idEmployee, int year, int month, string flag)
        {
            // Any month below 1 (not only -1) selects the whole year. A month above 12 makes the
            // DateTime constructor throw.
            DateTime start = month < 1 ? new DateTime(year, 1, 1) : new DateTime(year, month, 1);
            // For month 12, AddMonths carries the end into January of the next year. In every case
            // the period runs up to one second before end.
            DateTime end = month < 1 ? start.AddYears(1) : start.AddMonths(1);
            // The flag becomes a column name inside the SQL text, not a parameter, so only the
            // fixed names passed by the public wrappers reach this point. Unlike SQL_Overlaps, the
            // start test here is strict.
            return GetAbsences($" AND a.idEmployees = @id AND r.{flag} = 1 AND a.startDate < @end AND a.endDate >= @start" + SQL_Approved,
                Param("@id", idEmployee), Param("@start", start), Param("@end", end.AddSeconds(-1)));
        }

        #region Absences

        public DataSet GetEmployeeAbsencesApproved(string idEmployee)
        {
            // There is no date limit, so the employee's whole approved history comes back.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Approved, Param("@id", idEmployee));
        }

        public DataSet getEmployeeAbsencesApprovedByListEmployees(string idEmployees)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The parameter list starts empty and is filled only by InParameters, which the
            // interpolation calls before ToArray is read.
            return GetAbsences($" AND a.idEmployees IN ({InParameters(idEmployees, "id", parameters)})" + SQL_Approved, parameters.ToArray());
        }

        public DataSet GetEmployeeAbsencesApprovedByDate(string idEmployee, DateTime start, DateTime stop)
        {
            // The period is inclusive at both ends, through SQL_Overlaps.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Overlaps + SQL_Approved, Param("@id", idEmployee), Param("@start", start), Param("@end", stop));
        }

        /// <summary>
        /// Removes the employee-absence link; returns the rows changed, or -1.
        /// </summary>
        public int DelEmployeeAbsences(string idEmployee, string idAbsences)
        {
            // Only the EmployeeAbsences link is stamped; the Absences row itself is not changed
            // here.
            return ExecuteNonQuery("UPDATE EmployeeAbsences SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployee = @idEmployee AND idAbsences = @idAbsences",
                Param("@now", DateTime.Now), Param("@idEmployee", idEmployee), Param("@idAbsences", idAbsences));
        }

        /// <summary>
        /// Deletes the absence, keeping the justification in its comments.
        /// </summary>
        public int DeleteAbsencesWithJustification(string idAbsences, string justification)
        {
            // The justification overwrites whatever comments the absence held before, rather than
            // being appended to them.
            return ExecuteNonQuery("UPDATE Absences SET deletedAt = @now, comments = @justification WHERE deletedAt IS NULL AND idAbsences = @id",
                Param("@now", DateTime.Now), Param("@justification", justification), Param("@id", idAbsences));
        }

        /// <summary>
        /// Approved absences on the date of the employees the user may see.
        /// </summary>
        public DataSet GetEmployeesOnAbsencesFromDate(DateTime date, string idUser)
        {
            // When AddUserPermissions returns null, the method returns null without querying. The
            // permission filter is applied before ORDER BY is appended, and disabled employees are
            // excluded.
            string sql = AddUserPermissions(SQL_SELECT_Absences + " AND e.enable = 1" + SQL_Overlaps + SQL_Approved, idUser);
            // The window covers the whole calendar day: a date at 14:30 becomes 00:00:00 to
            // 23:59:59 of that day.
            return sql == null ? null : Decrypt(GetFromDB(sql + " ORDER BY e.number, a.startDate", Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1))));
        }

        /// <summary>
        /// The employee's absences starting in the period, approved or not.
        /// </summary>
        public DataSet GetEmployeeDatePeriodAbsences(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // BETWEEN tests only the start date, so an absence that begins before startDate but
            // runs into the period is not returned.
            return GetAbsences(" AND a.idEmployees = @id AND a.startDate BETWEEN @start AND @end", Param("@id", idEmployee), Param("@start", startDate), Param("@end", endDate));
        }

        /// <summary>
        /// The employee's absences overlapping the period, including those that begin before it or
        /// end after it.
        /// </summary>
        public DataSet GetEmployeeDatePeriodAbsencesWithInclude(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // There is no approval filter, so pending and rejected absences are included.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Overlaps, Param("@id", idEmployee), Param("@start", startDate), Param("@end", endDate));
        }

        /// <summary>
        /// Approved absences overlapping the period; onlyToExport keeps reasons marked for export.
        /// </summary>
        public DataSet GetEmployeeDatePeriodAbsencesAll(string idEmployee, DateTime startDate, DateTime endDate, bool onlyToExport)
        {
            // The export filter is appended after the approval fragment and tests the reason flag
            // read through the Reasons join.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Overlaps + SQL_Approved + (onlyToExport ? " AND r.isExported = 1" : ""),
                Param("@id", idEmployee), Param("@start", startDate), Param("@end", endDate));
        }

        public DataSet GetEmployeeDatePeriodAbsencesByReason(string idEmployee, DateTime startDate, DateTime endDate, string idReason)
        {
            // All approval states are returned for the one reason.
            return GetAbsences(" AND a.idEmployees = @id AND a.reason = @reason" + SQL_Overlaps,
                Param("@id", idEmployee), Param("@reason", idReason), Param("@start", startDate), Param("@end", endDate));
        }

        /// <summary>
        /// The employee's absences covering the calendar day of date.
        /// </summary>
        public DataSet GetEmployeeAbsencesFromDate(string idEmployee, DateTime date)
        {
            // The same day window as GetEmployeesOnAbsencesFromDate, with no approval filter.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Overlaps, Param("@id", idEmployee), Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// The employee's absences in a working day: overlapping [startDate, endDate], or for an
        /// exempt (isento) schedule covering the calendar day of date. all ignores approval, else
        /// approved keeps the approved ones and !approved the others.
        /// </summary>
        public DataSet GetEmployeeAbsencesFromDate(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento, bool all, bool approved)
        {
            // For an exempt schedule, the startDate and endDate passed in are ignored and replaced
            // with the calendar day of date.
            if (isento)
            {
                startDate = date.Date;
                endDate = date.Date.AddDays(1).AddSeconds(-1);
            }
            // all takes precedence, and approved is read only when all is false.
            return GetAbsences(" AND a.idEmployees = @id" + SQL_Overlaps + (all ? "" : approved ? SQL_Approved : SQL_NotApproved),
                Param("@id", idEmployee), Param("@start", startDate), Param("@end", endDate));
        }

        /// <summary>
        /// Every absence of the employee in the working day, whatever its approval.
        /// </summary>
        public DataTable GetEmployeeAbsencesToRemove(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // Because all is true, the approved argument passed here has no effect.
            DataSet ds = GetEmployeeAbsencesFromDate(idEmployee, startDate, endDate, date, isento, true, true);
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public DataSet GetEmployeeAbsencesDiscountVacations(string idEmployee, int year, int month)
        {
            // Each of the three wrappers passes a fixed reason column name to
            // GetAbsencesWithReasonFlag.
            return GetAbsencesWithReasonFlag(idEmployee, year, month, "DiscountFromVacations");
        }

        public DataSet GetEmployeeAbsencesShowInVacations(string idEmployee, int year, int month)
        {
            return GetAbsencesWithReasonFlag(idEmployee, year, month, "showInVacations");
        }

        public DataSet GetEmployeeAbsencesDiscountVacationsNextYear(string idEmployee, int year, int month)
        {
            return GetAbsencesWithReasonFlag(idEmployee, year, month, "DiscountFromVacationsNextYear");
        }

        public DataSet GetAllAbsencesWDetailsDates(DateTime startDate, DateTime endDate)
        {
            // No employee filter is applied, so every active employee's absences in the period
            // come back, whatever their approval.
            return GetAbsences(SQL_Overlaps, Param("@start", startDate), Param("@end", endDate));
        }

        public DataSet GetAllAbsencesWDetailsYear(string year)
        {
            // The year string is parsed with Convert.ToInt32, so text that is not a number throws
            // a FormatException.
            DateTime start = new DateTime(Convert.ToInt32(year), 1, 1);
            // The period runs from 1 January 00:00:00 to 31 December 23:59:59 of that year.
            return GetAbsences(SQL_Overlaps, Param("@start", start), Param("@end", start.AddYears(1).AddSeconds(-1)));
        }

        /// <summary>
        /// The absence's justification documents: idAbsencesJustification, idAbsences,
        /// idEmployees, justificationName, justificationBytes.
        /// </summary>
        public DataTable getJustificationNameFromDatabase(string idAbsences)
        {
            // Despite the method name, this query returns the file bytes along with the names,
            // oldest first.
            return GetTable(@"SELECT idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes FROM AbsencesJustification
                WHERE deletedAt IS NULL AND idAbsences = @id ORDER BY createdAt", Param("@id", idAbsences));
        }

        public DataTable getJustificationFromDatabase(string idAbsences)
        {
            return GetTable("SELECT * FROM AbsencesJustification WHERE deletedAt IS NULL AND idAbsences = @id ORDER BY createdAt", Param("@id", idAbsences));
        }

        public void saveJustificationToDatabase(string filename, byte[] file, string idEmployees, string idAbsences)
        {
            // The row count from ExecuteNonQuery is discarded, so a caller cannot see whether the
            // insert happened.
            ExecuteNonQuery(@"INSERT INTO AbsencesJustification (idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes, createdAt)
                VALUES (NEWID(), @idAbsences, @idEmployees, @name, @bytes, @now)",
                Param("@idAbsences", idAbsences), Param("@idEmployees", idEmployees), Param("@name", filename), Param("@bytes", file), Param("@now", DateTime.Now));
        }

        public void deleteJustificationFromDatabase(string idAbsencesJustification)
        {
            // Only an active justification is stamped; the absence it belongs to is left
            // unchanged.
            ExecuteNonQuery("UPDATE AbsencesJustification SET deletedAt = @now WHERE deletedAt IS NULL AND idAbsencesJustification = @id",
                Param("@now", DateTime.Now), Param("@id", idAbsencesJustification));
        }

        public DataTable GetAbsencesToApproveAdmin(string idEmployees)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Absences still waiting for either approval, with no date limit.
            DataSet ds = GetAbsences($" AND a.idEmployees IN ({InParameters(idEmployees, "id", parameters)})" + SQL_NotApproved, parameters.ToArray());
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public DataTable GetAbsencesToApproveAdminByDate(string idEmployees, DateTime startTime, DateTime endTime)
        {
            // Filter 2 keeps only the absences that are not yet fully approved, overlapping the
            // period.
            return GetAbsencesOfList(idEmployees, startTime, endTime, 2);
        }

        public DataTable GetEmployeesAbsencesByList(string listEmployees, DateTime startDate, DateTime endDate, bool onlyToExport)
        {
            // Filter 1 keeps approved absences; the export condition goes in as the extra where
            // fragment.
            return GetAbsencesOfList(listEmployees, startDate, endDate, 1, onlyToExport ? " AND r.isExported = 1" : "");
        }

        /// <summary>
        /// Absences of the listed employees and reasons (all reasons when none is listed);
        /// filterOption 1 keeps the approved ones, 2 the others, anything else all.
        /// </summary>
        public DataTable GetEmployeesDatePeriodAbsencesByReasons(string listIdEmplyees, DateTime startDate, DateTime endDate, string listIdReasons, int filterOption)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // An empty or whitespace-only reason list adds no clause. Otherwise the reason
            // parameters go into the list first, and GetAbsencesOfList then appends its own
            // parameters to the same list.
            string reasons = string.IsNullOrWhiteSpace(listIdReasons) ? "" : $" AND a.reason IN ({InParameters(listIdReasons, "reason", parameters)})";
            return GetAbsencesOfList(listIdEmplyees, startDate, endDate, filterOption, reasons, parameters);
        }

        public DataTable GetAllEmployeesAbsences(string listIdEmployees, DateTime startDate, DateTime endDate, bool onlyApproved)
        {
            // false maps to 0, which applies no approval filter.
            return GetAbsencesOfList(listIdEmployees, startDate, endDate, onlyApproved ? 1 : 0);
        }

        /// <summary>
        /// The employee's approved absences on the date whose reason counts against a travel-break
        /// contingent.
        /// </summary>
        public DataTable GetAbsencesEmployeeContingentValuesTravelBreakByDate(string idEmployee, DateTime date)
        {
            // An absence qualifies when its reason is linked to at least one active contingent
            // marked isTravelBreak.
            DataSet ds = GetAbsences(@" AND a.idEmployees = @id" + SQL_Overlaps + SQL_Approved + @" AND a.reason IN (SELECT rc.idReasons FROM ReasonsContingent rc, Contingent c
                WHERE rc.deletedAt IS NULL AND c.deletedAt IS NULL AND rc.idContingent = c.idContingent AND c.isTravelBreak = 1)",
                Param("@id", idEmployee), Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1)));
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        #endregion

        #region Approvals and tracking requests

        /// <summary>
        /// Approval steps recorded for an absence, vacation or other request, latest first.
        /// </summary>
        public DataTable GetApprovalsById(string idGeneral)
        {
            // idGeneral is the id of the request itself, so one query serves absences, vacations
            // and other request kinds.
            return GetTable("SELECT * FROM Approvals WHERE deletedAt IS NULL AND idGeneral = @id ORDER BY createdAt DESC", Param("@id", idGeneral));
        }

        public int DeleteApprovals(string idApprovals)
        {
            // Only an approval step that is still active gets stamped.
            return ExecuteNonQuery("UPDATE Approvals SET deletedAt = @now WHERE deletedAt IS NULL AND idApprovals = @id", Param("@now", DateTime.Now), Param("@id", idApprovals));
        }

        /// <summary>
        /// Tracking requests of the listed employees with the names of who requested, decided and
        /// deleted them; the period applies to the request date, or with searchByOccurenceDate to the
        /// date of the absence, vacation or movement requested.
        /// </summary>
        public DataTable getTrackingRequestsCompleteByEmployeeAndDate(string queryEmployees, DateTime startDate, DateTime endDate, bool searchByOccurenceDate)
        {
            // The list is seeded with the date parameters; InParameters then appends the employee
            // ids to it.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            string ids = InParameters(queryEmployees, "id", parameters);
            // COALESCE takes the first date present. For a vacation request there is no absence
            // start, so the vacation start is used, and the request date is the fallback when
            // idGeneral matches none of the three tables.
            string date = searchByOccurenceDate ? "COALESCE(ab.startDate, v.startDate, m.date, tr.dateRequest)" : "tr.dateRequest";
            // The same date expression appears in the select, the filter and the sort, so all
            // three agree. Only the requester join is inner; the other names stay NULL when unset.
            // TrackingRequests is not filtered by deletedAt, so deleted requests are listed as
            // well.
            return GetTable($@"SELECT tr.*, {date} AS occurrenceDate, er.number, er.name AS nameEmployeeRequest, ew.name AS nameEmployeeWhoMadeTheRequest,
                ea.name AS nameEmployeeApprovedRejected, ed.name AS nameEmployeeDeleted
                FROM TrackingRequests tr
                INNER JOIN Employees er ON er.idEmployees = tr.idEmployeesRequest
                LEFT JOIN Employees ew ON ew.idEmployees = tr.idEmployeesWhoMadeTheRequest
                LEFT JOIN Employees ea ON ea.idEmployees = tr.idEmployeesApprovedRejected
                LEFT JOIN Employees ed ON ed.idEmployees = tr.idEmployeesDeleted
                LEFT JOIN Absences ab ON ab.idAbsences = tr.idGeneral
                LEFT JOIN Vacations v ON v.idVacations = tr.idGeneral
                LEFT JOIN Moviments m ON m.idMoviments = tr.idGeneral
                WHERE tr.idEmployeesRequest IN ({ids}) AND {date} BETWEEN @start AND @end
                ORDER BY {date}", parameters.ToArray());
        }

        /// <summary>
        /// Movement changes logged for the listed employees in the period.
        /// </summary>
        public DataTable GetAllChanges(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            string ids = InParameters(listIdEmployees, "id", parameters);
            // A left join keeps changes with no matching user, leaving userName NULL. The period
            // is inclusive through BETWEEN.
            return GetTable($@"SELECT mcl.*, e.number, e.name, u.name AS userName FROM MovmentsChangeLogs mcl
                INNER JOIN Employees e ON e.idEmployees = mcl.idEmployeeMov LEFT JOIN Users u ON u.idUsers = mcl.idUserChange
                WHERE mcl.idEmployeeMov IN ({ids}) AND mcl.dateChange BETWEEN @start AND @end ORDER BY mcl.dateChange", parameters.ToArray());
        }

        #endregion
    }
}
