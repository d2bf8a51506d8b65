/*
 * Turns a parameterized DML statement into plain SQL text and stores it Base64-encoded in
 * [SyncToServer] with state 0. EnqueueIfEnabled first checks the sendToCloud flag, the connection
 * string and a keyword test. ReplaceParametersWithValues then swaps each @name for the literal
 * that FormatValue produces, and SanitizeInvalidByteArrayLiterals replaces any leftover byte-array
 * text. A command that still contains "(@" after this is dropped. The queue row is written through
 * a new SqlConnection of its own, separate from the caller's connection, and any failure is logged
 * rather than thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using Dapper;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;
using track.application.Interfaces;
using track.infrastructure.logging;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Enfileira comandos DML em <c>[SyncToServer]</c>.
    /// </summary>
    public sealed class RepositoryCloudSyncWriter : IRepositoryCloudSyncWriter
    {
        public void EnqueueIfEnabled(string sql, object parameters, bool sendToCloud, string connectionString)
        {
            try
            {
                if (!sendToCloud)
                    return;

                if (string.IsNullOrEmpty(connectionString))
                    return;

                if (!ContainsDml(sql))
                    return;

                // Every command that passes the three checks blocks the calling thread for 100 ms
                // before it is processed.
                Thread.Sleep(100);

                // Parameters are inlined first, and only the finished text is scanned for
                // "System.Byte[]".
                var sqlCommand = SanitizeInvalidByteArrayLiterals(ReplaceParametersWithValues(sql, parameters));

                // Evita gravar comando não inlinável em [SyncToServer].
                if (sqlCommand.Contains("(@"))
                {
                    // Only the "(@" sequence is tested here. An unreplaced "VALUES (@Id" is
                    // dropped, while an unreplaced "= @Id" still gets queued.
                    return;
                }

                // Base64 over UTF-8 bytes stores quotes, line breaks and non-ASCII text of the
                // command as plain ASCII.
                var query = Base64Encode(sqlCommand);
                using (var connection = new SqlConnection(connectionString))
                {
                    // SET DATEFORMAT ymd makes the server read the "yyyy-MM-dd ..." strings the
                    // same way whatever the session language. The two timestamps come from
                    // separate DateTime.Now calls, so they can differ by a few milliseconds.
                    connection.Execute(
                        @"
SET DATEFORMAT ymd;
INSERT INTO [SyncToServer] ([oid],[query],[crt_at],[upl_at],[state])
VALUES (@Oid, @Query, @CreatedAt, @UpdatedAt, 0)",
                        new
                        {
                            Oid = Guid.NewGuid(),
                            Query = query,
                            CreatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                            UpdatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                        });
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(nameof(RepositoryCloudSyncWriter) + ".EnqueueIfEnabled", ex);
            }
        }

        private static bool ContainsDml(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return false;

            var upper = sql.ToUpperInvariant();
            // This is a substring match on the uppercased text, not a parse. Any occurrence
            // counts, even inside a name such as "LastUpdated" in a SELECT.
            return upper.Contains("INSERT") || upper.Contains("UPDATE") || upper.Contains("DELETE");
        }

        private static string ReplaceParametersWithValues(string query, object parameters)
        {
            try
            {
                if (parameters == null)
                    return query;

                // Caso 1: DynamicParameters
                var iParams = parameters as DynamicParameters;
                if (iParams != null)
                {
                    foreach (var name in iParams.ParameterNames)
                    {
                        var value = iParams.Get<object>(name);
                        // \B before @ requires the @ to follow a non-word character or the start
                        // of the text. \b after the name stops "@Id" from matching the start of
                        // "@IdEmployees". Each "$" is doubled so Regex.Replace writes it literally
                        // instead of reading it as a group reference.
                        var pattern = @"\B@" + Regex.Escape(name) + @"\b";
                        query = Regex.Replace(query, pattern, FormatValue(value).Replace("$", "$$"));
                    }
                    return query;
                }

                // Caso 2: Dictionary<string, object>
                var dict = parameters as IDictionary<string, object>;
                if (dict != null)
                {
                    foreach (var key in dict.Keys)
                    {
                        var pattern = @"\B@" + Regex.Escape(key) + @"\b";
                        query = Regex.Replace(query, pattern, FormatValue(dict[key]));
                    }
                    return query;
                }

                // Caso 3: lista/array de parâmetros
                var enumerableParams = parameters as IEnumerable;
                // Strings and byte arrays are IEnumerable too, but here they are treated as single
                // values, so they are excluded. Null items are removed before counting.
                if (enumerableParams != null && !(parameters is string) && !(parameters is byte[]))
                {
                    var paramItems = enumerableParams.Cast<object>().Where(x => x != null).ToList();

                    // Sem parâmetros: mantém a query original.
                    if (paramItems.Count == 0)
                        return query;

                    // Um único POCO/anônimo: substitui no SQL original.
                    if (paramItems.Count == 1)
                        return ReplaceParametersForSinglePocoOrAnonymous(query, paramItems[0]);

                    // Batch real de parâmetros: concatena cada bloco de SQL inlined.
                    var sqlBlocks = new StringBuilder();
                    // In a batch, the same SQL is repeated once per item and joined with ';'. For
                    // example, two items give "INSERT ... @A→1;INSERT ... @A→2".
                    for (var i = 0; i < paramItems.Count; i++)
                    {
                        if (i > 0)
                            sqlBlocks.Append(';');

                        sqlBlocks.Append(ReplaceParametersForSinglePocoOrAnonymous(query, paramItems[i]));
                    }

                    return sqlBlocks.ToString();
                }

                // Caso 4: POCO/anônimo
                return ReplaceParametersForSinglePocoOrAnonymous(query, parameters);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(nameof(RepositoryCloudSyncWriter) + ".ReplaceParametersWithValues", ex);
            }

            // After an exception, query holds whatever replacements finished before it, so the
            // text returned may be only partly inlined.
            return query;
        }

        private static string ReplaceParametersForSinglePocoOrAnonymous(string query, object parameters)
        {
            // Only public instance properties are read, and anonymous-type members are properties,
            // so this covers both POCOs and anonymous objects.
            foreach (var prop in parameters.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Ignora propriedades indexadas.
                if (prop.GetIndexParameters().Length != 0)
                    continue;

                var value = prop.GetValue(parameters);
                var replacement = FormatValue(value);
                var pattern = @"\B@" + Regex.Escape(prop.Name) + @"\b";
                query = Regex.Replace(query, pattern, replacement.Replace("$", "$$"));
            }

            return query;
        }

        private static string FormatValue(object value)
        {
            if (value == null)
                return "NULL";

            // DateTime is formatted invariantly to milliseconds and quoted, matching the ymd
            // DATEFORMAT set on the queue insert.
            if (value is DateTime dateTime)
                return "'" + dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

            // Enums are written as their Int32 value, unquoted.
            if (value.GetType().IsEnum)
                return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);

            // Strings are quoted with embedded quotes doubled. For example, O'Neil becomes
            // 'O''Neil'.
            if (value is string stringValue)
                return "'" + EscapeSqlLiteral(stringValue) + "'";

            if (value is Guid guid)
                return $"'{guid}'";

            if (value is bool boolValue)
                return boolValue ? "1" : "0";

            // Array de bytes não é aceito como literal; forçamos NULL para manter
            // o SQL sincronizável e evitar falha de sintaxe no destino.
            if (IsByteArray(value))
                return "NULL";

            // The invariant culture keeps the decimal point, so 1.5 never comes out as "1,5".
            if (value is float || value is double || value is decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);

            // Any other value uses its invariant string form. If that form is the default
            // "System.Byte[]" text, NULL is written instead.
            var invariant = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (IsInvalidByteArrayLiteral(invariant))
                return "NULL";

            return invariant;
        }

        private static bool IsByteArray(object value)
        {
            if (value is byte[])
                return true;
            if (value == null)
                return false;

            var type = value.GetType();
            // Any array whose element type is byte counts, not only byte[].
            return type == typeof(byte[]) || (type.IsArray && type.GetElementType() == typeof(byte));
        }

        private static bool IsInvalidByteArrayLiteral(string value)
        {
            return string.Equals(value, "System.Byte[]", StringComparison.OrdinalIgnoreCase)
                || string.Equals(value, "Byte[]", StringComparison.OrdinalIgnoreCase);
        }

        private static string SanitizeInvalidByteArrayLiterals(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;

            // Cobre ocorrências remanescentes no SQL montado.
            return sql.Replace("System.Byte[]", "NULL");
        }

        private static string EscapeSqlLiteral(string value)
        {
            // T-SQL escapes a single quote inside a literal by doubling it.
            if (string.IsNullOrEmpty(value))
                return value ?? string.Empty;

            return value.Replace("'", "''");
        }

        private static string Base64Encode(string plainText)
        {
            // A null input is encoded as an empty string, so the result is an empty Base64 string.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText ?? string.Empty));
        }
    }
}
