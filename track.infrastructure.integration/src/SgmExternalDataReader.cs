/*
 * Reads every employee row from an SQL Server Employee table into a list of SgmEmployeeRow
 * objects. The constructor builds the connection string once from instance, database, login and
 * password. GetEmployees then opens a fresh connection on each call and maps each row through the
 * NULL-tolerant ReadString and ReadBool helpers. It logs failures instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using track.infrastructure.logging;

namespace track.infrastructure.integration
{
    public sealed class SgmExternalDataReader
    {
        private readonly string _connectionString;

        public SgmExternalDataReader(string sqlInstance,
                                     string sqlDatabase,
                                     string sqlLogin,
                                     string sqlPassword)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = sqlInstance,
                InitialCatalog = sqlDatabase,
                UserID = sqlLogin,
                Password = sqlPassword,
                TrustServerCertificate = true
            };

            _connectionString = builder.ConnectionString;
        }

        public List<SgmEmployeeRow> GetEmployees()
        {
            var rows = new List<SgmEmployeeRow>();

            // Any exception, whether on open, execute or partway through reading, is logged and
            // swallowed. The caller then gets whatever rows were added before the failure: an
            // empty list if the connection failed, or a partial list if reading broke halfway.
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"
SET DATEFORMAT ymd;
SELECT Code, FirstName, LastName, Active
FROM Employee
ORDER BY Code;";
                    // Gives the query up to 120 seconds before it times out, instead of the
                    // SqlCommand default of 30.
                    command.CommandTimeout = 120;

                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rows.Add(new SgmEmployeeRow
                            {
                                Code = ReadString(reader, "Code"),
                                FirstName = ReadString(reader, "FirstName"),
                                LastName = ReadString(reader, "LastName"),
                                Active = ReadBool(reader, "Active")
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error reading SGM external employees.", ex);
            }

            return rows;
        }

        /// <summary>
        /// Returns the column as trimmed text and maps database NULL to an empty string, so the
        /// row's text properties stay non-null; for example, " 0042 " becomes "0042".
        /// </summary>
        private static string ReadString(SqlDataReader reader, string name)
        {
            var value = reader[name];
            return value == DBNull.Value ? string.Empty : value.ToString().Trim();
        }

        private static bool ReadBool(SqlDataReader reader, string name)
        {
            var value = reader[name];
            if (value == DBNull.Value)
            {
                return false;
            }

            if (value is bool boolValue)
            {
                return boolValue;
            }

            // A bit column arrives as bool and is returned at once. Any other type is parsed from
            // its text, where only "true" or "false" (in any case) succeed, so an integer 1 or the
            // text "Y" both give false, just as NULL does.
            return bool.TryParse(value.ToString(), out var parsed) && parsed;
        }
    }

    /// <summary>
    /// Holds one mapped row; its text fields are never null, because ReadString turns NULL into an
    /// empty string.
    /// </summary>
    public sealed class SgmEmployeeRow
    {
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public bool Active { get; set; }
    }
}
