/*
 * Reads and writes vacations for the Employees class. Most readers build a WHERE fragment from the
 * SQL_ constants and pass it to GetVacations. GetVacations joins Vacations to live Employees,
 * appends the fragment and an ORDER BY, reads through GetFromDB and decrypts the first table.
 * GetVacationsTable unwraps that table, and GetVacationsOfList puts an IN list of employee ids in
 * front of the fragment. Each fragment must start with " AND" and use the @id, @start and @end
 * names that Period and Year supply. Vacation summaries and the period export are queried
 * directly, and three writers insert, link and approve vacations.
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
        /// Vacation days with the employee's number, name (as emplName and as name: callers read both), RH number, professional situation number and department.
        /// </summary>
        private const string SQL_SELECT_Vacations = @"SELECT v.*, e.number, e.name AS emplName, e.name, e.rhEmployeeNumber, e.numberProfessionalSituation, e.idDepartment
            FROM Vacations v INNER JOIN Employees e ON e.idEmployees = v.idEmployees
            WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL ";

        /// <summary>
        /// A vacation counts as approved only when both approved and approvedBySuperior are 1. A
        /// vacation approved on one level only still falls under SQL_VacationNotApproved.
        /// </summary>
        private const string SQL_VacationApproved = " AND v.approved = 1 AND v.approvedBySuperior = 1 ";
        /// <summary>
        /// The parentheses keep the OR inside this fragment. Without them it would bind against the
        /// whole WHERE and return rows that skip the deletedAt and employee filters.
        /// </summary>
        private const string SQL_VacationNotApproved = " AND (v.approved = 0 OR v.approvedBySuperior = 0) ";
        private const string SQL_VacationOverlaps = " AND v.startDate <= @end AND v.endDate >= @start ";

        /// <summary>
        /// where is placed between the shared SELECT and the ORDER BY, so it must be empty or begin
        /// with " AND". Decrypt then converts the encrypted columns the select brings into the
        /// first table, such as numberProfessionalSituation.
        /// </summary>
        private DataSet GetVacations(string where, params SqlParameter[] parameters)
        {
            return Decrypt(GetFromDB(SQL_SELECT_Vacations + where + " ORDER BY e.number, v.startDate", parameters));
        }

        /// <summary>
        /// Returns null when the read gives no DataSet or a set without tables, so callers must
        /// check before reading rows.
        /// </summary>
        private DataTable GetVacationsTable(string where, params SqlParameter[] parameters)
        {
            DataSet ds = GetVacations(where, parameters);
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// The caller's parameters are copied into a new list for InParameters to extend. The IN
        /// clause goes before where, so the extra fragment can still start with " AND".
        /// </summary>
        private DataTable GetVacationsOfList(string listIdEmployees, string where, params SqlParameter[] parameters)
        {
            List<SqlParameter> all = new List<SqlParameter>(parameters);
            string ids = InParameters(listIdEmployees, "id", all);
            return GetVacationsTable($" AND v.idEmployees IN ({ids}){where}", all.ToArray());
        }

        private static SqlParameter[] Period(string idEmployee, DateTime start, DateTime end)
        {
            return new[] { Param("@id", idEmployee), Param("@start", start), Param("@end", end) };
        }

        private static SqlParameter[] Year(string idEmployee, int year)
        {
            return Period(idEmployee, new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1).AddSeconds(-1));
        }

        #region Vacations

        /// <summary>
        /// The employee's approved vacations; all adds those awaiting approval.
        /// </summary>
        public DataSet GetEmployeeVacations(string idEmployee, bool all)
        {
            // Without all, SQL_VacationApproved keeps only vacations approved on both levels. With
            // all, no approval condition is added.
            return GetVacations(" AND v.idEmployees = @id" + (all ? "" : SQL_VacationApproved), Param("@id", idEmployee));
        }

        /// <summary>
        /// Returns approved vacations of the listed employees that overlap start to stop. stop is
        /// compared exactly as given, so a stop at midnight does not reach into that day.
        /// </summary>
        public DataTable getEmployeeVacationsByPeriodAndListEmployees(string listEmployees, DateTime start, DateTime stop)
        {
            return GetVacationsOfList(listEmployees, SQL_VacationOverlaps + SQL_VacationApproved, Param("@start", start), Param("@end", stop));
        }

        /// <summary>
        /// Applies the same overlap-and-approved filter to a single employee and returns the
        /// DataSet with its first table decrypted.
        /// </summary>
        public DataSet getEmployeeVacationsByPeriod(string idEmployee, DateTime start, DateTime stop)
        {
            return GetVacations(" AND v.idEmployees = @id" + SQL_VacationOverlaps + SQL_VacationApproved, Period(idEmployee, start, stop));
        }

        /// <summary>
        /// Approved vacation days starting in the period, as the payroll exports read them.
        /// </summary>
        public DataSet getEmployeeVacationsByPeriodToPrimavera(string idEmployee, DateTime start, DateTime stop)
        {
            // Unlike the overlap queries, BETWEEN on startDate keeps only vacations that begin
            // inside the period. A vacation that begins the day before and runs into the period is
            // left out.
            return GetVacations(" AND v.idEmployees = @id AND v.startDate BETWEEN @start AND @end" + SQL_VacationApproved, Period(idEmployee, start, stop));
        }

        /// <summary>
        /// Adds a vacation; returns its id, or "-1".
        /// </summary>
        public string AddVacation(DateTime start, DateTime end, double numbDays, string comm, bool approved, string vacationsType, bool approvedBySuperior, string idEmployees)
        {
            // The id is made here, not by the database, so it can be returned and then passed to
            // AddEmployeeVacations.
            string idVacations = Guid.NewGuid().ToString();
            // dateOfProccess gets the date part of start. vacationsType fills both typeVacation
            // and idVacationsType through the single @type parameter, and a null comment is stored
            // as "".
            int ret = ExecuteNonQuery(@"INSERT INTO Vacations (idVacations, idEmployees, dateOfProccess, startDate, endDate, numberDays, observations, approved, typeVacation, idVacationsType, approvedBySuperior, createdAt)
                VALUES (@id, @idEmployees, @day, @start, @end, @days, @observations, @approved, @type, @type, @approvedBySuperior, @now)",
                Param("@id", idVacations), Param("@idEmployees", idEmployees), Param("@day", start.Date), Param("@start", start), Param("@end", end), Param("@days", numbDays),
                Param("@observations", comm ?? ""), Param("@approved", approved), Param("@type", vacationsType), Param("@approvedBySuperior", approvedBySuperior), Param("@now", DateTime.Now));
            // A negative count from ExecuteNonQuery is reported as "-1"; any other count returns
            // the generated id.
            return ret < 0 ? "-1" : idVacations;
        }

        /// <summary>
        /// Links the vacation to the employee; returns the rows added, or -1.
        /// </summary>
        public int AddEmployeeVacations(string idEmployees, string idVacations)
        {
            // Each call inserts a new link row with a database-made id. Nothing looks for an
            // existing link, so the same pair given twice adds two rows.
            return ExecuteNonQuery("INSERT INTO EmployeeVacations (idEmployeeVacations, idEmployees, idVacations, createdAt) VALUES (NEWID(), @idEmployees, @idVacations, @now)",
                Param("@idEmployees", idEmployees), Param("@idVacations", idVacations), Param("@now", DateTime.Now));
        }

        /// <summary>
        /// Sets only approved and observations, replacing the stored text. approvedBySuperior is
        /// left as it is, so the vacation counts as approved in the queries above only once that
        /// flag is 1 as well.
        /// </summary>
        public int UpdateVacationsApproved(string idVacations, string observations, bool approved)
        {
            return ExecuteNonQuery("UPDATE Vacations SET approved = @approved, observations = @observations, updatedAt = @now WHERE idVacations = @id",
                Param("@approved", approved), Param("@observations", observations), Param("@now", DateTime.Now), Param("@id", idVacations));
        }

        /// <summary>
        /// Approved vacations on the date of the employees the user may see.
        /// </summary>
        public DataSet GetEmployeesOnVacationsFromDate(DateTime date, string idUser)
        {
            // The enabled-employee, overlap and approval conditions come before AddUserPermissions
            // so its AND clauses extend the same WHERE. When it returns null, this method returns
            // null.
            string sql = AddUserPermissions(SQL_SELECT_Vacations + " AND e.enable = 1" + SQL_VacationOverlaps + SQL_VacationApproved, idUser);
            // The window is the whole calendar day of date: a date at 14:30 gives that day from
            // 00:00:00 through 23:59:59.
            return sql == null ? null : Decrypt(GetFromDB(sql + " ORDER BY e.number, v.startDate", Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1))));
        }

        /// <summary>
        /// The employee's approved vacation on the calendar day of date.
        /// </summary>
        public DataTable GetEmployeeVacationFromDate(string idEmployee, DateTime date)
        {
            // Uses the same day window as GetEmployeesOnVacationsFromDate, but for one employee
            // and without user permissions. Returns the first table or null.
            return GetVacationsTable(" AND v.idEmployees = @id" + SQL_VacationOverlaps + SQL_VacationApproved, Period(idEmployee, date.Date, date.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Uses the same day window with no approval condition, so vacations on the day are
        /// returned whatever their approval state.
        /// </summary>
        public DataSet GetEmployeeVacationFromDateWithNotApproved(string idEmployee, DateTime date)
        {
            return GetVacations(" AND v.idEmployees = @id" + SQL_VacationOverlaps, Period(idEmployee, date.Date, date.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// This overload uses startDate and endDate exactly as given, without widening them to
        /// whole days.
        /// </summary>
        public DataSet GetEmployeeVacationFromDate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return GetVacations(" AND v.idEmployees = @id" + SQL_VacationOverlaps + SQL_VacationApproved, Period(idEmployee, startDate, endDate));
        }

        /// <summary>
        /// The employee's approved vacation days of the period, in date order, with the columns in the order the
        /// vacation-period exports rebuild their rows by position: employee, vacation, start, end, observations,
        /// number, name (emplName), department (depName), days, old.
        /// </summary>
        public DataSet GetEmployeeDatePeriodVacations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // No column selected here is in the encrypted list, so the result is not decrypted.
            // The LEFT JOIN keeps vacations of employees with no department, with depName null.
            return GetFromDB(@"SELECT v.idEmployees, v.idVacations, v.startDate, v.endDate, v.observations, e.number, e.name AS emplName, d.name AS depName, v.numberDays, v.Old AS old
                FROM Vacations v INNER JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL AND v.idEmployees = @id" + SQL_VacationOverlaps + SQL_VacationApproved + " ORDER BY v.startDate",
                Period(idEmployee, startDate, endDate));
        }

        public DataSet GetEmployeeAllVacationsResume(string idEmployee)
        {
            // Rows come oldest year first.
            return GetFromDB("SELECT * FROM VacationsResume WHERE deletedAt IS NULL AND idEmployee = @id ORDER BY year", Param("@id", idEmployee));
        }

        public DataSet GetEmployeeYearVacationsResumeSAP(string idEmployee, int year)
        {
            // The employee columns come from an inner join, so a summary without a matching
            // employee row is not returned.
            return GetFromDB(@"SELECT vr.*, e.number, e.name, e.rhEmployeeNumber FROM VacationsResume vr INNER JOIN Employees e ON e.idEmployees = vr.idEmployee
                WHERE vr.deletedAt IS NULL AND vr.idEmployee = @id AND vr.year = @year", Param("@id", idEmployee), Param("@year", year));
        }

        /// <summary>
        /// The type of the vacation.
        /// </summary>
        public DataTable GetVacationsType(string idVacations)
        {
            // Joins through the vacation's idVacationsType, the column AddVacation fills from
            // vacationsType.
            return GetTable(@"SELECT vt.* FROM Vacations v INNER JOIN VacationsType vt ON vt.idVacationsType = v.idVacationsType
                WHERE v.idVacations = @id", Param("@id", idVacations));
        }

        /// <summary>
        /// All the employee's vacations (approved or not) of the year.
        /// </summary>
        public DataTable GetEmployeeAllVacationsYear(string idEmployee, int year)
        {
            // A year's vacations are those whose startDate falls in it, so a vacation starting in
            // late December counts only in that year.
            return GetVacationsTable(" AND v.idEmployees = @id AND v.startDate BETWEEN @start AND @end", Year(idEmployee, year));
        }

        /// <summary>
        /// The employee's vacations of the year not saved since updatedAt.
        /// </summary>
        public DataTable GetEmployeeAllVacationsYearByUpdatedAt(string idEmployee, int year, DateTime updatedAt)
        {
            // @updatedAt joins the year parameters in one list because GetVacationsTable takes a
            // single array.
            List<SqlParameter> parameters = new List<SqlParameter>(Year(idEmployee, year)) { Param("@updatedAt", updatedAt) };
            // Keeps rows created before updatedAt and not updated since. With updatedAt at 10:00,
            // a row created at 09:00 and updated at 09:30 is returned; a row updated at 10:15 or
            // created at 10:05 is not.
            return GetVacationsTable(" AND v.idEmployees = @id AND v.startDate BETWEEN @start AND @end AND (v.updatedAt IS NULL OR v.updatedAt < @updatedAt) AND v.createdAt < @updatedAt",
                parameters.ToArray());
        }

        public DataTable GetAllVacationsYear(string year)
        {
            // year arrives as text, and Convert.ToInt32 throws FormatException on non-numeric
            // text. The null employee id from Year is never referenced.
            return GetVacationsTable(" AND v.startDate BETWEEN @start AND @end" + SQL_VacationApproved, Year(null, Convert.ToInt32(year)));
        }

        /// <summary>
        /// Vacations of the year (approved or not) of the department's employees.
        /// </summary>
        public DataTable GetAllVacationsYearByDepartment(int year, string idDepartment)
        {
            // Filters on the employee's current idDepartment, so past vacations follow the
            // employee into a new department.
            List<SqlParameter> parameters = new List<SqlParameter>(Year(null, year)) { Param("@idDepartment", idDepartment) };
            return GetVacationsTable(" AND e.idDepartment = @idDepartment AND v.startDate BETWEEN @start AND @end", parameters.ToArray());
        }

        public DataTable GetEmployeeVacationsResumeYear(string idEmployee, int year)
        {
            // Returns the summary of one year; GetEmployeeAllVacationsResume returns all years.
            return GetTable("SELECT * FROM VacationsResume WHERE deletedAt IS NULL AND idEmployee = @id AND year = @year", Param("@id", idEmployee), Param("@year", year));
        }

        public DataTable GetVacationsToApproveAdmin(string idEmployees)
        {
            // Returns vacations of the listed employees still missing either approval, across all
            // dates.
            return GetVacationsOfList(idEmployees, SQL_VacationNotApproved);
        }

        public DataTable GetVacationsToApproveAdminByDate(string idEmployees, DateTime date)
        {
            // Applies the same pending filter, limited to vacations that overlap the calendar day
            // of date.
            return GetVacationsOfList(idEmployees, SQL_VacationOverlaps + SQL_VacationNotApproved, Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Vacation summaries of the year whose days carried over from earlier years await
        /// approval, for the listed employees.
        /// </summary>
        public DataSet GetOlderVacationsToApprove(string idEmployees, int year)
        {
            // @year goes in first, and InParameters then extends the same list for the id
            // placeholders.
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@year", year) };
            string ids = InParameters(idEmployees, "id", parameters);
            // older <> 0 picks summaries that carry days from earlier years; olderApproved = 0
            // keeps those not yet approved.
            return GetFromDB($@"SELECT vr.*, e.number, e.name FROM VacationsResume vr INNER JOIN Employees e ON e.idEmployees = vr.idEmployee
                WHERE vr.deletedAt IS NULL AND e.deletedAt IS NULL AND vr.idEmployee IN ({ids}) AND vr.year = @year AND vr.older <> 0 AND vr.olderApproved = 0
                ORDER BY e.number", parameters.ToArray());
        }

        public DataTable GetAllEmployeesVacations(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Runs the same query as getEmployeeVacationsByPeriodAndListEmployees: approved
            // vacations overlapping the exact times given.
            return GetVacationsOfList(listIdEmployees, SQL_VacationOverlaps + SQL_VacationApproved, Param("@start", startDate), Param("@end", endDate));
        }

        #endregion
    }
}
