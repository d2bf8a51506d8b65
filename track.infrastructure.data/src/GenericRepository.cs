/*
 * Provides a reflection-driven SQL Server data layer over Dapper. Each entity type is mapped to a
 * table through an attribute whose type name is TableNameAttribute, to a key through a
 * KeyAttribute, an Id property or an Id{TypeName} naming rule, and to columns through its public
 * properties. Reads add a deletedAt IS NULL filter whenever the type has a DeletedAt property, and
 * filtered reads build parameterised WHERE clauses, splitting large IN lists into batches that are
 * merged and sorted in memory. Writes open a fresh connection, hand the statement to the optional
 * cloud-sync writer and, on success, pass old or new values with the context properties to the
 * audit writer or the AuditLog table. The public query and write methods catch exceptions, log
 * them with a tenant, app and server prefix, and return an empty, default, zero or false result
 * instead of throwing.
 */
using Dapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Reflection;
using Newtonsoft.Json;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Models;
using track.application.Enums;

// Usamos el nombre totalmente calificado para evitar conflictos de ambigüedad
namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Besides running queries, the instance acts as its own audit context: Insert, Update and
    /// Delete pass this to the audit writer, so the context properties below must be set before
    /// those calls to be recorded.
    /// </summary>
    public class GenericRepository : track.application.Interfaces.IRepositoryAuditContext
    {
        /// <summary>
        /// Used as the command timeout for reads and also for Insert, Update, Delete,
        /// DeleteByColumns and ExecuteCustom. UpdateDeleteCustom and the audit bulk insert pass no
        /// timeout and run under the provider default.
        /// </summary>
        private const int DefaultSelectCommandTimeoutSeconds = 600;
        /// <summary>
        /// Total tries, first one included. With 3 tries and a base of 150 ms, waits are 150 ms
        /// after the first deadlock and 300 ms after the second, and a third deadlock is thrown to
        /// the caller's catch.
        /// </summary>
        private const int DeadlockRetryAttempts = 3;
        private const int DeadlockRetryBaseDelayMs = 150;
        /// <summary>
        /// Kept below SQL Server's per-request limit of 2100 parameters. This leaves room for the
        /// few parameters the estimate in CountEstimatedSqlParameters does not see.
        /// </summary>
        private const int SqlServerSafeParameterBudget = 2000;
        
        /// <summary>
        /// Keyed by the generic type argument, not the runtime type. A type without a public
        /// UpdatedAt property caches null, so the lookup is not repeated.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo> UpdatedAtPropertyCache = new ConcurrentDictionary<Type, PropertyInfo>();
        /// <summary>
        /// Holds every readable public instance property, NotMapped ones included, for the change
        /// comparison in GetDifferencesOptimized.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> PropertiesCache = new ConcurrentDictionary<Type, PropertyInfo[]>();

        public bool SendToCloud { get; set; }
        /// <summary>
        /// Written into each audit row built by UpdateDeleteCustom, and available to the audit
        /// writer through this instance. It starts from the shared value in AppIdentifiers until a
        /// caller assigns it.
        /// </summary>
        public Guid IdEmployees { get; set; } = track.domain.AppIdentifiers.idEmployee;
        public string IpAddress { get; set; } = string.Empty;
        /// <summary>
        /// Besides being logged, an App value of exactly "Service" turns off the audit rows written
        /// by UpdateDeleteCustom.
        /// </summary>
        public string App { get; set; } = string.Empty;
        public string BrowserInfo { get; set; } = string.Empty;
        public string DeviceInfo { get; set; } = string.Empty;
        /// <summary>
        /// Only used in the log prefix. It adds nothing to the queries themselves.
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;

        private readonly string connectionString;
        private readonly IRepositoryAuditWriter auditWriter;
        private readonly IRepositoryCloudSyncWriter cloudSyncWriter;

        /// <summary>
        /// Either writer may be null. Every call site uses a null-conditional call, so a null
        /// writer skips sync queuing or auditing without failing the write.
        /// </summary>
        public GenericRepository(
            string connectionString,
            IRepositoryAuditWriter auditWriter,
            IRepositoryCloudSyncWriter cloudSyncWriter)
        {
            this.connectionString = connectionString;
            this.auditWriter = auditWriter;
            this.cloudSyncWriter = cloudSyncWriter;
        }

        private System.Data.IDbConnection CreateConnection()
        {
            // Returns an unopened connection. Dapper opens a closed connection for the duration of
            // each call and closes it again, so each method's using block owns exactly one
            // short-lived connection.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Devuelve solo el servidor y la base (sin credenciales) para distinguir despliegues en los logs de error.
        /// </summary>
        public static string FormatConnectionTargetForLogging(string sqlConnectionString)
        {
            // Null or blank input never reaches SqlConnectionStringBuilder. Any other text is
            // parsed, and only DataSource and InitialCatalog are copied out, so user names and
            // passwords never reach the log.
            if (string.IsNullOrWhiteSpace(sqlConnectionString))
                return "Connection=(empty)";
            try
            {
                var builder = new SqlConnectionStringBuilder(sqlConnectionString);
                var catalog = string.IsNullOrWhiteSpace(builder.InitialCatalog) ? "(none)" : builder.InitialCatalog;
                return $"SqlServer={builder.DataSource}; Database={catalog}";
            }
            catch
            {
                // SqlConnectionStringBuilder throws on malformed keywords or values. The catch
                // keeps a logging helper from turning one failure into another.
                return "Connection=(unparseable connection string)";
            }
        }

        private string DescribeConnectionTarget() => FormatConnectionTargetForLogging(connectionString);

        /// <summary>
        /// Prefijo compartido en todos los logs de repositorio: TenantKey (si existe), AppContext y servidor/BD.
        /// Así los despliegues se distinguen aunque <see cref="App"/> sea el mismo.
        /// </summary>
        private string BuildRepositoryLogPrefix()
        {
            // Blank parts are dropped rather than printed as empty. With TenantKey "t1" and App
            // blank, the prefix is "TenantKey=t1; SqlServer=...; Database=...".
            string? tenantPart = string.IsNullOrWhiteSpace(TenantKey) ? null : $"TenantKey={TenantKey}";
            string? appPart = string.IsNullOrWhiteSpace(App) ? null : $"AppContext={App}";
            return string.Concat(
                tenantPart == null ? string.Empty : tenantPart + "; ",
                appPart == null ? string.Empty : appPart + "; ",
                DescribeConnectionTarget());
        }

        private string FormatRepositoryMessage(string headline) => $"{headline} | {BuildRepositoryLogPrefix()}";

        private static string FormatSqlExceptionDetail(Exception ex)
        {
            // For a SqlException, appends its error number, state, severity class, server and
            // client connection id. Any other exception adds nothing beyond the headline and the
            // exception object passed to the logger.
            if (ex is SqlException sqlEx)
                return $" | SqlException Number={sqlEx.Number}; State={sqlEx.State}; Class={sqlEx.Class}; Server={sqlEx.Server}; ClientConnectionId={sqlEx.ClientConnectionId}";
            return string.Empty;
        }

        #region --- Métodos Dapper Genéricos ---

        /// <summary>
        /// Runs caller-written SQL with caller-supplied parameters. A missing connection string and
        /// any failure both yield an empty sequence, so "no rows" and "error" look the same to the
        /// caller.
        /// </summary>
        public IEnumerable<T> QueryCustom<T>(string sql, object? parameters = null) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return Enumerable.Empty<T>();
                using (var connection = CreateConnection())
                {
                    // Dapper buffers results by default, so the rows are fully read before the
                    // using block disposes the connection.
                    return connection.Query<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.QueryCustom: " + sql) + FormatSqlExceptionDetail(ex), ex);
                return Enumerable.Empty<T>();
            }
        }

        /// <summary>
        /// Zero rows give default(T). More than one row makes QuerySingleOrDefault throw, which is
        /// logged here and also returns default.
        /// </summary>
        public T? QueryScalar<T>(string sql, object? parameters = null)
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return default;
                using (var connection = CreateConnection())
                {
                    return connection.QuerySingleOrDefault<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.QueryScalar: " + sql) + FormatSqlExceptionDetail(ex), ex);
                return default;
            }
        }

        /// <summary>
        /// Returns every row of the mapped table, or only rows whose deletedAt is null when the
        /// type has a DeletedAt property. The order is applied only for columns that match a
        /// property.
        /// </summary>
        public IEnumerable<T> GetAll<T>(params CrudOrderBy[] orderBy) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return Enumerable.Empty<T>();
                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    // A type without a usable TableNameAttribute returns empty without touching
                    // the database.
                    if (string.IsNullOrEmpty(tableName)) return Enumerable.Empty<T>();

                    string deletedFilter = HasProperty<T>("DeletedAt") ? " WHERE deletedAt IS NULL" : string.Empty;
                    var orderByClause = BuildOrderByClause<T>(orderBy);
                    var sql = $"SELECT * FROM {tableName}{deletedFilter}{orderByClause}";
                    return connection.Query<T>(sql, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                // The table name is looked up again because the one from the try block is out of
                // scope here.
                var tableName = GetTableName<T>();
                var tableSuffix = string.IsNullOrEmpty(tableName) ? string.Empty : $"; Table={tableName}";
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.GetAll" + tableSuffix) + FormatSqlExceptionDetail(ex), ex);
                return Enumerable.Empty<T>();
            }
        }

        /// <summary>
        /// Counts with the same soft-delete rule as GetAll, so the result matches the number of
        /// rows GetAll would return.
        /// </summary>
        public int Count<T>() where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return 0;

                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    if (string.IsNullOrEmpty(tableName)) return 0;

                    string deletedFilter = HasProperty<T>("DeletedAt") ? " WHERE deletedAt IS NULL" : string.Empty;
                    var sql = $"SELECT COUNT(*) FROM {tableName}{deletedFilter}";
                    return connection.ExecuteScalar<int>(sql, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                var tableName = GetTableName<T>();
                var tableSuffix = string.IsNullOrEmpty(tableName) ? string.Empty : $"; Table={tableName}";
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.Count" + tableSuffix) + FormatSqlExceptionDetail(ex), ex);
                return 0;
            }
        }

        /// <summary>
        /// Looks a row up by the key found by GetKeyProperty. Soft-deleted rows are invisible, so a
        /// row with deletedAt set returns null just like a missing one.
        /// </summary>
        public T? Get<T>(object id) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return default;
                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    var keyProperty = GetKeyProperty<T>();
                    if (string.IsNullOrEmpty(tableName) || keyProperty == null)
                        return default;

                    // Construir filtro: si tiene DeletedAt, se excluyen los registros eliminados
                    string deletedFilter = HasProperty<T>("DeletedAt") ? "deletedAt IS NULL AND " : "";
                    // The key property's name is used as the column name. The value is always
                    // bound as @Id, whatever its type.
                    var sql = $"SELECT * FROM {tableName} WHERE {deletedFilter}{keyProperty.Name} = @Id";
                    return connection.QueryFirstOrDefault<T>(sql, new { Id = id }, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                var tableName = GetTableName<T>();
                var tableSuffix = string.IsNullOrEmpty(tableName) ? string.Empty : $"; Table={tableName}";
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetInternal: Id={id}{tableSuffix}") + FormatSqlExceptionDetail(ex), ex);
                return default;
            }
        }

        /// <summary>
        /// Obtiene registros que coinciden con una condición específica (WHERE columnName = value).
        /// </summary>
        /// <typeparam name="T">Tipo de entidad</typeparam>
        /// <param name="value">Valor a comparar</param>
        /// <param name="columnName">Nombre de la columna para la condición WHERE (sin corchetes)</param>
        /// <returns>Lista de entidades que coinciden con la condición</returns>
        public List<T> GetByColumn<T>(object value, string columnName, params CrudOrderBy[] orderBy) where T : class
        {
            // A one-condition shortcut: the column and value pass through CrudFilter.Equal and
            // take the full GetByFilters path, including column validation.
            return GetByFilter<T>(CrudFilter.Equal(columnName, value), orderBy);
        }

        /// <summary>
        /// Obtiene registros que coinciden con múltiples condiciones (AND: todas las condiciones deben cumplirse).
        /// </summary>
        /// <typeparam name="T">Tipo de entidad</typeparam>
        /// <param name="conditions">Diccionario de condiciones: clave = nombre de columna, valor = valor a comparar</param>
        /// <returns>Lista de entidades que cumplen todas las condiciones</returns>
        public List<T> GetByColumns<T>(Dictionary<string, object> conditions, params CrudOrderBy[] orderBy) where T : class
        {
            // An empty or null dictionary returns an empty list and never queries an unfiltered
            // table.
            if (conditions == null || !conditions.Any())
                return new List<T>();

            var filters = conditions.Select(kvp => CrudFilter.Equal(kvp.Key, kvp.Value));
            return GetByFilters<T>(filters, orderBy);
        }

        /// <summary>
        /// Validates against the entity's public properties, ignoring case, so a name with no
        /// matching property is rejected before any SQL is built.
        /// </summary>
        private static bool ValidateColumnExists<T>(string columnName) where T : class
        {
            if (string.IsNullOrWhiteSpace(columnName))
                return false;

            return FindColumnProperty<T>(columnName) != null;
        }

        /// <summary>
        /// The property of the column, its name matched ignoring case; of a mapped property and a
        /// NotMapped alias that differ only in case (idEmployees beside IdEmployees), the mapped one.
        /// </summary>
        private static PropertyInfo? FindColumnProperty<T>(string columnName) where T : class =>
            typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => string.Equals(p.Name, columnName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(HasNotMappedAttribute).FirstOrDefault();

        /// <summary>
        /// Wraps the single filter in an array so that validation, batching and ordering all stay
        /// in GetByFilters.
        /// </summary>
        public List<T> GetByFilter<T>(CrudFilter filter, params CrudOrderBy[] orderBy) where T : class
        {
            return GetByFilters<T>(new[] { filter }, orderBy);
        }

        /// <summary>
        /// Obtiene registros aplicando una combinación AND de filtros genéricos.
        /// Soporta operadores básicos.
        /// </summary>
        public List<T> GetByFilters<T>(IEnumerable<CrudFilter> filters, params CrudOrderBy[] orderBy) where T : class
        {
            try
            {
                // No filters means an empty result, never a full-table read.
                if (string.IsNullOrEmpty(connectionString) || filters == null || !filters.Any())
                    return new List<T>();

                // Normalizar: materializar Values de IN a List para evitar múltiples enumeraciones.
                var normalizedFilters = NormalizeInFilterValues(filters);

                // The first column with no matching property logs an error and returns an empty
                // list. No part of the query runs, so a mistyped column cannot silently widen or
                // narrow the result.
                foreach (var filter in normalizedFilters)
                {
                    if (!ValidateColumnExists<T>(filter.ColumnName))
                    {
                        AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Column '{filter.ColumnName}' does not exist on type."), null);
                        return new List<T>();
                    }
                }

                var tableName = GetTableName<T>();
                if (string.IsNullOrEmpty(tableName)) return new List<T>();

                // The estimate decides the path. At or under the budget, one query sorts in SQL;
                // over it, the chunked path runs several queries and sorts the merged rows in
                // memory.
                var estimatedParams = CountEstimatedSqlParameters(normalizedFilters);
                if (estimatedParams <= SqlServerSafeParameterBudget)
                {
                    return QueryGetByFilters<T>(normalizedFilters, orderBy, tableName, includeSqlOrderBy: true);
                }

                return GetByFiltersChunkedForSqlParameterLimit<T>(normalizedFilters, orderBy, tableName, estimatedParams);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Error executing filter query") + FormatSqlExceptionDetail(ex), ex);
                return new List<T>();
            }
        }

        /// <summary>Copia <see cref="CrudFilter"/> con valores de <c>In</c> materializados como lista.</summary>
        private static List<CrudFilter> NormalizeInFilterValues(IEnumerable<CrudFilter> filters)
        {
            // Filters other than In, and In filters with null Values, are passed through as the
            // same instances.
            var result = new List<CrudFilter>();
            foreach (var filter in filters)
            {
                if (filter.Operator == FilterOperator.In && filter.Values != null)
                {
                    result.Add(new CrudFilter
                    {
                        ColumnName = filter.ColumnName,
                        Operator = filter.Operator,
                        Values = filter.Values.Cast<object>().ToList()
                    });
                }
                else
                {
                    result.Add(filter);
                }
            }

            return result;
        }

        /// <summary>
        /// Estima el número de parámetros que generará <see cref="BuildFilterClause"/> para los filtros dados.
        /// </summary>
        private static int CountEstimatedSqlParameters(IReadOnlyList<CrudFilter> filters)
        {
            // Mirrors the parameters BuildFilterClause adds. In adds one per value (zero for an
            // empty list), Between adds 2 and IsNull/IsNotNull add none. Every other operator
            // counts 1, even where the builder adds none. For example, Equal plus an In of 5
            // values estimates 6.
            int count = 0;
            foreach (var filter in filters)
            {
                switch (filter.Operator)
                {
                    case FilterOperator.In:
                        if (filter.Values != null)
                            count += filter.Values.Cast<object>().Count();
                        break;
                    case FilterOperator.Between:
                        count += 2;
                        break;
                    case FilterOperator.IsNull:
                    case FilterOperator.IsNotNull:
                        break;
                    default:
                        count++;
                        break;
                }
            }

            return count;
        }

        /// <summary>
        /// Divide el predicado <c>IN</c> más grande y repite consultas filtrando valores; evita errores Msg 8003 en SQL Server.
        /// </summary>
        private List<T> GetByFiltersChunkedForSqlParameterLimit<T>(List<CrudFilter> filters, CrudOrderBy[] orderBy, string tableName, int totalParameters) where T : class
        {
            // Collects only non-empty In filters, because they are the only ones whose parameter
            // count can be reduced by splitting.
            var inCandidates = new List<(int Index, List<object> Values)>();
            for (int i = 0; i < filters.Count; i++)
            {
                if (filters[i].Operator == FilterOperator.In && filters[i].Values != null)
                {
                    var list = filters[i].Values!.Cast<object>().ToList();
                    if (list.Count > 0)
                        inCandidates.Add((i, list));
                }
            }

            // Over budget without any In list to split: nothing can be reduced, so the method logs
            // and returns empty rather than sending a query SQL Server would reject.
            if (inCandidates.Count == 0)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Estimated {totalParameters} SQL parameters exceed limit {SqlServerSafeParameterBudget}; chunking requires at least one non-empty In filter."), null);
                return new List<T>();
            }

            // Sorted by size, largest first, so the first attempt splits the In list that frees
            // the most parameters. With only one candidate, that candidate is used.
            inCandidates.Sort((a, b) => b.Values.Count.CompareTo(a.Values.Count));
            var (splitIndex, valuesList) = inCandidates[0];
            int otherParams = totalParameters - valuesList.Count;
            // The budget left for one batch of the split list after the other filters take their
            // share. Example: an In of 3000 values plus one Equal gives otherParams 1 and
            // chunkSize 1999, so two queries run, with 1999 and 1001 values.
            int chunkSize = SqlServerSafeParameterBudget - otherParams;

            if (chunkSize >= 1)
            {
                AppLog.Log.Warn(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Splitting In filter on '{filters[splitIndex].ColumnName}' into batches ({valuesList.Count} values, ~{chunkSize} per batch) to stay under SQL parameter limit."));
                var result = new List<T>();
                // Each batch keeps every other filter unchanged and differs only in the slice of
                // the split list. Because the filters are ANDed, the batch results taken together
                // equal the single query's result. No de-duplication is done, so a value listed in
                // two different batches returns its rows twice.
                for (int offset = 0; offset < valuesList.Count; offset += chunkSize)
                {
                    var chunkValues = valuesList.Skip(offset).Take(chunkSize).ToList();
                    var batchFilters = CloneFiltersReplacingInAt(filters, splitIndex, chunkValues);
                    var batch = QueryGetByFilters<T>(batchFilters, orderBy, tableName, includeSqlOrderBy: false);
                    result.AddRange(batch);
                }

                // SQL ORDER BY was turned off for the batches, since each batch would only be
                // sorted within itself. The merged list is sorted once here instead.
                return ApplyOrderByInMemory(result, orderBy);
            }

            // Reached when the other filters alone use the whole budget, for example two In lists
            // of 2500 values each. Splitting a second list is the only remaining option, and it
            // needs one.
            if (inCandidates.Count < 2)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Cannot reduce SQL parameters below limit (estimated {totalParameters})."), null);
                return new List<T>();
            }

            var secondIndex = inCandidates[1].Index;
            var values1 = inCandidates[0].Values;
            var values2 = inCandidates[1].Values;
            // Parameters used by everything except the two largest In lists. These must fit into
            // every nested batch.
            int paramsOutsideInA = totalParameters - values1.Count - values2.Count;
            int remainingBudget = SqlServerSafeParameterBudget - paramsOutsideInA;
            // Each nested batch needs at least one value from each of the two lists, so fewer than
            // 2 spare parameters cannot work.
            if (remainingBudget < 2)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Two large In filters cannot fit in one query with remaining predicates (estimated {totalParameters} parameters)."), null);
                return new List<T>();
            }

            // Splits the spare budget about evenly. Example: two In lists of 2500 values and no
            // other parameters give remainingBudget 2000, chunk1 1000 and chunk2 1000, so 3 × 3 =
            // 9 queries run.
            int chunk1 = Math.Min(values1.Count, Math.Max(1, remainingBudget / 2));
            int chunk2 = Math.Min(values2.Count, Math.Max(1, remainingBudget - chunk1));
            // Trims chunk1 first, then chunk2, one at a time, until both batches and the other
            // parameters fit. Both chunks are kept at least 1.
            while (chunk1 + chunk2 + paramsOutsideInA > SqlServerSafeParameterBudget)
            {
                if (chunk1 > 1)
                    chunk1--;
                else if (chunk2 > 1)
                    chunk2--;
                else
                    break;
            }

            if (chunk1 + chunk2 + paramsOutsideInA > SqlServerSafeParameterBudget)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Failed to size batches for two In filters under SQL parameter limit."), null);
                return new List<T>();
            }

            AppLog.Log.Warn(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Using nested batches on In filters '{filters[splitIndex].ColumnName}' and '{filters[secondIndex].ColumnName}' to stay under SQL parameter limit."));
            var mergedResults = new List<T>();
            // Runs every pair of slices, the cross product of batches. A row matches exactly one
            // slice of each list, so the union of all pairs equals the full AND of both lists.
            for (int o1 = 0; o1 < values1.Count; o1 += chunk1)
            {
                var c1 = values1.Skip(o1).Take(chunk1).ToList();
                for (int o2 = 0; o2 < values2.Count; o2 += chunk2)
                {
                    var c2 = values2.Skip(o2).Take(chunk2).ToList();
                    var batchFilters = CloneFiltersReplacingTwoIns(filters, splitIndex, c1, secondIndex, c2);
                    var batch = QueryGetByFilters<T>(batchFilters, orderBy, tableName, includeSqlOrderBy: false);
                    mergedResults.AddRange(batch);
                }
            }

            return ApplyOrderByInMemory(mergedResults, orderBy);
        }

        /// <summary>
        /// Copies the filter list, putting a new In with the batch values in the split position.
        /// The original filters are not changed, so every batch starts from the same set.
        /// </summary>
        private static List<CrudFilter> CloneFiltersReplacingInAt(IReadOnlyList<CrudFilter> source, int replaceIndex, List<object> newInValues)
        {
            var list = new List<CrudFilter>(source.Count);
            for (int i = 0; i < source.Count; i++)
            {
                if (i == replaceIndex)
                    list.Add(CrudFilter.In(source[i].ColumnName, newInValues));
                else
                    list.Add(source[i]);
            }

            return list;
        }

        /// <summary>
        /// The two-list version of CloneFiltersReplacingInAt, used by the nested batch loops. The
        /// filters at the other positions are shared, not copied.
        /// </summary>
        private static List<CrudFilter> CloneFiltersReplacingTwoIns(IReadOnlyList<CrudFilter> source, int index1, List<object> values1, int index2, List<object> values2)
        {
            var list = new List<CrudFilter>(source.Count);
            for (int i = 0; i < source.Count; i++)
            {
                if (i == index1)
                    list.Add(CrudFilter.In(source[i].ColumnName, values1));
                else if (i == index2)
                    list.Add(CrudFilter.In(source[i].ColumnName, values2));
                else
                    list.Add(source[i]);
            }

            return list;
        }

        /// <summary>
        /// Ejecuta la consulta con los filtros dinámicos SQL (incluye In/BETWEEN/IsNull), reintentando ante deadlocks.
        /// </summary>
        private List<T> QueryGetByFilters<T>(List<CrudFilter> filters, CrudOrderBy[] orderBy, string tableName, bool includeSqlOrderBy) where T : class
        {
            // All filters share one DynamicParameters instance and one running index. That gives
            // unique names p0, p1, ... across the whole WHERE clause.
            var parameters = new DynamicParameters();
            var whereClauses = new List<string>();
            int paramIndex = 0;

            foreach (var filter in filters)
            {
                string clause = BuildFilterClause(filter, parameters, ref paramIndex);
                if (!string.IsNullOrEmpty(clause))
                {
                    whereClauses.Add(clause);
                }
            }

            // If every filter produced no clause (for example, only empty In lists), an empty list
            // is returned. The filter-less table is not queried.
            if (!whereClauses.Any())
                return new List<T>();

            var whereClause = string.Join(" AND ", whereClauses);

            // The deletedAt IS NULL condition comes before the caller's conditions and adds no
            // parameter. That is why the parameter estimate can ignore it.
            string deletedFilter = HasProperty<T>("DeletedAt") ? "deletedAt IS NULL AND " : "";
            var orderByClause = includeSqlOrderBy ? BuildOrderByClause<T>(orderBy) : string.Empty;
            var sql = $"SELECT * FROM {tableName} WHERE {deletedFilter}{whereClause}{orderByClause}";

            for (int attempt = 1; attempt <= DeadlockRetryAttempts; attempt++)
            {
                try
                {
                    using (var connection = CreateConnection())
                    {
                        // ToList runs inside the using block, so all rows are read while the
                        // connection is open.
                        return connection.Query<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds).ToList();
                    }
                }
                catch (SqlException ex) when (ex.Number == 1205 && attempt < DeadlockRetryAttempts)
                {
                    // The wait grows with each try: 150 ms, then 300 ms. The retry reuses the same
                    // SQL and parameters, and the blocking Sleep holds the calling thread.
                    int delayMs = DeadlockRetryBaseDelayMs * attempt;
                    AppLog.Log.Warn(FormatRepositoryMessage($"GenericRepository.GetByFilters<{typeof(T).Name}>: Deadlock detected (attempt {attempt}/{DeadlockRetryAttempts}). Retrying in {delayMs}ms."));
                    System.Threading.Thread.Sleep(delayMs);
                }
            }

            return new List<T>();
        }

        /// <summary>
        /// Sorts the list in place and returns the same instance. A null or empty order, or fewer
        /// than 2 items, returns the list untouched.
        /// </summary>
        private static List<T> ApplyOrderByInMemory<T>(List<T> items, CrudOrderBy[] orderBy) where T : class
        {
            if (orderBy == null || orderBy.Length == 0 || items == null || items.Count < 2)
                return items;

            var orderSpecs = new List<(PropertyInfo Prop, bool Descending)>();
            foreach (var o in orderBy)
            {
                // Null entries and columns that match no property are skipped, matching how
                // BuildOrderByClause drops them on the SQL path.
                if (o == null || string.IsNullOrWhiteSpace(o.ColumnName))
                    continue;
                var prop = FindColumnProperty<T>(o.ColumnName);
                if (prop != null)
                    orderSpecs.Add((prop, o.Descending));
            }

            if (orderSpecs.Count == 0)
                return items;

            // Compares key by key, and the first non-equal key decides. List.Sort is not stable,
            // so rows equal on every key may not keep their query order.
            items.Sort((a, b) =>
            {
                foreach (var (prop, descending) in orderSpecs)
                {
                    var va = prop.GetValue(a);
                    var vb = prop.GetValue(b);
                    var cmp = CompareValuesForSort(va, vb);
                    if (cmp != 0)
                        return descending ? -cmp : cmp;
                }

                return 0;
            });

            return items;
        }

        /// <summary>
        /// Nulls sort before any value in ascending order. Values of different types fall back to
        /// comparing their invariant-culture strings.
        /// </summary>
        private static int CompareValuesForSort(object? a, object? b)
        {
            if (ReferenceEquals(a, b))
                return 0;
            if (a == null)
                return -1;
            if (b == null)
                return 1;
            if (a is IComparable ca)
            {
                try
                {
                    // CompareTo throws ArgumentException for another type, such as an int against
                    // a long. The catch lets those pairs be compared as strings instead, so an int
                    // 5 and a long 5 compare equal as "5".
                    return ca.CompareTo(b);
                }
                catch
                {
                    // types not comparable; fall through
                }
            }

            return string.Compare(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(b, System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }

        /// <summary>
        /// Envuelve el nombre de columna entre corchetes
        /// </summary>
        private static string ToSqlColumnIdentifier(string columnName)
        {
            // Brackets only. A name that itself contains ']' is not escaped.
            return $"[{columnName}]";
        }

        private static string BuildFilterClause(CrudFilter filter, DynamicParameters parameters, ref int paramIndex)
        {
            var column = ToSqlColumnIdentifier(filter.ColumnName);

            switch (filter.Operator)
            {
                // Each comparison case uses the current index for both the parameter and the
                // placeholder, then advances it by one.
                case FilterOperator.Equal:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} = @p{paramIndex++}";

                // The value is bound as is, so any % or _ wildcards must already be in it.
                case FilterOperator.Like:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} LIKE @p{paramIndex++}";

                case FilterOperator.GreaterThan:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} > @p{paramIndex++}";

                case FilterOperator.GreaterThanOrEqual:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} >= @p{paramIndex++}";

                case FilterOperator.LessThan:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} < @p{paramIndex++}";

                case FilterOperator.LessThanOrEqual:
                    parameters.Add($"p{paramIndex}", filter.Value);
                    return $"{column} <= @p{paramIndex++}";

                case FilterOperator.In:
                    // An empty or null In list yields no clause and no parameters. The caller then
                    // leaves the filter out of the WHERE instead of emitting IN ().
                    if (filter.Values == null || !filter.Values.Any()) return null;
                    var valuesList = filter.Values.ToList();
                    var inParams = new List<string>();
                    foreach (var val in valuesList)
                    {
                        parameters.Add($"p{paramIndex}", val);
                        inParams.Add($"@p{paramIndex++}");
                    }
                    return $"{column} IN ({string.Join(", ", inParams)})";

                case FilterOperator.Between:
                    // Only the first two values are used, as the lower and upper bound. Fewer than
                    // two yields no clause; extra values are ignored.
                    var rangeList = filter.Values?.ToList();
                    if (rangeList == null || rangeList.Count < 2) return null;

                    parameters.Add($"p{paramIndex}", rangeList[0]);
                    var p1 = paramIndex++;
                    parameters.Add($"p{paramIndex}", rangeList[1]);
                    var p2 = paramIndex++;
                    return $"{column} BETWEEN @p{p1} AND @p{p2}";

                case FilterOperator.IsNull:
                    return $"{column} IS NULL";

                case FilterOperator.IsNotNull:
                    return $"{column} IS NOT NULL";

                // Operators not listed here yield no clause and no parameter, so such a filter has
                // no effect on the query.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only entries whose column matches a property are kept. The caller's spelling of the
        /// column goes into the SQL, and if no entry survives, no ORDER BY is emitted.
        /// </summary>
        private string BuildOrderByClause<T>(CrudOrderBy[] orderBy) where T : class
        {
            if (orderBy == null || orderBy.Length == 0)
                return string.Empty;
            var items = orderBy
                .Where(o => !string.IsNullOrWhiteSpace(o?.ColumnName) && ValidateColumnExists<T>(o!.ColumnName))
                .Select(o => $"{ToSqlColumnIdentifier(o!.ColumnName)} {(o.Descending ? "DESC" : "ASC")}")
                .ToList();
            if (items.Count == 0)
                return string.Empty;
            return " ORDER BY " + string.Join(", ", items);
        }

        /// <summary>
        /// Runs a multi-mapping query: Dapper splits each row into the given types at the splitOn
        /// columns and passes them to map. Deadlocks are retried as in QueryGetByFilters.
        /// </summary>
        public IEnumerable<TResult> QueryMultipleObjects<TResult>(string sql,
          Type[] types, Func<object[], TResult> map, object? parameters = null, string splitOn = "Id")
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return Enumerable.Empty<TResult>();
                for (int attempt = 1; attempt <= DeadlockRetryAttempts; attempt++)
                {
                    try
                    {
                        using (var connection = CreateConnection())
                        {
                            // Dapper buffers multi-map results by default, so map runs for every
                            // row before the connection is disposed.
                            return connection.Query(sql, types, objects => map(objects), parameters, splitOn: splitOn, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                        }
                    }
                    catch (SqlException ex) when (ex.Number == 1205 && attempt < DeadlockRetryAttempts)
                    {
                        int delayMs = DeadlockRetryBaseDelayMs * attempt;
                        AppLog.Log.Warn(FormatRepositoryMessage($"GenericRepository.QueryMultipleObjects<{typeof(TResult).Name}>: Deadlock detected (attempt {attempt}/{DeadlockRetryAttempts}). Retrying in {delayMs}ms."));
                        System.Threading.Thread.Sleep(delayMs);
                    }
                }

                return Enumerable.Empty<TResult>();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.QueryMultipleObjects: Error on query, {sql}") + FormatSqlExceptionDetail(ex), ex);
                return Enumerable.Empty<TResult>();
            }
        }

        /// <summary>
        /// Executes caller SQL. When sqlAudit, idColumn and tableName are all given, the old rows
        /// are read first with sqlAudit and the same parameters, then written to AuditLog as Update
        /// or Delete entries.
        /// </summary>
        public bool UpdateDeleteCustom(string sql, string idColumn = "", string tableName = "",
          string sqlAudit = "", object? parameters = null, bool update = false)
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return false;
                using (var connection = CreateConnection())
                {
                    List<dynamic> oldValues = new List<dynamic>();
                    if (!string.IsNullOrEmpty(sqlAudit) &&
                      !string.IsNullOrEmpty(idColumn) && !string.IsNullOrEmpty(tableName))
                    {
                        // The old values must be read before the statement runs, because
                        // afterwards updated rows have changed and deleted rows are gone.
                        oldValues = connection.Query(sqlAudit, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds).ToList();
                    }

                    // Any non-negative count, zero included, counts as success. This differs from
                    // Insert, Update and Delete, which require at least one affected row.
                    bool success = connection.Execute(sql, parameters) >= 0;

                    // Encolar cambio si aplica (solo si FUENTE)
                    cloudSyncWriter?.EnqueueIfEnabled(sql, null, SendToCloud, connectionString);

                    // Registrar audit de DELETE/UPDATE con BulkInsert
                    if (success && oldValues.Count > 0 && App != "Service")
                    {
                        // The name is normalised before the skip check and stored in that form, so
                        // the check and the audit row agree.
                        var normalizedAuditTableName = RepositoryAuditWriter.NormalizeTableNameForAuditLog(tableName);
                        if (!RepositoryAuditWriter.ShouldSkipTableName(normalizedAuditTableName))
                        {
                            var auditLogs = oldValues.Select(oldValue => new AuditLogDto
                            {
                                IdEmployees = IdEmployees,
                                IpAddress = IpAddress,
                                TableName = normalizedAuditTableName,
                                RecordId = GetDynamicValue(oldValue, idColumn),
                                Action = update ? "Update" : "Delete",
                                ActionDate = DateTime.Now,
                                OldValues = JsonConvert.SerializeObject(oldValue),
                                App = App,
                                Browser = BrowserInfo,
                                Device = DeviceInfo,
                                
                            }).ToList();

                            // Writes through the same connection object. Its failures are logged
                            // inside BulkInsertAuditLogs and do not change the returned result.
                            BulkInsertAuditLogs(auditLogs, connection);
                        }
                    }

                    return success;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.UpdateDeleteCustom: Error on custom query, " + sql) + FormatSqlExceptionDetail(ex), ex);
                return false;
            }
        }

        /// <summary>
        /// Inserts every readable, mapped, non-database-generated property, key included. A true
        /// result means at least one row was inserted.
        /// </summary>
        public bool Insert<T>(T entity) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return false;

                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    var properties = GetProperties<T>(false);
                    if (string.IsNullOrEmpty(tableName) || !properties.Any())
                        return false;

                    // Runs before the SQL parameters are bound from the entity, so a newly
                    // generated Guid key is the one inserted. The caller's object also keeps that
                    // key afterwards.
                    EnsureGuidPrimaryKeyBeforeInsert(entity);

                    var columns = string.Join(", ", properties.Select(x => $"[{x.Name}]"));
                    var values = string.Join(", ", properties.Select(x => $"@{x.Name}"));
                    var sql = $"INSERT INTO {tableName} ({columns}) VALUES ({values})";

                    bool success = connection.Execute(sql, entity, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;

                    if (!success)
                    {
                        AppLog.Log.Error(
                            FormatRepositoryMessage($"GenericRepository.Insert<{typeof(T).Name}>: INSERT affected 0 rows. Query={sql}; Entity={JsonConvert.SerializeObject(entity)}"),
                            null);
                    }

                    // Encolar cambio si aplica (solo si FUENTE)
                    cloudSyncWriter?.EnqueueIfEnabled(sql, entity, SendToCloud, connectionString);

                    // Registrar audit si el insert fue exitoso
                    if (success)
                    {
                        // Reads the key after EnsureGuidPrimaryKeyBeforeInsert, so the audit entry
                        // carries the generated id.
                        var recordId = GetGuidRecordId(entity);
                        auditWriter?.WriteInsert(connection, tableName, recordId, entity, this);
                    }

                    return success;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.Insert: " + JsonConvert.SerializeObject(entity)) + FormatSqlExceptionDetail(ex), ex);
                return false;
            }
        }

        /// <summary>
        /// Updates every mapped non-key property of the row selected by the entity's key. The key
        /// must hold a Guid, and only a successful update is audited, with just the changed fields.
        /// </summary>
        public bool Update<T>(T entity) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return false;

                // Mantener updatedAt alineado con los cambios realizados en la entidad
                // (según la PK actual). Se hace aquí en infraestructura para centralizarlo.
                SetUpdatedAtIfExists(entity);

                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    var keyProperty = GetKeyProperty<T>();
                    var properties = GetProperties<T>(true);
                    if (string.IsNullOrEmpty(tableName) || keyProperty == null || !properties.Any())
                        return false;

                    var keyValue = keyProperty.GetValue(entity);
                    Guid? guidValue;
                    // A Guid? key that holds a value boxes to Guid and passes. A null key, or a
                    // key of any other type, returns false before any SQL runs.
                    if (keyValue is Guid g) guidValue = g;
                    else return false;

                    // Obtener los valores previos del registro (solo la fila de la clave) para el audit
                    var oldObject = Get<T>(guidValue.Value);

                    // Construir cláusula SET dinámicamente
                    var setClause = string.Join(", ", properties.Select(x => $"[{x.Name}] = @{x.Name}"));
                    // The key column is bound from the entity by its property name, even though
                    // GetProperties(true) left it out of the SET list.
                    var sql = $"UPDATE {tableName} SET {setClause} WHERE [{keyProperty.Name}] = @{keyProperty.Name}";

                    bool success = connection.Execute(sql, entity, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;

                    if (!success)
                    {
                        AppLog.Log.Warn(
                            FormatRepositoryMessage($"GenericRepository.Update<{typeof(T).Name}>: UPDATE affected 0 rows. Query={sql}; Entity={JsonConvert.SerializeObject(entity)}"));
                    }

                    // Encolar cambio si aplica (solo si FUENTE)
                    cloudSyncWriter?.EnqueueIfEnabled(sql, entity, SendToCloud, connectionString);

                    // Registrar audit con solo campos modificados si el update fue exitoso
                    if (success)
                    {
                        // Compares every readable property of the old and new objects, NotMapped
                        // ones included, so changes to unmapped values are also recorded.
                        var changedFields = GetDifferencesOptimized(oldObject, entity);
                        auditWriter?.WriteUpdate(connection, tableName, guidValue.Value, changedFields, this);
                    }

                    return success;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.Update: " + JsonConvert.SerializeObject(entity)) + FormatSqlExceptionDetail(ex), ex);
                return false;
            }
        }

        /// <summary>
        /// Si la entidad contiene la propiedad <c>UpdatedAt</c>, la fija con la fecha y hora del servidor actual.
        /// Patrón compatible con el ejemplo de repositorio que muestra <c>item.UpdatedAt = DateTime.Now</c> antes de llamar a Update.
        /// </summary>
        private static void SetUpdatedAtIfExists<T>(T? entity) where T : class
        {
            if (entity == null) return;

            var type = typeof(T);
            var updatedAtProp = UpdatedAtPropertyCache.GetOrAdd(type,
                t => t.GetProperty("UpdatedAt", BindingFlags.Instance | BindingFlags.Public));
            if (updatedAtProp == null) return;
            if (!updatedAtProp.CanWrite) return;

            // Soporta tanto DateTime como DateTime?
            if (updatedAtProp.PropertyType == typeof(DateTime))
            {
                updatedAtProp.SetValue(entity, DateTime.Now);
                return;
            }

            if (updatedAtProp.PropertyType == typeof(DateTime?))
            {
                updatedAtProp.SetValue(entity, DateTime.Now);
                return;
            }
        }

        /// <summary>
        /// Deletes by key, soft or hard. customKeyProperty changes only the column in the WHERE
        /// clause; the audit's old row is still read by the type's own key.
        /// </summary>
        public bool Delete<T>(Guid id, string? customKeyProperty = null) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return false;

                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    var keyProperty = GetKeyProperty<T>();
                    if (string.IsNullOrEmpty(tableName) || keyProperty == null)
                        return false;

                    var keyName = !string.IsNullOrEmpty(customKeyProperty) ? customKeyProperty : keyProperty.Name;

                    // Get the record before deletion for audit purposes
                    var oldEntity = Get<T>(id);

                    // Si la tabla soporta soft delete (tiene columna DeletedAt), hacer soft delete
                    // Se soft delete si la propiedad DeletedAt existe en la entidad (no necesariamente mapeada a columna SQL)
                    bool success;
                    string sql;
                    object executeParams;
                    if (HasProperty<T>("DeletedAt"))
                    {
                        // Soft delete: marcar deletedAt
                        sql = $"UPDATE {tableName} SET deletedAt = @DeletedAt WHERE {keyName} = @Id";
                        executeParams = new { Id = id, DeletedAt = DateTime.Now };
                        success = connection.Execute(sql, executeParams, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;
                    }
                    else
                    {
                        // Hard delete: DELETE físico
                        sql = $"DELETE FROM {tableName} WHERE {keyName} = @Id";
                        executeParams = new { Id = id };
                        success = connection.Execute(sql, executeParams, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;
                    }

                    // Encolar cambio si aplica (solo si FUENTE)
                    cloudSyncWriter?.EnqueueIfEnabled(sql, executeParams, SendToCloud, connectionString);

                    // Registrar audit de delete si fue exitoso
                    if (success)
                    {
                        auditWriter?.WriteDelete(connection, tableName, id, oldEntity, this);
                    }

                    return success;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.Delete: {id}") + FormatSqlExceptionDetail(ex), ex);
                return false;
            }
        }

        /// <summary>
        /// Elimina registros que coinciden con una condición específica (WHERE columnName = value).
        /// </summary>
        /// <typeparam name="T">Tipo de entidad</typeparam>
        /// <param name="value">Valor a comparar</param>
        /// <param name="columnName">Nombre de la columna para la condición WHERE (sin corchetes)</param>
        /// <returns>true si se eliminaron registros, false en caso contrario</returns>
        public bool DeleteByColumn<T>(object value, string columnName) where T : class
        {
            // Builds a one-entry dictionary and takes the DeleteByColumns path, including column
            // validation and the soft-delete choice.
            return DeleteByColumns<T>(new Dictionary<string, object> { { columnName, value } });
        }

        /// <summary>
        /// Elimina registros que coinciden con múltiples condiciones (AND: todas las condiciones deben cumplirse).
        /// </summary>
        /// <typeparam name="T">Tipo de entidad</typeparam>
        /// <param name="conditions">Diccionario de condiciones: clave = nombre de columna, valor = valor a comparar</param>
        /// <returns>true si se eliminaron registros, false en caso contrario</returns>
        public bool DeleteByColumns<T>(Dictionary<string, object> conditions) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString) || conditions == null || !conditions.Any())
                    return false;

                foreach (var columnName in conditions.Keys)
                {
                    if (!ValidateColumnExists<T>(columnName))
                    {
                        AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.DeleteByColumns<{typeof(T).Name}>: Column '{columnName}' does not exist on type."), null);
                        return false;
                    }
                }

                using (var connection = CreateConnection())
                {
                    var tableName = GetTableName<T>();
                    if (string.IsNullOrEmpty(tableName)) return false;

                    var parameters = new DynamicParameters();
                    var whereClauses = new List<string>();
                    int paramIndex = 0;

                    foreach (var kvp in conditions)
                    {
                        // The dictionary key goes into the SQL exactly as given, without brackets,
                        // while the value is always parameterised.
                        whereClauses.Add($"{kvp.Key} = @p{paramIndex}");
                        parameters.Add($"p{paramIndex}", kvp.Value);
                        paramIndex++;
                    }

                    var whereClause = string.Join(" AND ", whereClauses);

                    // Si la tabla soporta soft delete, actualizar en lugar de DELETE físico
                    bool success;
                    string sql;
                    if (HasProperty<T>("DeletedAt"))
                    {
                        parameters.Add("DeletedAt", DateTime.Now);
                        // The extra deletedAt IS NULL keeps rows that are already deleted from
                        // being touched. If every match is already soft-deleted, no row changes
                        // and the method returns false.
                        sql = $"UPDATE {tableName} SET deletedAt = @DeletedAt WHERE {whereClause} AND deletedAt IS NULL";
                        success = connection.Execute(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;
                    }
                    else
                    {
                        sql = $"DELETE FROM {tableName} WHERE {whereClause}";
                        success = connection.Execute(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds) > 0;
                    }

                    // Encolar cambio si aplica (solo si FUENTE)
                    cloudSyncWriter?.EnqueueIfEnabled(sql, parameters, SendToCloud, connectionString);

                    return success;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.DeleteByColumns<{typeof(T).Name}>: {string.Join(", ", conditions.Select(c => $"{c.Key}={c.Value}"))}") + FormatSqlExceptionDetail(ex), ex);
                return false;
            }
        }

        /// <summary>
        /// Assigns a new Guid only when the key is a writable Guid or Guid? holding null or
        /// Guid.Empty. Keys of other types and keys already set are left unchanged. Key lookup uses
        /// only the static rules, so a key found only by the Id{TypeName} rule is never filled
        /// here.
        /// </summary>
        private static void EnsureGuidPrimaryKeyBeforeInsert<T>(T entity) where T : class
        {
            var keyProperty = GetKeyPropertyStatic(typeof(T));
            if (keyProperty == null || (keyProperty.PropertyType != typeof(Guid) && keyProperty.PropertyType != typeof(Guid?)) || !keyProperty.CanWrite)
                return;

            // A Guid? key (CityDto) left null is as unassigned as an empty Guid.
            var keyValue = keyProperty.GetValue(entity) as Guid?;
            if (keyValue == null || keyValue == Guid.Empty)
                keyProperty.SetValue(entity, Guid.NewGuid());
        }

        /// <summary>
        /// Gives Guid.Empty when no key is found by the static rules or the key value is not a
        /// Guid.
        /// </summary>
        private static Guid GetGuidRecordId<T>(T entity) where T : class
        {
            var keyProperty = GetKeyPropertyStatic(typeof(T));
            if (keyProperty == null)
                return Guid.Empty;

            if (keyProperty.GetValue(entity) is Guid g)
                return g;

            return Guid.Empty;
        }

        /// <summary>
        /// Casts the row to the dictionary interface that Dapper's dynamic rows implement. A
        /// missing column returns Guid.Empty, and a non-Guid value throws InvalidCastException.
        /// </summary>
        private Guid GetDynamicValue(dynamic obj, string propertyName)
        {
            var dict = (IDictionary<string, object>)obj;
            if (!dict.ContainsKey(propertyName)) return Guid.Empty;
            return (Guid)dict[propertyName];
        }

        private void BulkInsertAuditLogs(List<AuditLogDto> auditLogs, System.Data.IDbConnection connection)
        {
            try
            {
                var sql = @"
                    INSERT INTO AuditLog 
                    (id, idEmployees, app, ipAddress, tableName, recordId, action, actionDate, oldValues, newValues, operationType, operationResult, pageName, browser, device, searchCriteria, searchResults)
                    VALUES 
                    (@Id, @IdEmployees, @App, @IpAddress, @TableName, @RecordId, @Action, @ActionDate, @OldValues, @NewValues, @OperationType, @OperationResult, @PageName, @Browser, @Device, @SearchCriteria, @SearchResults)";

                // Passing a list makes Dapper run the INSERT once per element. Fields the caller's
                // DTO left unset are inserted with whatever values the DTO holds.
                connection.Execute(sql, auditLogs);

                // Encolar cambio si aplica (solo si FUENTE)
                cloudSyncWriter?.EnqueueIfEnabled(sql, auditLogs, SendToCloud, connectionString);
            }
            catch (Exception ex)
            {
                // Audit failures are logged and swallowed, so the data change that triggered them
                // still reports its own result.
                AppLog.Log.Error(FormatRepositoryMessage("GenericRepository.BulkInsertAuditLogs: Error inserting audit logs") + FormatSqlExceptionDetail(ex), ex);
            }
        }

        /// <summary>
        /// Finds the attribute by its type name in any namespace, inherited ones included, and
        /// reads its Name property by reflection. For example, Name "Employees" yields [Employees].
        /// A missing attribute, Name property or name gives null, which every caller treats as "do
        /// nothing".
        /// </summary>
        private string GetTableName<T>() where T : class
        {
            var tableNameAttr = typeof(T).GetCustomAttributes(true)
                .FirstOrDefault(x => string.Equals(x.GetType().Name, "TableNameAttribute", StringComparison.Ordinal));

            if (tableNameAttr == null) return null;

            var nameProp = tableNameAttr.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
            if (nameProp == null) return null;

            var name = nameProp.GetValue(tableNameAttr) as string;
            return !string.IsNullOrEmpty(name) ? $"[{name}]" : null;
        }

        /// <summary>
        /// Order matters: a property with an attribute named KeyAttribute wins, then a property
        /// named exactly Id (case-sensitive). Without either, it returns null.
        /// </summary>
        private static PropertyInfo? GetKeyPropertyStatic(Type type)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Intentar detectar columna Id mediante atributo KeyAttribute (sin dependencias directas en este archivo).
            PropertyInfo? keyProp = null;
            try
            {
                keyProp = properties.FirstOrDefault(p =>
                    p.GetCustomAttributes(false).Any(a => string.Equals(a.GetType().Name, "KeyAttribute", StringComparison.Ordinal)));
            }
            catch
            {
                // ignore reflection-related issues for this heuristic
            }

            if (keyProp != null) return keyProp;

            // Fallback: primera propiedad llamada Id
            var idProp = properties.FirstOrDefault(p => string.Equals(p.Name, "Id", StringComparison.Ordinal));
            if (idProp != null) return idProp;

            return null;
        }

        /// <summary>
        /// Adds a schema rule after the static ones: a trailing "Dto" is removed from the type
        /// name, so EmployeeDto looks for IdEmployee, then IdEmployees. Only Get, Update, Delete
        /// and GetProperties use this extra rule.
        /// </summary>
        private PropertyInfo? GetKeyProperty<T>() where T : class
        {
            var type = typeof(T);
            var staticKey = GetKeyPropertyStatic(type);
            if (staticKey != null) return staticKey;

            // Estrategia adicional específica del esquema: Id{TypeName} o Id{TypeName}s
            string typeName = type.Name;
            if (typeName.EndsWith("Dto", StringComparison.Ordinal))
            {
                typeName = typeName.Substring(0, typeName.Length - 3);
            }
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, "Id" + typeName, StringComparison.Ordinal) || string.Equals(p.Name, "Id" + typeName + "s", StringComparison.Ordinal));
        }

        private static bool HasNotMappedAttribute(PropertyInfo property)
        {
            // Checks attribute data by type name only, so any attribute named NotMappedAttribute
            // counts, whatever its namespace.
            return property.GetCustomAttributesData()
                .Any(x => string.Equals(x.AttributeType.Name, "NotMappedAttribute", StringComparison.Ordinal));
        }

        private static bool IsDatabaseGenerated(PropertyInfo property)
        {
            // Identity and Computed columns are left out of INSERT and UPDATE so the database
            // supplies them. A column marked DatabaseGeneratedOption.None is still written.
            var attr = property.GetCustomAttribute<System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedAttribute>();
            if (attr == null) return false;
            return attr.DatabaseGeneratedOption == System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity ||
                   attr.DatabaseGeneratedOption == System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed;
        }

        /// <summary>
        /// Not cached: reflection runs on every call. With ignoreKey true, the key found by
        /// GetKeyProperty is removed so it can be used in the WHERE clause and kept out of the SET
        /// list.
        /// </summary>
        private IEnumerable<PropertyInfo> GetProperties<T>(bool ignoreKey) where T : class
        {
            var type = typeof(T);
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && !HasNotMappedAttribute(x) && !IsDatabaseGenerated(x))
                .ToList();

            if (ignoreKey)
            {
                var keyProperty = GetKeyProperty<T>();
                if (keyProperty != null)
                    properties = properties.Where(x => x != keyProperty).ToList();
            }

            return properties;
        }

        /// <summary>
        /// An exact, case-sensitive lookup of any public property. A NotMapped DeletedAt still
        /// switches reads and deletes to the soft-delete column deletedAt.
        /// </summary>
        private bool HasProperty<T>(string propertyName) where T : class
        {
            var type = typeof(T);
            return type.GetProperty(propertyName) != null;
        }

        private static PropertyInfo[] GetCachedProperties(Type type)
        {
            return PropertiesCache.GetOrAdd(type, t =>
                t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(x => x.CanRead)
                    .ToArray());
        }

        /// <summary>
        /// Versión optimizada usando cache de propiedades
        /// </summary>
        private static Dictionary<string, object[]>? GetDifferencesOptimized<T>(T oldObject, T newObject)
        {
            // Null on either side means nothing can be compared, so no changes are reported.
            if (oldObject == null || newObject == null)
                return null;

            var properties = GetCachedProperties(typeof(T));

            Dictionary<string, object[]>? changedProperties = null;

            foreach (var prop in properties)
            {
                var valorObjeto1 = prop.GetValue(oldObject);
                var valorObjeto2 = prop.GetValue(newObject);

                // Uses object.Equals, so boxed values compare by value but reference-type
                // properties such as collections compare by reference.
                if (!Equals(valorObjeto1, valorObjeto2))
                {
                    // Created on the first difference, so an update that changed nothing returns
                    // null rather than an empty dictionary. Each entry holds [old value, new
                    // value].
                    changedProperties ??= new Dictionary<string, object[]>();
                    changedProperties[prop.Name] = new object[] { valorObjeto1, valorObjeto2 };
                }
            }

            return changedProperties;
        }

        /// <summary>
        /// Ejecuta un comando SQL (INSERT, UPDATE, DELETE) con parámetros opcionales
        /// y retorna el número de filas afectadas.
        /// </summary>
        /// <param name="sql">Comando SQL a ejecutar</param>
        /// <param name="parameters">Parámetros opcionales para el comando SQL</param>
        /// <returns>Número de filas afectadas</returns>
        public int ExecuteCustom(string sql, object? parameters = null)
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString)) return 0;

                using (var connection = CreateConnection())
                {
                    return connection.Execute(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(FormatRepositoryMessage($"GenericRepository.ExecuteCustom: Error on execute command, {sql}") + FormatSqlExceptionDetail(ex), ex);
                return 0;
            }
        }

        #endregion
    }
}
