using System;
using Data;

namespace track.infrastructure.migration
{
    /// <summary>
    /// Creates the database when it is missing and brings its schema to this part's version, with
    /// the scripts in the Database folder beside the program (sql.sql, data.sql, the country data
    /// and update.sql), through the same DataLayer.CheckDatabaseVersion the legacy programs use.
    /// </summary>
    public class MigrationRunner
    {
        private readonly string _connectionString;
        private readonly string _language;

        /// <summary>The version the scripts bring a database to, stamped in DBVersion (app 'time').</summary>
        public static string Version => typeof(MigrationRunner).Assembly.GetName().Version.ToString();

        public MigrationRunner(string connectionString, string language)
        {
            _connectionString = connectionString;
            _language = language;
        }

        /// <summary>Opens and closes a connection with the given string; throws when it names no server or the server refuses it.</summary>
        public static void TestSqlConnection(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString).DataSource))
                throw new ArgumentException("No server name given.");
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                connection.Open();
            }
        }

        /// <summary>True when the database ends stamped with this version.</summary>
        public bool Execute()
        {
            new DataLayer.DataLayer("", "", _connectionString, false, "")
                .CheckDatabaseVersion(AppDomain.CurrentDomain.BaseDirectory, _language, Version);
            return new AuxTables(_connectionString).GetDatabaseVersion() == Version;
        }
    }
}
