/*
 * Rewrites the connection string in three regex passes, in order: spaced keywords lose their
 * spaces, then Encrypt=Mandatory or Strict becomes True, then Encrypt=Optional becomes False; null
 * or empty input is returned unchanged.
 */
using System.Text.RegularExpressions;

namespace track.infrastructure.data.Services
{
    /// <summary>
    /// Connection strings stored for Microsoft.Data.SqlClient, made readable by
    /// System.Data.SqlClient: its spaced keywords and its Encrypt modes.
    /// </summary>
    internal static class SqlConnectionStringCompat
    {
        public static string Normalize(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            // Only a key at the start or right after a semicolon matches, and only the key is
            // rewritten, so "; Trust Server Certificate = yes" becomes ";TrustServerCertificate=
            // yes".
            string result = Regex.Replace(connectionString, @"(?<=^|;)\s*(Trust Server Certificate|Multi Subnet Failover|Application Intent|Connect Retry Count|Connect Retry Interval|Pool Blocking Period)\s*=",
                match => match.Groups[1].Value.Replace(" ", "") + "=", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(?<=^|;)(\s*Encrypt\s*=\s*)(Mandatory|Strict)\s*(?=;|$)", "${1}True", RegexOptions.IgnoreCase);
            return Regex.Replace(result, @"(?<=^|;)(\s*Encrypt\s*=\s*)Optional\s*(?=;|$)", "${1}False", RegexOptions.IgnoreCase);
        }
    }
}
