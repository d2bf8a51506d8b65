/*
 * Turns a connection string into DevExpress MsSqlConnectionParameters. The string is parsed with
 * the generic DbConnectionStringBuilder. Each setting is looked up under several keyword aliases,
 * and the first non-blank value wins. The authorization type comes from the integrated-security
 * value, or from a missing user name.
 */
using DevExpress.DataAccess.ConnectionParameters;
using System;
using System.Data.Common;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Converte a connection string do Track (formato clássico de SqlClient) em parâmetros do DevExpress.
    /// </summary>
    public static class AdvancedReportSqlConnectionHelper
    {
        public static MsSqlConnectionParameters BuildConnectionParameters(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // A null string becomes empty, so the builder holds no keys and every lookup below
            // returns an empty string.
            builder.ConnectionString = connectionString ?? string.Empty;

            // Aliases are tried in the order listed. For "Server=a;Data Source=b" the result is b,
            // because "Data Source" comes first.
            string server = GetFirstNonEmpty(builder, "Data Source", "Server", "Address", "Addr", "Network Address");
            string database = GetFirstNonEmpty(builder, "Initial Catalog", "Database");
            string user = GetFirstNonEmpty(builder, "User ID", "UID", "User");
            string password = GetFirstNonEmpty(builder, "Password", "PWD");
            string integrated = GetFirstNonEmpty(builder, "Integrated Security", "Trusted_Connection");

            MsSqlAuthorizationType authType = MsSqlAuthorizationType.SqlServer;
            // Windows authorization is chosen for true, sspi or yes in any case, and also whenever
            // the user is blank. So "Server=s;Database=d" with no User ID gets Windows even
            // without Integrated Security. A user plus "false" keeps SqlServer.
            if (string.Equals(integrated, "true", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(integrated, "sspi", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(integrated, "yes", StringComparison.OrdinalIgnoreCase) ||
                string.IsNullOrWhiteSpace(user))
            {
                authType = MsSqlAuthorizationType.Windows;
            }

            MsSqlConnectionParameters parameters = new MsSqlConnectionParameters(server, database, user, password, authType);
            return parameters;
        }

        /// <summary>
        /// Tries each key in turn and returns the first value whose string form is not blank. It
        /// returns an empty string, never null, when no key matches.
        /// </summary>
        private static string GetFirstNonEmpty(DbConnectionStringBuilder builder, params string[] keys)
        {
            foreach (string key in keys)
            {
                object value;
                if (builder.TryGetValue(key, out value) && value != null)
                {
                    string s = value.ToString();
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        return s;
                    }
                }
            }

            return string.Empty;
        }
    }
}
