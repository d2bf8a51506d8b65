/*
 * Reads and updates exception records and checks an employee's password with plain ADO.NET. Every
 * call goes through Query or Execute, which open a fresh connection from
 * Parametro.appParameters.SqlConnectionString, run one parameterized command and close it, so no
 * connection spans two calls. Query returns a disconnected DataTable. Execute returns the affected
 * row count, which the update methods turn into a success flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The services the exceptions screen reaches through serviceFactory, over the program's database
    /// (Parametro.appParameters.SqlConnectionString): exception types, untreated exceptions with
    /// their employee, ignore and resolve, and the employee's password check.
    /// </summary>
    public static partial class serviceFactory
    {
        /// <summary>
        /// Each service is built once when serviceFactory is first used and then shared.
        /// </summary>
        public static ExceptionTypeService ExceptionTypeService { get; } = new ExceptionTypeService();
        public static ExceptionsService ExceptionsService { get; } = new ExceptionsService();
        public static EmployeeAuthenticationService EmployeeService { get; } = new EmployeeAuthenticationService();

        /// <summary>
        /// The table is fully loaded before the reader and connection are disposed, so callers get
        /// data that stays usable after the using blocks end.
        /// </summary>
        internal static DataTable Query(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(Parametro.appParameters.SqlConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                var table = new DataTable();
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }
        }

        internal static int Execute(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(Parametro.appParameters.SqlConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }

    public class ExceptionTypeService
    {
        public IEnumerable<ExceptionTypeDto> getAllExceptionTypes()
        {
            // Soft-deleted types are left out, and a NULL name becomes null through the as cast.
            return serviceFactory.Query("SELECT idExceptionType, name FROM ExceptionType WHERE deletedAt IS NULL").Rows.Cast<DataRow>()
                .Select(r => new ExceptionTypeDto { IdExceptionType = (Guid)r["idExceptionType"], Name = r["name"] as string }).ToList();
        }
    }

    public class ExceptionsService
    {
        /// <summary>
        /// Base query that the other methods extend with AND clauses after the deletedAt filter.
        /// The LEFT JOINs keep an exception whose employee, department or type is missing, with
        /// those columns null. The date is selected twice so the grid can show it with a date
        /// editor and a time editor.
        /// </summary>
        private const string Select = @"SELECT x.code AS ID_Exception, CAST(x.idEmployee AS nvarchar(36)) AS ID_Employee,
  CAST(x.idExceptions AS nvarchar(36)) AS ID_Excepcao, e.number AS FuncNumber, e.name AS FuncName, d.name AS Department,
  x.date AS Date, x.date AS Hour, t.name AS ExceptionType, CAST(x.idMoviment AS nvarchar(36)) AS ID_Moviment, x.comments AS Comments
FROM Exceptions x
LEFT JOIN Employees e ON e.idEmployees = x.idEmployee
LEFT JOIN Department d ON d.idDepartment = e.idDepartment
LEFT JOIN ExceptionType t ON t.idExceptionType = x.exceptionType
WHERE x.deletedAt IS NULL";

        /// <summary>The exceptions neither treated nor ignored, oldest first.</summary>
        public DataTable getAllNotTratedExceptions()
        {
            return serviceFactory.Query(Select + " AND x.trated = 0 AND x.ignored = 0 ORDER BY x.date");
        }

        /// <summary>The exception with this code (its id).</summary>
        public DataTable getAllExceptionsByCode(string code)
        {
            // code must be GUID text; new Guid throws on anything else before any query runs.
            return serviceFactory.Query(Select + " AND x.idExceptions = @code", new SqlParameter("@code", new Guid(code)));
        }

        public bool ignoreException(ExceptionsDto exception)
        {
            // Matches on the idExceptions GUID and stamps local time. Returns true when at least
            // one row changed.
            return serviceFactory.Execute("UPDATE Exceptions SET ignored = 1, updatedAt = @now WHERE idExceptions = @code",
                new SqlParameter("@now", DateTime.Now), new SqlParameter("@code", new Guid(exception.Code))) > 0;
        }

        public bool resolveException(ExceptionsDto exception)
        {
            // Here Code is parsed as an integer and matched against the code column (ID_Exception
            // in the base query). Non-numeric text throws.
            return serviceFactory.Execute("UPDATE Exceptions SET trated = 1, updatedAt = @now WHERE code = @code",
                new SqlParameter("@now", DateTime.Now), new SqlParameter("@code", int.Parse(exception.Code))) > 0;
        }
    }

    public partial class EmployeeAuthenticationService
    {
        /// <summary>Whether the employee's stored password is the one given.</summary>
        public bool authenticateEmployee(string idEmployee, string password, bool encrypted)
        {
            DataTable table = serviceFactory.Query("SELECT password FROM Employees WHERE idEmployees = @id AND deletedAt IS NULL", new SqlParameter("@id", new Guid(idEmployee)));
            // Returns true only when exactly one row matches and its password equals the given
            // text, compared ordinally and case-sensitively.
            return table.Rows.Count == 1 && string.Equals(table.Rows[0]["password"] as string, password);
        }
    }
}
