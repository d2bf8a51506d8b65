/*
 * Runs read-only SELECT queries through Dapper against the SQL Server connection string given at
 * construction. Each call opens a new SqlConnection and disposes it when the call returns. Table
 * names come from a class attribute whose type name is TableNameAttribute, and key columns come
 * from a property carrying an attribute named KeyAttribute; both are matched by type name through
 * reflection, not by type. Public methods send no query and return an empty result, or null for
 * Get, when the connection string is empty or the table or key cannot be resolved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dapper;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Read-only repository for the cloud SQL Server database.
    /// Only provides read operations (GetAll, Get, GetByColumn, QueryCustom).
    /// </summary>
    public sealed class GenericRepositoryCloud
    {
        private readonly string connectionString;

        /// <summary>
        /// Default command timeout (seconds) for SELECT queries. Overrides Dapper's default (30s) which can be too short for heavy queries.
        /// </summary>
        private const int DefaultSelectCommandTimeoutSeconds = 600;

        public GenericRepositoryCloud(string connectionString)
        {
            this.connectionString = connectionString;
        }

        private IDbConnection CreateConnection()
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Caller SQL and parameters go straight to Dapper. Query buffers rows by default, so the
        /// rows are read before the connection is disposed at method exit.
        /// </summary>
        public IEnumerable<T> QueryCustom<T>(string sql, object parameters = null) where T : class
        {
            if (string.IsNullOrEmpty(connectionString)) return Enumerable.Empty<T>();
            using var connection = CreateConnection();
            return connection.Query<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
        }

        public IEnumerable<T> GetAll<T>() where T : class
        {
            if (string.IsNullOrEmpty(connectionString)) return Enumerable.Empty<T>();
            using var connection = CreateConnection();
            var tableName = GetTableName<T>();
            if (string.IsNullOrEmpty(tableName))
                return Enumerable.Empty<T>();
            // The table name arrives already bracketed from GetTableName, e.g. a Name of "Users"
            // yields SELECT * FROM [Users].
            var sql = "SELECT * FROM " + tableName;
            return connection.Query<T>(sql, commandTimeout: DefaultSelectCommandTimeoutSeconds);
        }

        public T Get<T>(string id) where T : class
        {
            if (string.IsNullOrEmpty(connectionString)) return null;
            using var connection = CreateConnection();
            var tableName = GetTableName<T>();
            var keyProp = GetKeyProperty<T>();
            if (string.IsNullOrEmpty(tableName) || keyProp == null)
                return null;
            // The id is bound as @Id, while the key column name is inserted as the resolved
            // property's name.
            var sql = "SELECT * FROM " + tableName + " WHERE " + keyProp.Name + " = @Id";
            return connection.QueryFirstOrDefault<T>(sql, new { Id = id }, commandTimeout: DefaultSelectCommandTimeoutSeconds);
        }

        public List<T> GetByColumn<T>(object value, string columnName) where T : class
        {
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrWhiteSpace(columnName)) return new List<T>();
            // The lookup ignores case, so a columnName of "email" matches a property Email, and
            // the property's own casing goes into the SQL. An unknown name returns an empty list
            // without querying.
            var prop = typeof(T).GetProperty(columnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop == null)
                return new List<T>();
            var tableName = GetTableName<T>();
            if (string.IsNullOrEmpty(tableName))
                return new List<T>();
            using var connection = CreateConnection();
            var columnNameWithPunctuation = "[" + prop.Name + "]";
            var sql = "SELECT * FROM " + tableName + " WHERE " + columnNameWithPunctuation + " = @Value";
            return connection.Query<T>(sql, new { Value = value }, commandTimeout: DefaultSelectCommandTimeoutSeconds).ToList();
        }

        /// <summary>
        /// Any attribute class named TableNameAttribute, from any namespace, is accepted, and its
        /// public Name property is read by reflection. A missing attribute, a missing property, or
        /// a Name that is empty or not a string yields null.
        /// </summary>
        private string GetTableName<T>() where T : class
        {
            var attr = typeof(T).GetCustomAttributes(true)
                .FirstOrDefault(x => string.Equals(x.GetType().Name, "TableNameAttribute", StringComparison.Ordinal));
            if (attr == null)
                return null;
            var nameProp = attr.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
            if (nameProp == null)
                return null;
            var name = nameProp.GetValue(attr) as string;
            return !string.IsNullOrEmpty(name) ? "[" + name + "]" : null;
        }

        private static PropertyInfo GetKeyProperty<T>() where T : class
        {
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            PropertyInfo key = null;
            // An exception while reading attributes is swallowed, leaving key null so the
            // name-based fallback below applies.
            try
            {
                key = props.FirstOrDefault(x =>
                    x.GetCustomAttributes(false).Any(a => string.Equals(a.GetType().Name, "KeyAttribute", StringComparison.Ordinal)));
            }
            catch { }
            if (key != null) return key;
            // The fallback is a property named exactly Account_id, compared case-sensitively.
            // Without it the result is null, and Get then returns null.
            return props.FirstOrDefault(x => string.Equals(x.Name, "Account_id", StringComparison.Ordinal));
        }
    }
}
