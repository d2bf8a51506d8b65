/*
 * Reads typed values from a DataRow by column name, returning a fixed default when the column is
 * missing or the cell is DBNull: an empty string, 0, 0f, false, null for dates and Guid.Empty for
 * ids. Present values go through Convert with the invariant culture, so text cells are read with
 * '.' decimals whatever the server culture is. GetGuid reuses GetString before parsing, so it
 * shares the same missing-column and DBNull handling.
 */
using System;
using System.Data;
using System.Globalization;

namespace track.application.Reporting.Advanced
{
    /// <summary>Helpers partilhados para ler linhas de DataTable com null seguro.</summary>
    internal static class AdvancedReportDataTableReader
    {
        public static string GetString(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return string.Empty;
            }
            return row[column]?.ToString() ?? string.Empty;
        }

        public static int GetInt32(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return 0;
            }
            // A non-numeric string throws FormatException here, and a fractional number is rounded
            // to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return Convert.ToInt32(row[column], CultureInfo.InvariantCulture);
        }

        public static float GetSingle(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return 0f;
            }
            return Convert.ToSingle(row[column], CultureInfo.InvariantCulture);
        }

        public static bool GetBoolean(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return false;
            }
            object value = row[column];
            // Any other type falls back to its text, so only "true" or "1", in any case, count as
            // true, while "yes" or "0" give false.
            if (value is bool boolValue)
            {
                return boolValue;
            }
            return string.Equals(value.ToString(), "true", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(value.ToString(), "1", StringComparison.OrdinalIgnoreCase);
        }

        public static DateTime? GetDateTime(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return null;
            }
            return Convert.ToDateTime(row[column], CultureInfo.InvariantCulture);
        }

        public static Guid GetGuid(DataRow row, string column)
        {
            var text = GetString(row, column);
            // Text that does not parse as a Guid also yields Guid.Empty, so a bad id cannot be
            // told apart from a missing one.
            return Guid.TryParse(text, out var g) ? g : Guid.Empty;
        }
    }
}
