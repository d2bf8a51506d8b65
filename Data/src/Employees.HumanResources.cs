/*
 * Reads and writes an employee's human-resources data: skills, career functions, aptitude exams,
 * documents, training, salary, superiors, contingents, complaints, task indexes, proof of life,
 * extra hours and movements. Every query goes through GetTable or ExecuteNonQuery with values
 * bound through Param, and removals stamp deletedAt instead of deleting rows. Methods that take a
 * list of ids go through GetTableForList, which swaps a "{ids}" placeholder for generated
 * parameters. The proof-of-life lists share GetLatestProofOfLife, which picks each pensioner's
 * most recent record and applies the caller's extra filters after that pick.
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
        /// Runs the query with "{ids}" replaced by one parameter per listed id.
        /// </summary>
        private DataTable GetTableForList(string sql, string list, params SqlParameter[] parameters)
        {
            // Copies the caller's parameters into a list so InParameters can add its own beside
            // them without touching the params array.
            List<SqlParameter> all = new List<SqlParameter>(parameters);
            // C# evaluates arguments left to right, so whatever InParameters adds to all is
            // already there when ToArray copies the list. When the SQL holds no "{ids}", Replace
            // leaves it unchanged.
            return GetTable(sql.Replace("{ids}", InParameters(list, "id", all)), all.ToArray());
        }

        /// <summary>
        /// Latest proof of life of each active pensioner, with Status 0 (suspended: none due or
        /// overdue) or 1 (regular); listDepartments narrows the departments.
        /// </summary>
        private DataTable GetLatestProofOfLife(string where, string listDepartments, params SqlParameter[] parameters)
        {
            // Department parameters get the prefix "dep", which keeps them apart from the "id"
            // prefix that GetTableForList uses.
            List<SqlParameter> all = new List<SqlParameter>(parameters);
            // A null or empty list adds no department filter, so every department is included.
            string departments = string.IsNullOrEmpty(listDepartments) ? "" : $" AND idDepartment IN ({InParameters(listDepartments, "dep", all)})";
            // ROW_NUMBER numbers each pensioner's records from the latest dateProofOfLife, and
            // rowNum = 1 keeps that record. The caller's where text runs after this pick, so it
            // filters the latest record and never falls back to an older one. The LEFT JOIN keeps
            // a pensioner with no record as one row of NULL dates, with status 0 because
            // dateNextProofOfLife is NULL. Status is also 0 once the next date is before
            // GETDATE(): a next date yesterday gives 0, a next date next month gives 1.
            return GetTable($@"WITH cteRowNumber AS (
                SELECT e.idEmployees AS idEmployee, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS department, epof.dateProofOfLife,
                    epof.dateNextProofOfLife, epof.dateRealProofOfLife, epof.notes, epof.valid,
                    (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < GETDATE() THEN 0 ELSE 1 END) AS status,
                    ROW_NUMBER() OVER(PARTITION BY e.idEmployees ORDER BY epof.dateProofOfLife DESC) AS rowNum
                FROM Employees e
                LEFT JOIN EmployeesProofOfLife epof ON epof.deletedAt IS NULL AND epof.idEmployees = e.idEmployees
                LEFT JOIN Department d ON d.deletedAt IS NULL AND e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) AND e.isPensioner = 1 AND e.isDeceased = 0)
                SELECT * FROM cteRowNumber WHERE rowNum = 1 {where}{departments} ORDER BY number", all.ToArray());
        }

        #region Skills, functions, exams, documents and training

        public DataTable GetEmployeeSkills(string idEmployee)
        {
            return GetTable(@"SELECT es.*, s.name FROM EmployeeSkill es INNER JOIN Skill s ON s.idSkill = es.idSkill
                WHERE es.deletedAt IS NULL AND s.deletedAt IS NULL AND es.idEmployee = @id ORDER BY s.name", Param("@id", idEmployee));
        }

        public DataTable GetEmployeeOperationalSkills(string idEmployee)
        {
            return GetTable(@"SELECT eo.*, o.name FROM EmployeeOperationalSkill eo INNER JOIN OperationalRequirements o ON o.idOperationalRequirements = eo.idOperationalRequirements
                WHERE eo.deletedAt IS NULL AND o.deletedAt IS NULL AND eo.idEmployees = @id ORDER BY o.name", Param("@id", idEmployee));
        }

        public DataTable GetEmployeeCareerFunction(string idEmployee)
        {
            // Latest start date first, so the current or most recent function leads.
            return GetTable(@"SELECT ec.*, c.name, c.code FROM EmployeeCareerFunction ec INNER JOIN CareerFunction c ON c.idCareerFunction = ec.idCareerFunction
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = @id ORDER BY ec.startDate DESC", Param("@id", idEmployee));
        }

        /// <summary>
        /// The career function each listed employee holds on the date.
        /// </summary>
        public DataTable GetCareerFunctionByListOfEmployeesAndDate(string listIdEmployees, DateTime date)
        {
            // Keeps links whose period covers date, and an open endDate counts as still running.
            // Both bounds are inclusive, so a function that ends on date still counts. An employee
            // with overlapping functions yields several rows.
            return GetTableForList(@"SELECT ec.*, c.name, c.code FROM EmployeeCareerFunction ec INNER JOIN CareerFunction c ON c.idCareerFunction = ec.idCareerFunction
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee IN ({ids}) AND ec.startDate <= @date AND (ec.endDate IS NULL OR ec.endDate >= @date)
                ORDER BY ec.idEmployee", listIdEmployees, Param("@date", date));
        }

        public DataTable getAptitudeExamsByName(string name)
        {
            return GetTable("SELECT * FROM AptitudeExams WHERE deletedAt IS NULL AND name = @name", Param("@name", name));
        }

        public DataTable getAllAptitudeExamsEmployee(string idEmployee)
        {
            // Latest exam date first, with the exam's name joined in.
            return GetTable(@"SELECT ae.*, a.name FROM AptitudeExamsEmployee ae INNER JOIN AptitudeExams a ON a.idAptitudeExams = ae.idAptitudeExam
                WHERE ae.deletedAt IS NULL AND ae.idEmployee = @id ORDER BY ae.exameDate DESC", Param("@id", idEmployee));
        }

        /// <summary>
        /// The employee's documents, of the listed types when some are given.
        /// </summary>
        public DataTable GetEmployeeDocuments(string idEmployee, string listIdDocumentsType)
        {
            // With no types given, the "{ids}" placeholder is left out, so GetTableForList has
            // nothing to replace and all of the employee's documents come back.
            string types = string.IsNullOrWhiteSpace(listIdDocumentsType) ? "" : " AND d.idDocumentsType IN ({ids})";
            // The LEFT JOIN keeps documents with no matching type, giving them a NULL
            // documentsTypeName; the soonest expiration comes first.
            return GetTableForList($@"SELECT d.*, dt.name AS documentsTypeName FROM Documents d LEFT JOIN DocumentsType dt ON dt.id = d.idDocumentsType
                WHERE d.deletedAt IS NULL AND d.idEmployee = @idEmployee{types} ORDER BY d.expirationDate", listIdDocumentsType, Param("@idEmployee", idEmployee));
        }

        public DataTable GetEmployeeDocumentsById(string idDocuments)
        {
            return GetTable("SELECT * FROM Documents WHERE deletedAt IS NULL AND idDocuments = @id", Param("@id", idDocuments));
        }

        public int updateEmployeeDocuments(string idDocument, DateTime expirationDate, string idDocumentsType)
        {
            // Changes only the expiration date and type, and sets updatedAt.
            return ExecuteNonQuery("UPDATE Documents SET expirationDate = @expirationDate, idDocumentsType = @type, updatedAt = @now WHERE idDocuments = @id",
                Param("@expirationDate", expirationDate), Param("@type", idDocumentsType), Param("@now", DateTime.Now), Param("@id", idDocument));
        }

        public DataTable GetAllTraining(string idEmployee)
        {
            return GetTable("SELECT * FROM Training WHERE deletedAt IS NULL AND idEmployee = @id ORDER BY dateTraining DESC", Param("@id", idEmployee));
        }

        /// <summary>
        /// Training time of the year per listed employee, as total minutes and as "hh:mm".
        /// </summary>
        public DataTable GetTrainingAccumulatedByYear(string listIdEmployees, int year)
        {
            // numberOfHours is summed as minutes. A sum of 135 gives total 135 and totalStr
            // "02:15": integer division by 60 gives the hours, the remainder gives the minutes,
            // and each is left-padded to two digits. The comma joins with equalities in WHERE act
            // as inner joins, so an employee with no training in the year gets no row.
            return GetTableForList(@"SELECT e.idEmployees, e.number, e.name, d.name AS depName, e.rhEmployeeNumber, SUM(t.numberOfHours) AS total,
                RIGHT('0' + CAST(SUM(t.numberOfHours) / 60 AS VARCHAR(10)), 2) + ':' + RIGHT('0' + CAST(SUM(t.numberOfHours) % 60 AS VARCHAR(2)), 2) AS totalStr
                FROM Training t, Employees e, Department d
                WHERE t.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND t.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment
                AND e.idEmployees IN ({ids}) AND YEAR(t.dateTraining) = @year
                GROUP BY e.idEmployees, e.number, e.name, d.name, e.rhEmployeeNumber ORDER BY e.number", listIdEmployees, Param("@year", year));
        }

        /// <summary>
        /// The employee's contracts ending in the period.
        /// </summary>
        public DataTable GetEmployeeExpiredContractsByDate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // BETWEEN is inclusive at both ends and compares endDate with the parameters as
            // passed, time of day included.
            return GetTable(@"SELECT ec.*, c.name AS contractName FROM EmployeeContract ec INNER JOIN Contracts c ON c.idContract = ec.idContract
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = @id AND ec.endDate BETWEEN @start AND @end ORDER BY ec.endDate",
                Param("@id", idEmployee), Param("@start", startDate), Param("@end", endDate));
        }

        #endregion

        #region Salary

        public DataTable getSalaryType()
        {
            return GetTable("SELECT * FROM SalaryType WHERE deletedAt IS NULL ORDER BY name");
        }

        /// <summary>
        /// Adds a salary entry with its document; returns its id, or "-1".
        /// </summary>
        public string AddEmployeesSalary(string idSalaryType, string idEmployees, DateTime date, double value, string fileName, byte[] fileBytes)
        {
            // The id is made here, not by the database, so it can be returned without a second
            // query.
            string id = Guid.NewGuid().ToString();
            int ret = ExecuteNonQuery(@"INSERT INTO EmployeesSalary (idEmployeesSalary, idSalaryType, idEmployees, date, value, documentName, documentBytes, createdAt)
                VALUES (@id, @type, @idEmployees, @date, @value, @name, @bytes, @now)", Param("@id", id), Param("@type", idSalaryType), Param("@idEmployees", idEmployees),
                Param("@date", date), Param("@value", value), Param("@name", fileName), Param("@bytes", fileBytes), Param("@now", DateTime.Now));
            // A negative count from ExecuteNonQuery is reported as "-1"; any other count returns
            // the new id.
            return ret < 0 ? "-1" : id;
        }

        public DataTable GetEmployeesSalary(string idEmployee)
        {
            // The LEFT JOIN keeps entries whose salary type has no match; the newest date comes
            // first.
            return GetTable(@"SELECT es.*, st.name AS salaryTypeName FROM EmployeesSalary es LEFT JOIN SalaryType st ON st.idSalaryType = es.idSalaryType
                WHERE es.deletedAt IS NULL AND es.idEmployees = @id ORDER BY es.date DESC", Param("@id", idEmployee));
        }

        public int DeleteEmployeesSalary(string idEmployeesSalary)
        {
            return ExecuteNonQuery("UPDATE EmployeesSalary SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesSalary = @id", Param("@now", DateTime.Now), Param("@id", idEmployeesSalary));
        }

        /// <summary>
        /// Salary of the month summed per listed employee.
        /// </summary>
        public DataTable GetSalaryAccumulatedByMonth(string listIdEmployees, int month, int year)
        {
            // Sums every live entry whose date falls in that month of that year. Employees with no
            // entry get no row, and the inner join with a live Department drops employees whose
            // department is stamped deleted.
            return GetTableForList(@"SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS depName, SUM(es.value) AS total
                FROM EmployeesSalary es INNER JOIN Employees e ON es.idEmployees = e.idEmployees INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND e.idEmployees IN ({ids}) AND YEAR(es.date) = @year AND MONTH(es.date) = @month
                GROUP BY e.idEmployees, e.number, e.name, e.idDepartment, d.name, e.rhEmployeeNumber ORDER BY e.number", listIdEmployees, Param("@year", year), Param("@month", month));
        }

        #endregion

        #region Superiors

        /// <summary>
        /// Adds the superior link when idEmployeeSuperior is not an id, else updates it.
        /// </summary>
        public int updateEmployeeSuperior(string idEmployeeSuperior, string idEmployee, string idEmployeesSuperior, int nivel, string typeOfLevel)
        {
            // A value that parses as a Guid is taken as an existing link and updated; anything
            // else, an empty string for example, inserts a new link whose id comes from NEWID().
            // The return is the affected-row count, not the id.
            string sql = Guid.TryParse(idEmployeeSuperior, out _)
                ? "UPDATE EmployeeSuperior SET idEmployees = @idEmployees, idEmployeesSuperior = @idSuperior, level = @level, typeOfLevel = @type, updatedAt = @now WHERE idEmployeeSuperior = @id"
                : "INSERT INTO EmployeeSuperior (idEmployeeSuperior, idEmployees, idEmployeesSuperior, level, typeOfLevel, createdAt) VALUES (NEWID(), @idEmployees, @idSuperior, @level, @type, @now)";
            // @id is bound in both cases; the INSERT text has no @id, so it is unused there.
            return ExecuteNonQuery(sql, Param("@id", idEmployeeSuperior), Param("@idEmployees", idEmployee), Param("@idSuperior", idEmployeesSuperior),
                Param("@level", nivel), Param("@type", typeOfLevel), Param("@now", DateTime.Now));
        }

        /// <summary>
        /// The employee's superiors, lowest level first, with their name and RH number.
        /// </summary>
        public DataTable GetEmployeeSuperior(string idEmployee)
        {
            // Joined on idEmployeesSuperior, so name and rhEmployeeNumber belong to the superior,
            // not to the employee asked for.
            return GetTable(@"SELECT es.*, e.name, e.rhEmployeeNumber FROM EmployeeSuperior es INNER JOIN Employees e ON e.idEmployees = es.idEmployeesSuperior
                WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL AND es.idEmployees = @id ORDER BY es.level", Param("@id", idEmployee));
        }

        /// <summary>
        /// Every employee below the given one, directly or through others, with the level of the
        /// link that reaches them.
        /// </summary>
        public DataTable GetEmployeeDescendants(string idEmployee)
        {
            // The anchor takes the direct subordinates, and each recursive step adds those whose
            // superior is an employee already found. An employee reached along several paths
            // appears once, with the smallest level among the link rows that reach them. Level is
            // the level stored on a link row, not the depth of the path.
            return GetTable(@"WITH cte AS (
                SELECT es.idEmployees, es.level FROM EmployeeSuperior es WHERE es.deletedAt IS NULL AND es.idEmployeesSuperior = @id
                UNION ALL
                SELECT es2.idEmployees, es2.level FROM EmployeeSuperior es2 JOIN cte c ON es2.idEmployeesSuperior = c.idEmployees WHERE es2.deletedAt IS NULL)
                SELECT e.idEmployees, e.number, e.name, MIN(c.level) AS level FROM Employees e INNER JOIN cte c ON c.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL GROUP BY e.idEmployees, e.number, e.name ORDER BY e.number", Param("@id", idEmployee));
        }

        public DataTable GetAllEmployeeSuperior(string listIdEmployees)
        {
            // Employees is joined twice: e is the subordinate and s is the superior. Rows are
            // ordered by subordinate number, then by level.
            return GetTableForList(@"SELECT es.*, e.number, e.name, s.number AS superiorNumber, s.name AS superiorName FROM EmployeeSuperior es
                INNER JOIN Employees e ON e.idEmployees = es.idEmployees INNER JOIN Employees s ON s.idEmployees = es.idEmployeesSuperior
                WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL AND s.deletedAt IS NULL AND es.idEmployees IN ({ids}) ORDER BY e.number, es.level", listIdEmployees);
        }

        /// <summary>
        /// The listed active employees that have no superior.
        /// </summary>
        public DataTable GetAllEmployeeWithoutSuperior(string query)
        {
            // The argument is the id list. NOT EXISTS drops any employee with a live superior link
            // at any level.
            return GetTableForList(@"SELECT e.idEmployees, e.number, e.name, e.idDepartment FROM Employees e
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.idEmployees IN ({ids})
                AND NOT EXISTS (SELECT 1 FROM EmployeeSuperior es WHERE es.deletedAt IS NULL AND es.idEmployees = e.idEmployees) ORDER BY e.number", query);
        }

        public int deleteEmployeeSuperiorById(string idEmployeeSuperior)
        {
            return ExecuteNonQuery("UPDATE EmployeeSuperior SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeeSuperior = @id", Param("@now", DateTime.Now), Param("@id", idEmployeeSuperior));
        }

        /// <summary>
        /// The highest superior level in use; 0 when there is none.
        /// </summary>
        public int GetMaxEmployeeSuperior()
        {
            // ISNULL turns the NULL MAX of an empty set into 0.
            DataTable dt = GetTable("SELECT ISNULL(MAX(level), 0) FROM EmployeeSuperior WHERE deletedAt IS NULL");
            // The null and row checks also give 0 when GetTable returns no table or no row.
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        #endregion

        #region Contingents, complaints and task indexes

        /// <summary>
        /// Adds the value row of an employee contingent; returns its id, or "-1".
        /// </summary>
        public string addEmployeeContingentValues(string idEmployeesContingent, string idEmployees, string idContingent, DateTime startDate, DateTime endDate,
            int balanceDays, double balanceHours, int usedDays, double usedHours, int manual)
        {
            string id = Guid.NewGuid().ToString();
            // The id is generated before the insert so it can be returned; the same "-1" rule as
            // the salary insert applies.
            int ret = ExecuteNonQuery(@"INSERT INTO EmployeesContingentValues (idEmployeesContingentValues, idEmployeesContingent, idEmployees, idContingent, startDate, endDate,
                balanceDays, balanceHours, usedDays, usedHours, manual, createdAt)
                VALUES (@id, @idEmployeesContingent, @idEmployees, @idContingent, @start, @end, @balanceDays, @balanceHours, @usedDays, @usedHours, @manual, @now)",
                Param("@id", id), Param("@idEmployeesContingent", idEmployeesContingent), Param("@idEmployees", idEmployees), Param("@idContingent", idContingent),
                Param("@start", startDate), Param("@end", endDate), Param("@balanceDays", balanceDays), Param("@balanceHours", balanceHours), Param("@usedDays", usedDays),
                Param("@usedHours", usedHours), Param("@manual", manual), Param("@now", DateTime.Now));
            return ret < 0 ? "-1" : id;
        }

        public int deleteEmployeesContingentValues(string idEmployeesContingentValues)
        {
            return ExecuteNonQuery("UPDATE EmployeesContingentValues SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesContingentValues = @id",
                Param("@now", DateTime.Now), Param("@id", idEmployeesContingentValues));
        }

        public int deleteEmployeesContingentValuesByIdEmployeesContingent(string idEmployeesContingent, string idEmployees)
        {
            // Stamps every live value row of that contingent link for that employee, not a single
            // row.
            return ExecuteNonQuery("UPDATE EmployeesContingentValues SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesContingent = @idContingent AND idEmployees = @idEmployees",
                Param("@now", DateTime.Now), Param("@idContingent", idEmployeesContingent), Param("@idEmployees", idEmployees));
        }

        public DataTable getEmployeeContingentValues(string idEmployee)
        {
            // Newest period first, with the contingent's name, code and daysOrHours joined in.
            return GetTable(@"SELECT ecv.*, c.name, c.code, c.daysOrHours FROM EmployeesContingentValues ecv INNER JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ecv.idEmployees = @id ORDER BY ecv.startDate DESC", Param("@id", idEmployee));
        }

        /// <summary>
        /// The employee's travel-break contingent values whose period covers the date.
        /// </summary>
        public DataTable GetEmployeeContingentValuesTravelBreakByDate(string idEmployee, DateTime date)
        {
            // Both bounds are inclusive, so a period that starts or ends on date matches; only
            // contingents flagged isTravelBreak are kept.
            return GetTable(@"SELECT ecv.*, c.name, c.code FROM EmployeesContingentValues ecv INNER JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND c.deletedAt IS NULL AND c.isTravelBreak = 1 AND ecv.idEmployees = @id AND ecv.startDate <= @date AND ecv.endDate >= @date",
                Param("@id", idEmployee), Param("@date", date));
        }

        public string addEmployeesComplaints(string idEmployees, DateTime date, double value)
        {
            string id = Guid.NewGuid().ToString();
            // Same pattern as the other inserts: the id is made here, and a negative count returns
            // "-1".
            int ret = ExecuteNonQuery("INSERT INTO EmployeesComplaints (idEmployeesComplaints, idEmployees, date, value, createdAt) VALUES (@id, @idEmployees, @date, @value, @now)",
                Param("@id", id), Param("@idEmployees", idEmployees), Param("@date", date), Param("@value", value), Param("@now", DateTime.Now));
            return ret < 0 ? "-1" : id;
        }

        public DataTable getEmployeesComplaints(string idEmployee)
        {
            return GetTable("SELECT * FROM EmployeesComplaints WHERE deletedAt IS NULL AND idEmployees = @id ORDER BY date DESC", Param("@id", idEmployee));
        }

        public int deleteEmployeesComplaints(string idEmployeesComplaints)
        {
            return ExecuteNonQuery("UPDATE EmployeesComplaints SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesComplaints = @id",
                Param("@now", DateTime.Now), Param("@id", idEmployeesComplaints));
        }

        public DataTable getEmployeesTaskManagementIndex(string idEmployee)
        {
            return GetTable(@"SELECT eti.*, t.code, t.name FROM EmployeesTaskManagementIndex eti INNER JOIN TaskManagement t ON t.idTaskManagement = eti.idTaskManagement
                WHERE eti.deletedAt IS NULL AND eti.idEmployees = @id ORDER BY t.name", Param("@id", idEmployee));
        }

        public string addEmployeesTaskManagementIndex(string idEmployees, string idTaskManagement, int taskManagementIndexType, double taskManagementIndexValue)
        {
            string id = Guid.NewGuid().ToString();
            int ret = ExecuteNonQuery(@"INSERT INTO EmployeesTaskManagementIndex (idEmployeesTaskManagementIndex, idEmployees, idTaskManagement, taskManagementIndexType, taskManagementIndexValue, createdAt)
                VALUES (@id, @idEmployees, @idTask, @type, @value, @now)", Param("@id", id), Param("@idEmployees", idEmployees), Param("@idTask", idTaskManagement),
                Param("@type", taskManagementIndexType), Param("@value", taskManagementIndexValue), Param("@now", DateTime.Now));
            return ret < 0 ? "-1" : id;
        }

        public int updateEmployeesTaskManagementIndex(string idEmployeesTaskManagementIndex, string idEmployees, string idTaskManagement, int taskManagementIndexType, double taskManagementIndexValue)
        {
            // Rewrites every column except the id and sets updatedAt.
            return ExecuteNonQuery(@"UPDATE EmployeesTaskManagementIndex SET idEmployees = @idEmployees, idTaskManagement = @idTask, taskManagementIndexType = @type,
                taskManagementIndexValue = @value, updatedAt = @now WHERE idEmployeesTaskManagementIndex = @id", Param("@id", idEmployeesTaskManagementIndex),
                Param("@idEmployees", idEmployees), Param("@idTask", idTaskManagement), Param("@type", taskManagementIndexType), Param("@value", taskManagementIndexValue), Param("@now", DateTime.Now));
        }

        public int deleteEmployeesTaskManagementIndex(string idEmployeesTaskManagementIndex)
        {
            return ExecuteNonQuery("UPDATE EmployeesTaskManagementIndex SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployeesTaskManagementIndex = @id",
                Param("@now", DateTime.Now), Param("@id", idEmployeesTaskManagementIndex));
        }

        /// <summary>
        /// Employees with a movement on the task with this code during the calendar day of date.
        /// </summary>
        public DataTable getEmployeesDoingTaskManagementsInDate(string code, DateTime date)
        {
            // A movement counts when it overlaps the day: it starts no later than 23:59:59 of that
            // day and ends no earlier than its midnight, or is still open. A movement that runs
            // from the evening before into that morning matches. DISTINCT lists an employee once,
            // however many movements match.
            return GetTable(@"SELECT DISTINCT e.idEmployees, e.number, e.name FROM TaskManagementEmployeesOrMachinesMovements tm
                INNER JOIN TaskManagement t ON t.idTaskManagement = tm.idTaskManagement INNER JOIN Employees e ON e.idEmployees = tm.idEmployees
                WHERE tm.deletedAt IS NULL AND t.deletedAt IS NULL AND e.deletedAt IS NULL AND t.code = @code
                AND tm.startDate <= @end AND (tm.endDate IS NULL OR tm.endDate >= @start) ORDER BY e.number",
                Param("@code", code), Param("@start", date.Date), Param("@end", date.Date.AddDays(1).AddSeconds(-1)));
        }

        #endregion

        #region Proof of life

        /// <summary>
        /// The employee's proof-of-life records, latest first.
        /// </summary>
        public DataTable GetEmployeesProofOfLife(string idEmployees)
        {
            return GetTable("SELECT * FROM EmployeesProofOfLife WHERE deletedAt IS NULL AND idEmployees = @id ORDER BY dateProofOfLife DESC", Param("@id", idEmployees));
        }

        /// <summary>
        /// Latest proof of life per pensioner whose next one is missing or due in the period;
        /// status 1 keeps the suspended, 2 the regular, any other value both.
        /// </summary>
        public DataTable GetEmployeesProofOfLife(int status, DateTime startDate, DateTime endDate, string listDepartments)
        {
            // Status 1 or 2 adds a filter on the computed status, and the parameter carries status
            // - 1, so 1 keeps status 0 (suspended) and 2 keeps status 1 (regular). Other values
            // add no filter, and @status is still sent unused. A latest record with no next date
            // passes the period test whatever the period.
            string sql = " AND (dateNextProofOfLife IS NULL OR dateNextProofOfLife BETWEEN @start AND @end)" + (status == 1 || status == 2 ? " AND status = @status" : "");
            // The end is widened to 23:59:59 of endDate's day so that the whole day counts: an
            // endDate at 15:00 becomes 23:59:59 of the same day.
            return GetLatestProofOfLife(sql, listDepartments, Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)), Param("@status", status - 1));
        }

        /// <summary>
        /// The employee's valid proof of life whose next one is due on the calendar day of the date.
        /// </summary>
        public DataTable GetEmployeesProofOfLifeApprochingDate(DateTime dateNextProofOfLife, string idEmployees)
        {
            // Matches only records marked valid = 1 whose next date falls anywhere inside that
            // day.
            return GetTable(@"SELECT * FROM EmployeesProofOfLife WHERE deletedAt IS NULL AND valid = 1 AND idEmployees = @id AND dateNextProofOfLife BETWEEN @start AND @end",
                Param("@id", idEmployees), Param("@start", dateNextProofOfLife.Date), Param("@end", dateNextProofOfLife.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Proofs of life made per day of the period.
        /// </summary>
        public DataTable GetEmployeesProofOfLifeTotalByDay(DateTime startDate, DateTime endDate, string listDepartments)
        {
            // The placeholder appears only when departments are listed; otherwise the Replace in
            // GetTableForList finds nothing.
            string departments = string.IsNullOrEmpty(listDepartments) ? "" : " AND e.idDepartment IN ({ids})";
            // Counts by the date the proof was actually made, cut to a date, so records made at
            // different times of one day fall into one row; days with no record are absent.
            return GetTableForList($@"SELECT CONVERT(date, epl.dateRealProofOfLife) AS date, COUNT(*) AS total
                FROM EmployeesProofOfLife epl, Employees e, Department d
                WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment
                AND e.isPensioner = 1 AND e.isDeceased = 0 AND epl.dateRealProofOfLife BETWEEN @start AND @end{departments}
                GROUP BY CONVERT(date, epl.dateRealProofOfLife) ORDER BY CONVERT(date, epl.dateRealProofOfLife)",
                listDepartments, Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Proofs of life per year: pending, late (suspended) and on time (success).
        /// </summary>
        public DataTable GetEmployeesProofOfLifeByYear(string listDepartments)
        {
            string departments = string.IsNullOrEmpty(listDepartments) ? "" : " AND e.idDepartment IN ({ids})";
            // Years come from dateRealProofOfLife. A record whose planned and real dates are equal
            // counts as pending. Otherwise it counts as suspended when its next date is before the
            // real date and as success when the next date is after it, so a next date equal to the
            // real date counts in neither.
            return GetTableForList($@"SELECT CAST(YEAR(epl.dateRealProofOfLife) AS varchar(10)) AS year,
                COUNT(CASE WHEN epl.dateProofOfLife = epl.dateRealProofOfLife THEN 1 END) AS totalPendent,
                COUNT(CASE WHEN epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife THEN 1 END) AS totalSuspended,
                COUNT(CASE WHEN epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife THEN 1 END) AS totalSuccess
                FROM EmployeesProofOfLife epl, Employees e, Department d
                WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment
                AND e.isPensioner = 1 AND e.isDeceased = 0{departments}
                GROUP BY YEAR(epl.dateRealProofOfLife) ORDER BY YEAR(epl.dateRealProofOfLife)", listDepartments);
        }

        /// <summary>
        /// Proofs of life of the period per department (and per day with groupByDay, plus a daily
        /// 'Total' row): total, suspended and successful.
        /// </summary>
        public DataTable GetProofOfLifeReportStatistics(DateTime startDate, DateTime endDate, string listDepartments, bool groupByDay)
        {
            // Suspended means made on a date other than the planned one with the next date before
            // the real date, or still pending (the two dates equal) with the next date already
            // past.
            const string suspended = "(epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE())";
            // Success mirrors the suspended test with later-than comparisons. A record that meets
            // neither test is left out of every count.
            const string success = "(epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE())";
            string departments = string.IsNullOrEmpty(listDepartments) ? "" : " AND e.idDepartment IN ({ids})";
            // The two tests cannot both hold for one record, so total is totalSuspended plus
            // totalSuccess.
            string select = $@"COUNT(CASE WHEN {suspended} OR {success} THEN 1 END) AS total, COUNT(CASE WHEN {suspended} THEN 1 END) AS totalSuspended,
                COUNT(CASE WHEN {success} THEN 1 END) AS totalSuccess";
            // The period filters on the planned dateProofOfLife, while
            // GetEmployeesProofOfLifeTotalByDay filters on the real date.
            string from = $@" FROM EmployeesProofOfLife epl, Employees e, Department d
                WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment
                AND e.isPensioner = 1 AND e.isDeceased = 0 AND epl.dateProofOfLife BETWEEN @start AND @end{departments} ";
            // With groupByDay, the per-department rows of each day are combined by UNION with one
            // 'Total' row per day over all departments, and the final ORDER BY day sorts the
            // combined set. Without it, day is a typed NULL, so both shapes return the same
            // columns.
            string sql = groupByDay
                ? $"SELECT d.name, {select}, CONVERT(date, epl.dateProofOfLife) AS day{from}GROUP BY CONVERT(date, epl.dateProofOfLife), d.name UNION SELECT 'Total' AS name, {select}, CONVERT(date, epl.dateProofOfLife) AS day{from}GROUP BY CONVERT(date, epl.dateProofOfLife) ORDER BY day"
                : $"SELECT d.name, {select}, CAST(NULL AS date) AS day{from}GROUP BY d.name ORDER BY d.name";
            // Same end-of-day widening as the other proof-of-life queries.
            return GetTableForList(sql, listDepartments, Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Latest proof of life per pensioner made in the period.
        /// </summary>
        public DataTable GetProofOfLifeReport(DateTime startDate, DateTime endDate, string listDepartments)
        {
            // The period filter runs after the latest-record pick, so a pensioner whose latest
            // record falls after the period is left out even when an older record falls inside it.
            return GetLatestProofOfLife(" AND dateProofOfLife BETWEEN @start AND @end", listDepartments, Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)));
        }

        /// <summary>
        /// Latest proof of life per pensioner made in the period (showNotDone adds those without
        /// one); status 0 or 1 keeps that status.
        /// </summary>
        public DataTable GetProofOfLifeReportEmployees(DateTime startDate, DateTime endDate, int status, string listDepartments, bool showNotDone)
        {
            // Unlike the other overload, status here is the computed value itself: 0 keeps
            // suspended, 1 keeps regular, and any other value keeps both. With showNotDone,
            // pensioners with no record (NULL dateProofOfLife from the LEFT JOIN) also pass. For
            // example, showNotDone with status 0 gives " AND (dateProofOfLife IS NULL OR
            // dateProofOfLife BETWEEN @start AND @end) AND status = @status", and those pensioners
            // all have status 0.
            string sql = $" AND ({(showNotDone ? "dateProofOfLife IS NULL OR " : "")}dateProofOfLife BETWEEN @start AND @end)" + (status == 0 || status == 1 ? " AND status = @status" : "");
            return GetLatestProofOfLife(sql, listDepartments, Param("@start", startDate.Date), Param("@end", endDate.Date.AddDays(1).AddSeconds(-1)), Param("@status", status));
        }

        #endregion

        #region Work resume and movements

        /// <summary>
        /// A shared SELECT for extra-hour rows that ends inside WHERE with a trailing space, so
        /// callers append " AND ..." conditions and their own ORDER BY. HoursExtra turns the
        /// extraHours time into minutes: 02:30 gives 2*60+30 = 150. The LEFT JOIN keeps employees
        /// who have no department.
        /// </summary>
        private const string SQL_SELECT_WorkResumeExtraHours = @"SELECT wr.idEmployee, wr.idWorkResume, wr.date, wr.closed, wreh.idWorkResumeExtraHours, wreh.extraStart, wreh.extraEnd,
            DATEPART(HOUR, wreh.extraHours) * 60 + DATEPART(MINUTE, wreh.extraHours) AS HoursExtra, wreh.extraHoursApproved, wreh.compensation, wreh.fundament, wreh.validationObs, e.number, e.name AS emplName, d.name AS depName
            FROM WorkResumeExtraHours wreh INNER JOIN WorkResume wr ON wr.idWorkResume = wreh.idWorkResume
            INNER JOIN Employees e ON e.idEmployees = wr.idEmployee LEFT JOIN Department d ON d.idDepartment = e.idDepartment
            WHERE wreh.deletedAt IS NULL AND wr.deletedAt IS NULL AND e.deletedAt IS NULL ";

        public DataTable GetWorkResumeExtraHoursDetailsWithEmployee(string idWorkResume)
        {
            // The periods of one work resume, in start order.
            return GetTable(SQL_SELECT_WorkResumeExtraHours + " AND wr.idWorkResume = @id ORDER BY wreh.extraStart", Param("@id", idWorkResume));
        }

        /// <summary>
        /// Extra-hour periods of the listed employees in the period; onlyApproved keeps the
        /// approved ones.
        /// </summary>
        public DataTable GetWorkResumeExtraHoursDetails(string listIdEmployees, DateTime startDate, DateTime endDate, bool onlyApproved)
        {
            // The dates are passed as given, not widened to the end of the day as the
            // proof-of-life queries do, so a time part on endDate cuts off the rest of that day.
            return GetTableForList(SQL_SELECT_WorkResumeExtraHours + " AND wr.idEmployee IN ({ids}) AND wr.date BETWEEN @start AND @end"
                + (onlyApproved ? " AND wreh.extraHoursApproved = 1" : "") + " ORDER BY e.number, wreh.extraStart",
                listIdEmployees, Param("@start", startDate), Param("@end", endDate));
        }

        /// <summary>
        /// The hour-bank balance of the month of the listed employees.
        /// </summary>
        public DataTable GetEmployeesMonthBalanceByMonthAndYear(string idEmployees, int month, int year)
        {
            // Matches the month and year columns stored on HoursPackage, not a date range.
            return GetTableForList(@"SELECT hp.*, e.number, e.name FROM HoursPackage hp INNER JOIN Employees e ON e.idEmployees = hp.idEmployee
                WHERE hp.deletedAt IS NULL AND e.deletedAt IS NULL AND hp.idEmployee IN ({ids}) AND hp.month = @month AND hp.year = @year ORDER BY e.number",
                idEmployees, Param("@month", month), Param("@year", year));
        }

        public DataTable GetAllEmployeesMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Ordered by employee id, then date, so each employee's movements come together and in
            // time order; the period bounds are inclusive and used as given.
            return GetTableForList(@"SELECT m.*, e.number, e.name FROM Moviments m INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND m.idEmployee IN ({ids}) AND m.date BETWEEN @start AND @end ORDER BY m.idEmployee, m.date",
                listIdEmployees, Param("@start", startDate), Param("@end", endDate));
        }

        #endregion
    }
}
