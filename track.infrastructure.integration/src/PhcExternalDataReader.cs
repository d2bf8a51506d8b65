/*
 * Reads reference data from a SQL Server database and writes canteen reservations back to it. Each
 * read method passes its SQL and a row-mapping lambda to ReadRows, which opens its own connection
 * and collects one object per row. Read failures are logged and return the rows gathered so far,
 * which may be none. Export inserts one row per reservation over a single connection, logs any
 * failure and returns false. The only shared state is the connection string built once in the
 * constructor.
 */
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using track.application.Models;
using track.infrastructure.logging;


namespace track.infrastructure.integration
{
    public sealed class PhcExternalDataReader
    {
        private readonly string _connectionString;

        /// <summary>
        /// The builder escapes each value into a valid connection string and uses SQL
        /// authentication with the given login and password.
        /// </summary>
        public PhcExternalDataReader(string sqlInstance, string sqlDatabase, string sqlLogin, string sqlPassword)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder()
            {
                DataSource = sqlInstance,
                InitialCatalog = sqlDatabase,
                UserID = sqlLogin,
                Password = sqlPassword,
                TrustServerCertificate = false
            };

            _connectionString = connectionStringBuilder.ConnectionString;
        }

        public List<PhcTaskRow> GetActiveTasks()
        {
            // SET DATEFORMAT ymd makes date strings in this batch parse as year-month-day. The
            // inactivo filter compares against the text '0', and results are ordered by reference.
            const string sql = @"
SET DATEFORMAT ymd;
SELECT u_nos, fref, nmfref, u_nome, u_no, u_desc
FROM obras
WHERE inactivo = '0'
ORDER BY fref;";

            return ReadRows(sql, reader => new PhcTaskRow
            {
                ExternalCode = ReadString(reader, "u_nos"),
                Reference = ReadString(reader, "fref"),
                ReferenceName = ReadString(reader, "nmfref"),
                CostCenterName = ReadString(reader, "u_nome"),
                CostCenterCode = ReadString(reader, "u_no"),
                Description = ReadString(reader, "u_desc")
            });
        }

        public List<PhcArticleRow> GetArticles()
        {
            const string sql = @"
SET DATEFORMAT ymd;
SELECT familia, ref, design
FROM artigos
ORDER BY ref;";

            return ReadRows(sql, reader => new PhcArticleRow
            {
                Family = ReadString(reader, "familia"),
                Code = ReadString(reader, "ref"),
                Name = ReadString(reader, "design")
            });
        }

        public List<PhcCanteenMenuRow> GetCanteenMenus()
        {
            // The constant holds the two quote characters, so the procedure receives an empty SQL
            // string literal as its argument.
            const string parametro = "''";
            const string sql = "exec cantina.[dbo].[sp_cantina_ementas] " + parametro;

            return ReadRows(sql, reader => new PhcCanteenMenuRow
            {
                Date = ReadDateTime(reader, "data"),
                Name = ReadString(reader, "u_ementa")
            });
        }

        public List<PhcCanteenEmployeeRow> GetCanteenEmployees()
        {
            // idx, sempre a 0 o primeiro parametro
            const string parametro = "0, " + "''";
            // Combined with the constant above, the text sent is "exec
            // [cantina].[dbo].[sp_cantina_utentes2] 0, ''".
            const string sql = "exec [cantina].[dbo].[sp_cantina_utentes2] " + parametro;

            return ReadRows(sql, reader => new PhcCanteenEmployeeRow
            {
                Number = ReadString(reader, "no"),
                Name = ReadString(reader, "nome"),
                Company = ReadString(reader, "empresa"),
                Type = ReadString(reader, "tipo"),
                Status = ReadString(reader, "dstatus")
            });
        }

        /// <summary>
        /// A null or empty list returns true without opening a connection. The inserts run without
        /// a transaction, so if one fails, the rows already inserted stay and the method returns
        /// false.
        /// </summary>
        public bool ExportCanteenReservations(IReadOnlyList<CanteenPhcReservationExportModel> reservations)
        {
            if (reservations == null || reservations.Count == 0)
                return true;

            try
            {
                using var connection = new SqlConnection(_connectionString);
                connection.Open();

                foreach (var reservation in reservations)
                {
                    using var command = connection.CreateCommand();
                    // Reservation fields map to columns that differ in name: EmployeeGroup goes to
                    // empresa, Position to dstatus, EmployeeGroupDescription to tipo and Plate to
                    // ementa. Both complement columns are always empty, and marcada is always '1'.
                    command.CommandText = @"
SET DATEFORMAT ymd;
INSERT INTO cantina.[dbo].[cmarcacoes]
    (empresa, nome, no, dstatus, tipo, ementa, ecomplemento1, ecomplemento2, rdata, marcada)
VALUES
    (@Company, @Name, @Number, @Position, @EmployeeGroupDescription, @Plate, '', '', @ReservationDate, '1');";
                    command.CommandTimeout = 120;

                    // Nulls are replaced with empty strings because AddWithValue with a null value
                    // leaves the parameter unsupplied, which makes the command fail.
                    command.Parameters.AddWithValue("@Company", reservation.EmployeeGroup ?? string.Empty);
                    command.Parameters.AddWithValue("@Name", reservation.Name ?? string.Empty);
                    command.Parameters.AddWithValue("@Number", reservation.Number);
                    command.Parameters.AddWithValue("@Position", reservation.Position ?? string.Empty);
                    command.Parameters.AddWithValue("@EmployeeGroupDescription", reservation.EmployeeGroupDescription ?? string.Empty);
                    command.Parameters.AddWithValue("@Plate", reservation.Plate ?? string.Empty);
                    // .Date drops the time part, so only the calendar day is stored.
                    command.Parameters.AddWithValue("@ReservationDate", reservation.Date.Date);

                    command.ExecuteNonQuery();
                }

                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error exporting PHC canteen reservations.", ex);
                return false;
            }
        }

        /// <summary>
        /// map is called once per row while the reader is positioned on it. Any exception from
        /// connecting, executing or mapping is logged and stops reading. The using declarations
        /// dispose the reader, command and connection when the try block ends.
        /// </summary>
        private List<T> ReadRows<T>(string sql, Func<SqlDataReader, T> map)
        {
            List<T> rows = new List<T>();

            try
            {
                using var connection = new SqlConnection(_connectionString);
                using var command = connection.CreateCommand();
                command.CommandText = sql;
                command.CommandTimeout = 120;
                connection.Open();

                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    rows.Add(map(reader));
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error reading PHC external data.", ex);
            }

            return rows;
        }

        /// <summary>
        /// DBNull becomes an empty string, and values are trimmed, which also removes padding from
        /// fixed-width character columns.
        /// </summary>
        private static string ReadString(SqlDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? string.Empty : value.ToString().Trim();
        }

        /// <summary>
        /// DBNull becomes DateTime.MinValue, which callers see as the "no date" value.
        /// </summary>
        private static DateTime ReadDateTime(SqlDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value);
        }
    }

    /// <summary>
    /// Every property defaults to an empty string, so an unset value is never null.
    /// </summary>
    public sealed class PhcTaskRow
    {
        public string ExternalCode { get; set; } = string.Empty;
        public string Reference { get; set; } = string.Empty;
        public string ReferenceName { get; set; } = string.Empty;
        public string CostCenterName { get; set; } = string.Empty;
        public string CostCenterCode { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
    }

    public sealed class PhcArticleRow
    {
        public string Family { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }

    public sealed class PhcCanteenMenuRow
    {
        public DateTime Date { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
