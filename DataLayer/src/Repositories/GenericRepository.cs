/*
 * Builds and runs CRUD SQL for entity types through Dapper, working out the table name, key and
 * columns by reflection, and opening a new SqlConnection for each call. Failures go to the log and
 * come back as default, empty, false, 0 or null, so callers see no exceptions. After a successful
 * write, Insert, Update, Delete and UpdateDeleteCustom can add AuditLog rows built from the
 * context properties (user, IP, app, browser, device). When SendToCloud is set, they also queue
 * the statement, with its values written in as literals, into SyncToServer. Set the context
 * properties before writing, because each audit row copies them at the moment of the write.
 */
using Dapper;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using System;
using System.Threading;
using Microsoft.ApplicationBlocks.Data;
using System.Data.Common;
using System.Collections;
using System.Text;
using System.Collections.Concurrent;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.Policy;

namespace DataLayer.Repositories
{
    public class GenericRepository : IRepositoryAuditContext
    {
        /// <summary>
        /// Only Get, GetAll, QueryScalar, QueryCustom, ExecuteCustom, QueryMultipleObjects and the
        /// UpdateDeleteCustom audit query pass this; the INSERT, UPDATE, DELETE and audit commands
        /// built here run with the provider's default timeout.
        /// </summary>
        private const int DefaultSelectCommandTimeoutSeconds = 600;

        // Cachê estático de propriedades por tipo — evita recalcular reflexão a cada chamada
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> PropertiesCache = new ConcurrentDictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// Readable public instance properties per type, computed once and shared by all instances;
        /// only GetDifferencesOptimized uses them, so the property set compared for audits never
        /// changes for a given type.
        /// </summary>
        private static PropertyInfo[] GetCachedProperties<T>()
        {
            return PropertiesCache.GetOrAdd(typeof(T), type =>
                type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(x => x.CanRead)
                    .ToArray());
        }
        
        private readonly string _connectionString;

        /// <summary>
        /// Audit context copied into every AuditLogDto this instance writes; IdEmployees takes
        /// AppIdentifiers.idEmployee as it stands when the repository is constructed, not when the
        /// write happens.
        /// </summary>
        public Guid IdEmployees { get; set; } = AppIdentifiers.idEmployee;
        public string IpAddress { get; set; } = string.Empty;
        public string App { get; set; } = string.Empty;
        public string BrowserInfo { get; set; } = string.Empty;
        public string DeviceInfo { get; set; } = string.Empty;
        /// <summary>
        /// Off by default; while false, CheckSendToCloud returns at once and nothing is queued to
        /// SyncToServer.
        /// </summary>
        public bool SendToCloud { get; set; } = false;

        public GenericRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Returned unopened: Dapper opens a closed connection for the command and closes it again,
        /// which is why no method here calls Open.
        /// </summary>
        private IDbConnection CreateConnection()
        {
            return new SqlConnection(_connectionString);
        }

        /// <summary>
        /// Returns the single value or row that Dapper maps to T; Dapper throws when the query
        /// yields more than one row, and that case, a missing connection string or any other error
        /// all give default(T), so a null or zero result can't be told apart from a failure.
        /// </summary>
        public T QueryScalar<T>(string sql, object parameters = null)
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return default(T);
                }

                using (IDbConnection connection = CreateConnection())
                {
                    return connection.QuerySingleOrDefault<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on query scalar, " + sql, e);
                return default(T);
            }
        }

        /// <summary>
        /// Looks for an attribute whose type name is exactly TableNameAttribute and reads its Name
        /// property by reflection, so any attribute class with that name works. Null here makes
        /// Get, GetAll, Insert, Update and Delete return their empty or false result without
        /// touching the database.
        /// </summary>
        private string GetTableName<T>() where T : class
        {
            var tableNameAttr = typeof(T)
                .GetCustomAttributes(true)
                .FirstOrDefault(a =>
                    string.Equals(a.GetType().Name, "TableNameAttribute", StringComparison.Ordinal));

            if (tableNameAttr == null)
            {
                return null;
            }

            var nameProperty = tableNameAttr.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
            if (nameProperty == null)
            {
                return null;
            }

            return nameProperty.GetValue(tableNameAttr) as string;
        }

        /// <summary>
        /// Picks the key column in a fixed order: a property marked with an attribute named
        /// KeyAttribute, then the naming conventions below, each tried only if the one before found
        /// nothing. Null means no key, and callers then refuse to run.
        /// </summary>
        private PropertyInfo GetKeyProperty<T>() where T : class
        {
            var type = typeof(T);
            PropertyInfo[] properties = type.GetProperties();
            PropertyInfo key = null;
            try
            {
                // Matching the attribute by type name rather than by type avoids binding to one
                // annotations assembly; the two catches cover that assembly failing to load while
                // its attributes are read, and leave key null so the conventions still run.
                key = properties.FirstOrDefault(p =>
                    p.GetCustomAttributes(false)
                    .Any(a => string.Equals(a.GetType().Name, "KeyAttribute", StringComparison.Ordinal)));
            }
            catch (System.IO.FileLoadException)
            {
                // Incompatibilidade de versão do Data Annotations — ignorar e tentar por convenção
            }
            catch (System.IO.FileNotFoundException)
            {
                // Assembly não encontrado — ignorar e tentar por convenção
            }

            if (key != null)
            {
                return key;
            }

            try
            {
                // Fallback por convenção Id/Pascal/snake_case
                var typeName = type.Name;
                // A Dto suffix is dropped before the name-based rules, so EmployeesDto is matched
                // as Employees.
                if (typeName.EndsWith("Dto", StringComparison.Ordinal))
                {
                    typeName = typeName.Substring(0, typeName.Length - 3);
                }

                var id = properties.FirstOrDefault(p => string.Equals(p.Name, "Id", StringComparison.Ordinal));
                if (id != null)
                {
                    return id;
                }

                // Snake case for the type, e.g. type Employees with property Employees_id; after
                // that, a lone property ending in _id wins, but two or more such properties fall
                // through because the choice would be ambiguous.
                var idSnakeForType = properties.FirstOrDefault(p => string.Equals(p.Name, typeName + "_id", StringComparison.Ordinal));
                if (idSnakeForType != null)
                {
                    return idSnakeForType;
                }

                var anySnakeId = properties.Where(p => p.Name.EndsWith("_id", StringComparison.Ordinal)).ToList();
                if (anySnakeId.Count == 1)
                {
                    return anySnakeId[0];
                }

                // Pascal case for the type, also with a trailing s: a class named Employee with a
                // property IdEmployees matches through the second test.
                var idForType = properties.FirstOrDefault(p =>
                    string.Equals(p.Name, "Id" + typeName, StringComparison.Ordinal) ||
                    string.Equals(p.Name, "Id" + typeName + "s", StringComparison.Ordinal));
                if (idForType != null)
                {
                    return idForType;
                }

                // Last resort: exactly one property shaped Id plus a capital letter. IdSchedule
                // alone matches, but IdSchedule together with IdEmployees gives two candidates, so
                // the method returns null.
                var anyPascalId = properties.Where(p => p.Name.StartsWith("Id", StringComparison.Ordinal) && p.Name.Length > 2 && char.IsUpper(p.Name[2])).ToList();
                if (anyPascalId.Count == 1)
                {
                    return anyPascalId[0];
                }

                return null;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error while resolving key property for " + type.FullName, ex);
                return null;
            }
        }

        /// <summary>
        /// Reads attribute metadata with GetCustomAttributesData, which doesn't construct the
        /// attribute, and matches by type name, so any NotMappedAttribute class excludes the
        /// property.
        /// </summary>
        private static bool HasNotMappedAttribute(PropertyInfo property)
        {
            return property.GetCustomAttributesData()
                .Any(a => string.Equals(a.AttributeType.Name, "NotMappedAttribute", StringComparison.Ordinal));
        }

        /// <summary>
        /// Public properties other than NotMapped ones become columns; Insert keeps the key so that
        /// callers supply it, while Update removes it from the SET list because it is used in the
        /// WHERE clause.
        /// </summary>
        private IEnumerable<PropertyInfo> GetProperties<T>(bool ignoreKey) where T : class
        {
            var properties = typeof(T).GetProperties()
                .Where(p => !HasNotMappedAttribute(p))
                .ToList();

            var keyProperty = GetKeyProperty<T>();
            if (ignoreKey && keyProperty != null)
            {
                properties = properties.Where(p => p != keyProperty).ToList();
            }

            return properties;
        }

        /// <summary>
        /// Case-sensitive check by name; a DeletedAt property is what switches Get, GetAll and
        /// Delete to soft-delete behaviour.
        /// </summary>
        private bool HasProperty<T>(string propertyName) where T : class
        {
            return typeof(T).GetProperty(propertyName) != null;
        }

        public T Get<T>(object id) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return default(T);
                }

                using (IDbConnection connection = CreateConnection())
                {
                    string table = GetTableName<T>();
                    PropertyInfo keyProperty = GetKeyProperty<T>();

                    if (string.IsNullOrEmpty(table) || keyProperty == null)
                    {
                        return default(T);
                    }

                    string filter = HasProperty<T>("DeletedAt") ? "deletedAt IS NULL AND " : "";
                    string sql = "SELECT * FROM " + table + " WHERE " + filter + keyProperty.Name + " = @Id";
                    return connection.QueryFirstOrDefault<T>(sql, new { Id = id }, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on get, " + id?.ToString(), e);
                return default(T);
            }
        }

        /// <summary>
        /// Returns every row of the table, filtered and ordered as asked. optionalFilter and
        /// orderBy are pasted into the SQL text as given, so each must already be valid SQL for
        /// this table.
        /// </summary>
        public IEnumerable<T> GetAll<T>(string orderBy = null, bool ascending = true, string optionalFilter = "") where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return Enumerable.Empty<T>();
                }

                using (IDbConnection connection = CreateConnection())
                {
                    string table = GetTableName<T>();
                    if (string.IsNullOrEmpty(table)) return Enumerable.Empty<T>();

                    // Constrói a condição WHERE de forma robusta
                    string whereCondition = "";

                    if (HasProperty<T>("DeletedAt"))
                    {
                        // Com soft delete: sempre começa com deletedAt IS NULL (exclui registros deletados)
                        whereCondition = "WHERE deletedAt IS NULL";

                        // Adiciona o filtro opcional se fornecido
                        if (!string.IsNullOrEmpty(optionalFilter))
                        {
                            // Avoids a doubled AND: both "AND active = 1" and "active = 1" become
                            // "WHERE deletedAt IS NULL AND active = 1".
                            whereCondition += optionalFilter.TrimStart().StartsWith("AND ", StringComparison.OrdinalIgnoreCase)
                                ? " " + optionalFilter
                                : " AND " + optionalFilter;
                        }
                    }
                    else
                    {
                        // Sem soft delete: usa o filtro opcional diretamente se fornecido
                        if (!string.IsNullOrEmpty(optionalFilter))
                        {
                            whereCondition = "WHERE " + optionalFilter.Trim();
                        }
                    }

                    string sql = "SELECT * FROM " + table + " " + whereCondition;

                    if (!string.IsNullOrEmpty(orderBy))
                    {
                        string direction = ascending ? "ASC" : "DESC";
                        sql += " ORDER BY " + orderBy + " " + direction;
                    }

                    var result = connection.Query<T>(sql, commandTimeout: DefaultSelectCommandTimeoutSeconds);

                    return result;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on get all", e);
                // A missing table name or connection string gives an empty sequence, but an
                // exception gives null, so callers must handle both.
                return null;
            }
        }

        /// <summary>
        /// Runs caller-written SQL with Dapper's parameter binding; like GetAll, it returns empty
        /// when there is no connection string and null on error.
        /// </summary>
        public IEnumerable<T> QueryCustom<T>(string sql, object parameters = null) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return Enumerable.Empty<T>();
                }

                using (IDbConnection connection = CreateConnection())
                {
                    return connection.Query<T>(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on query custom, " + sql, e);
                return null;
            }
        }

        /// <summary>
        /// Returns Dapper's affected-row count; 0 also means there was no connection string or the
        /// command failed, so those cases look the same as a statement that matched no rows.
        /// </summary>
        public int ExecuteCustom(string sql, object parameters = null)
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return 0;
                }

                using (IDbConnection connection = CreateConnection())
                {
                    return connection.Execute(sql, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on execute command, " + sql, e);
                return 0;
            }
        }

        /// <summary>
        /// Dapper multi-mapping: each row is cut into one object per entry of types at every column
        /// named splitOn (Id by default), and map receives those objects in the same order to build
        /// one result.
        /// </summary>
        public IEnumerable<TResult> QueryMultipleObjects<TResult>(string sql, Type[] types, Func<object[], TResult> map, object parameters = null, string splitOn = "Id")
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return Enumerable.Empty<TResult>();
                }

                using (IDbConnection connection = CreateConnection())
                {
                    return connection.Query(sql, types, objects => map(objects), parameters, splitOn: splitOn, commandTimeout: DefaultSelectCommandTimeoutSeconds);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on query multiple objects, " + sql, e);
                return null;
            }
        }

        public bool Insert<T>(T entity) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return false;
                }

                using (IDbConnection connection = CreateConnection())
                {
                    string table = GetTableName<T>();
                    IEnumerable<PropertyInfo> properties = GetProperties<T>(false);

                    if (string.IsNullOrEmpty(table) || !properties.Any())
                    {
                        return false;
                    }

                    // Constrói os nomes das colunas com colchetes
                    var columnNames = string.Join(", ", properties.Select(p => $"[{p.Name}]"));

                    // Constrói os parâmetros corretamente
                    var columnParameters = string.Join(", ", properties.Select(p => $"@{p.Name}"));

                    string sql = "INSERT INTO " + table + " (" + columnNames + ") VALUES (" + columnParameters + ")";
                    // The entity is the parameter object, so Dapper binds each @Name to the
                    // property of the same name.
                    bool exec = connection.Execute(sql, entity) > 0;

                    if (exec)
                        CheckSendToCloud(sql, entity);

                    // Audits only when the key value is a Guid and the table isn't AuditLog
                    // itself. Unlike Delete and UpdateDeleteCustom, this audit is written even
                    // when App is Service.
                    if (exec && table != "AuditLog" && GetKeyProperty<T>()?.GetValue(entity) is Guid id)
                    {
                        var audit = new AuditLogDto
                        {
                            IdEmployees = this.IdEmployees,
                            IpAddress = this.IpAddress,
                            TableName = table,
                            RecordId = id,
                            Action = "Insert",
                            ActionDate = DateTime.Now,
                            NewValues = JsonConvert.SerializeObject(entity),
                            App = this.App,
                            Browser = this.BrowserInfo,
                            Device = this.DeviceInfo
                        };
                        LogAudit(audit, connection);
                    }

                    return exec;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on insert, " + JsonConvert.SerializeObject(entity), e);
                return false;
            }
        }

        /// <summary>
        /// Writes every non-key mapped property of the entity and matches the row by key. It reads
        /// the stored row first so that the audit can record what changed.
        /// </summary>
        public bool Update<T>(T entity) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return false;
                }

                using (IDbConnection connection = CreateConnection())
                {
                    string table = GetTableName<T>();
                    PropertyInfo keyProperty = GetKeyProperty<T>();
                    IEnumerable<PropertyInfo> properties = GetProperties<T>(true);

                    if (string.IsNullOrEmpty(table) || keyProperty == null || !properties.Any())
                    {
                        return false;
                    }

                    var setClause = string.Join(", ", properties.Select(p => $"[{p.Name}] = @{p.Name}"));

                    string sql = "UPDATE " + table + " SET " + setClause + " WHERE [" + keyProperty.Name + "] = @" + keyProperty.Name;
                    // The old row is read on its own connection before the UPDATE runs; if it is
                    // soft-deleted or missing, oldObject is null, the diff is null and no audit
                    // row is written even though the update succeeded.
                    object id = keyProperty.GetValue(entity);

                    // Buscar registro anterior no banco para comparação
                    var oldObject = this.Get<T>(id);

                    bool exec = connection.Execute(sql, entity) > 0;

                    if (exec)
                        CheckSendToCloud(sql, entity);

                    if (exec)
                    {
                        // The audit holds only the changed properties, as name → [old, new] in
                        // OldValues, and NewValues stays null. An update that changes nothing
                        // writes no audit row.
                        var diff = GetDifferencesOptimized<T>(oldObject, entity);
                        if (diff != null)
                        {
                            var audit = new AuditLogDto
                            {
                                IdEmployees = this.IdEmployees,
                                IpAddress = this.IpAddress,
                                TableName = table,
                                RecordId = (Guid)id,
                                Action = "Update",
                                ActionDate = DateTime.Now,
                                OldValues = JsonConvert.SerializeObject(diff),
                                NewValues = null,
                                App = this.App,
                                Browser = this.BrowserInfo,
                                Device = this.DeviceInfo
                            };
                            LogAudit(audit, connection);
                        }
                    }

                    return exec;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on update, " + JsonConvert.SerializeObject(entity), e);
                return false;
            }
        }

        /// <summary>
        /// The row is matched by id in the column named by customKeyProperty, or by the key
        /// property when that is empty. A key property must still resolve, or nothing is deleted.
        /// </summary>
        public bool Delete<T>(Guid id, string customKeyProperty = null) where T : class
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return false;
                }

                using (IDbConnection connection = CreateConnection())
                {
                    string table = GetTableName<T>();
                    PropertyInfo keyProperty = GetKeyProperty<T>();

                    // customKeyProperty is pasted into the SQL as a column name, while the audit
                    // snapshot below is still read with Get, which looks the id up in the key
                    // column.
                    if (string.IsNullOrEmpty(table) || keyProperty == null) return false;

                    // Usar propriedade customizada se fornecida, caso contrário usar a chave primária
                    string keyPropertyName = !string.IsNullOrEmpty(customKeyProperty) ? customKeyProperty : keyProperty.Name;

                    // Buscar registro antes de deletar para auditoria
                    var oldObject = this.Get<T>(id);

                    bool exec;
                    // Types with DeletedAt are soft-deleted by stamping deletedAt with the current
                    // time; other types get a real DELETE.
                    if (HasProperty<T>("DeletedAt"))
                    {
                        string sql = "UPDATE " + table + " SET deletedAt = @DeletedAt WHERE " + keyPropertyName + " = @Id";
                        exec = connection.Execute(sql, new { Id = id, DeletedAt = DateTime.Now }) > 0;

                        if (exec)
                            CheckSendToCloud(sql, new { Id = id, DeletedAt = DateTime.Now });
                    }
                    else
                    {
                        string sql = "DELETE FROM " + table + " WHERE " + keyPropertyName + " = @Id";
                        exec = connection.Execute(sql, new { Id = id }) > 0;

                        if (exec)
                            CheckSendToCloud(sql, new { Id = id });
                    }

                    // Registrar auditoria se a exclusão foi bem sucedida
                    if (exec && App != "Service")
                    {
                        // Written only when App isn't Service; OldValues serializes the row read
                        // before the delete, or "null" when Get found nothing.
                        var audit = new AuditLogDto
                        {
                            IdEmployees = this.IdEmployees,
                            IpAddress = this.IpAddress,
                            TableName = table,
                            RecordId = id,
                            Action = "Delete",
                            ActionDate = DateTime.Now,
                            OldValues = JsonConvert.SerializeObject(oldObject),
                            App = this.App,
                            Browser = this.BrowserInfo,
                            Device = this.DeviceInfo
                        };
                        LogAudit(audit, connection);
                    }

                    return exec;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error(MethodBase.GetCurrentMethod().Name + ": Error on delete, " + id.ToString(), e);
                return false;
            }
        }

        // Helper method para obter valores dinâmicos da primeira coluna
        private Guid GetDynamicValue(dynamic obj, string propertyName)
        {
            // Dapper's untyped rows implement IDictionary<string, object>, so the column is read
            // by name. A missing column gives Guid.Empty; a value present but not a Guid makes the
            // cast throw.
            IDictionary<string, object> dynObj = obj;
            return dynObj.ContainsKey(propertyName) ? (Guid)dynObj[propertyName] : Guid.Empty;
        }

        /// <summary>
        /// Runs caller SQL and, if sqlAudit, idColumn and tableName are all given, first captures
        /// the rows it will affect so that each one gets a Delete audit row, or an Update row when
        /// update is true.
        /// </summary>
        public bool UpdateDeleteCustom(string sql, string idColumn = "", string tableName = "", string sqlAudit = "", object parameters = null, bool update = false)
        {
            try
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    return false;
                }

                using (IDbConnection connection = CreateConnection())
                {
                    // Se uma SQL de auditoria foi fornecida, executar ela primeiro para capturar os registros
                    List<dynamic> affectedRecords = new List<dynamic>();
                    // The audit query must run before sql because afterwards deleted rows are gone
                    // or soft-deleted; it receives the same parameters object, so it can use the
                    // same parameter names.
                    if (!string.IsNullOrEmpty(sqlAudit) && !string.IsNullOrEmpty(idColumn) && !string.IsNullOrEmpty(tableName))
                    {
                        affectedRecords = connection.Query(sqlAudit, parameters, commandTimeout: DefaultSelectCommandTimeoutSeconds).ToList();
                    }

                    // Compared with >= 0 rather than > 0, so a statement matching no rows still
                    // counts as success; the result is false only on exception or a missing
                    // connection string.
                    bool exec = connection.Execute(sql, parameters) >= 0;

                    if (exec)
                        CheckSendToCloud(sql, parameters);
                    
                    // All captured rows are written in one Dapper call; for both updates and
                    // deletes OldValues holds the row as it was before sql ran.
                    if (exec && affectedRecords.Count > 0 && App != "Service")
                    {
                        var auditLogs = affectedRecords.Select(oldValue => new AuditLogDto
                        {
                            IdEmployees = this.IdEmployees,
                            IpAddress = this.IpAddress,
                            TableName = tableName,
                            RecordId = GetDynamicValue(oldValue, idColumn),
                            Action = update ? "Update" : "Delete",
                            ActionDate = DateTime.Now,
                            OldValues = JsonConvert.SerializeObject(oldValue),
                            App = this.App,
                            Browser = this.BrowserInfo,
                            Device = this.DeviceInfo
                        }).ToList();

                        BulkInsertAuditLogs(auditLogs, connection);
                    }

                    return exec;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error($"{MethodBase.GetCurrentMethod().Name}: Error on custom query, {sql}", e);
                return false;
            }
        }

        /// <summary>
        /// WorkResume and WorkResumeExtraHours are never audited, whatever their case, and any
        /// error is logged and swallowed so a failed audit never changes the caller's result.
        /// </summary>
        private void LogAudit(AuditLogDto auditLog, IDbConnection connection)
        {
            try
            {
                if (auditLog.TableName.ToLower() == "workresume"
                    || auditLog.TableName.ToLower() == "workresumeextrahours")
                {
                    return;
                }

                var sql = @"
                INSERT INTO AuditLog 
                (id, idEmployees, app, ipAddress, tableName, recordId, action, actionDate, oldValues, newValues, operationType, operationResult, pageName, browser, device, searchCriteria, searchResults)
                VALUES 
                (@Id, @IdEmployees, @App, @IpAddress, @TableName, @RecordId, @Action, @ActionDate, @OldValues, @NewValues, @OperationType, @OperationResult, @PageName, @Browser, @Device, @SearchCriteria, @SearchResults)";
                bool exec = connection.Execute(sql, auditLog) > 0;

                if (exec)
                    CheckSendToCloud(sql, auditLog);
            }
            catch (Exception e)
            {
                AppLog.Log.Error($"Erro LogAudit: {MethodBase.GetCurrentMethod().Name}, message: {e.Message}", e);
            }
        }

        /// <summary>
        /// Passing the list as the parameter makes Dapper run the INSERT once per item.
        /// </summary>
        private void BulkInsertAuditLogs(List<AuditLogDto> auditLogs, IDbConnection connection)
        {
            try
            {
                var sql = @"
                    INSERT INTO AuditLog 
                    (id, idEmployees, app, ipAddress, tableName, recordId, action, actionDate, oldValues, newValues, operationType, operationResult, pageName, browser, device, searchCriteria, searchResults)
                    VALUES 
                    (@Id, @IdEmployees, @App, @IpAddress, @TableName, @RecordId, @Action, @ActionDate, @OldValues, @NewValues, @OperationType, @OperationResult, @PageName, @Browser, @Device, @SearchCriteria, @SearchResults)";
                bool exec = connection.Execute(sql, auditLogs) > 0;

                // The List itself goes to CheckSendToCloud. Its readable properties are Capacity
                // and Count, so @Id and the other placeholders stay in the text, the "(@" check
                // sees them and nothing is queued.
                if (exec)
                    CheckSendToCloud(sql, auditLogs);
            }
            catch (Exception e)
            {
                AppLog.Log.Error($"Erro BulkInsertAuditLogs: {MethodBase.GetCurrentMethod().Name}, message: {e.Message}", e);
            }
        }

        /// <summary>
        /// Queues a write for later upload: the SQL with values inlined, base64-encoded, goes as a
        /// new SyncToServer row with state 0. Errors are logged only, so a write that already
        /// succeeded still reports success.
        /// </summary>
        private void CheckSendToCloud(string strSql, object parameters)
        {
            try
            {
                if (SendToCloud)
                {
                    // Every queued statement is delayed by 100 ms on the calling thread before the
                    // SyncToServer row is written.
                    Thread.Sleep(100);

                    // A substring test on the upper-cased text, so any statement containing one of
                    // these words anywhere qualifies.
                    if (strSql.ToUpper().Contains("INSERT") || strSql.ToUpper().Contains("UPDATE") || strSql.ToUpper().Contains("DELETE"))
                    {
                        string rawSqlInsecure = ReplaceParametersWithValues(strSql, parameters);

                        // prevent unsupported queries
                        if (rawSqlInsecure.Contains("(@"))
                        {
                            // Any placeholder still written as "(@Name" after substitution means
                            // the values couldn't all be inlined, and the statement is dropped
                            // rather than queued half-bound.
                            return;
                        }

                        // The timestamps are bound as yyyy-MM-dd text, and SET DATEFORMAT ymd
                        // makes the server read that text as year, month, day whatever the session
                        // language.
                        string insertQuery = @"SET DATEFORMAT ymd;
                               INSERT INTO [SyncToServer] ([oid],[query],[crt_at],[upl_at],[state]) 
                               VALUES (@Oid, @Query, @CreatedAt, @UpdatedAt, 0)";

                        // Stored as UTF-8 base64, so the query column holds the statement's quotes
                        // and literals without further escaping.
                        string query = Base64Encode(rawSqlInsecure);

                        using (IDbConnection connection = CreateConnection())
                        {
                            connection.Execute(insertQuery, new
                            {
                                Oid = Guid.NewGuid(),
                                Query = query,
                                CreatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                UpdatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                            });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("SendToCloud: error while queuing sync query", e);
            }
        }

        private string ReplaceParametersWithValues(string query, object parameters)
        {
            try
            {
                // Dictionary parameters such as Dapper's DynamicParameters aren't handled here,
                // because only the object's CLR properties are read.
                if (parameters == null)
                    return query;

                // Converte os parâmetros em um dicionário para facilitar a substituição
                var paramDict = parameters.GetType()
                                          .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                          .Where(p => p.GetIndexParameters().Length == 0 && !HasNotMappedAttribute(p))
                                          .ToDictionary(p => p.Name, p => p.GetValue(parameters));

                // Itera sobre os parâmetros e aplica REGEX apenas para substituir parâmetros inteiros
                foreach (var kvp in paramDict)
                {
                    try
                    {
                        var value = kvp.Value;
                        string replacement;

                        // Literal forms: NULL; DateTime quoted as yyyy-MM-dd HH:mm:ss.fff; enums
                        // as their int value; strings and Guids quoted with each ' doubled, so
                        // O'Neil becomes 'O''Neil'; bools 1 or 0; float, double and decimal with
                        // an invariant decimal point.
                        if (value == null)
                        {
                            replacement = "NULL";
                        }
                        else if (value is DateTime valor)
                        {
                            replacement = "'" + valor.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                        }
                        else if (value.GetType().IsEnum)
                        {
                            // format enum as number
                            replacement = Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
                        }
                        else if (value is string || value is Guid)
                        {
                            replacement = $"'{value.ToString().Replace("'", "''")}'";
                        }
                        else if (value is bool flag)
                        {
                            replacement = flag ? "1" : "0";
                        }
                        else if (value is float || value is double || value is decimal)
                        {
                            replacement = Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Other types use their own ToString, e.g. an int 42 gives 42.
                            replacement = value.ToString();
                        }

                        // Regex para evitar substituir parcialmente parâmetros maiores
                        string pattern = $@"\B@{kvp.Key}\b";

                        // \B@ needs a non-word character or the start before @, and \b stops a key
                        // matching the front of a longer name: for key Id, "@IdEmployees" has E
                        // after "@Id", so there is no boundary and it is left alone. Doubling $
                        // keeps the value from being read as a regex group reference.
                        query = Regex.Replace(query, pattern, replacement.Replace("$", "$$"));
                    }
                    catch (Exception innerEx)
                    {
                        AppLog.Log.Error("Erro ao processar parâmetro: " + kvp.Key, innerEx);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Erro em ReplaceParametersWithValues", ex);
            }

            return query;
        }

        /// <summary>
        /// UTF-8 bytes, then standard base64; e.g. "SET" becomes "U0VU".
        /// </summary>
        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Compares every readable property with object.Equals and returns name → [old, new] for
        /// those that differ. It returns null when either side is null or nothing differs, and
        /// Update treats null as "don't audit".
        /// </summary>
        private static Dictionary<string, object[]> GetDifferencesOptimized<T>(T oldObject, T newObject)
        {
            if (oldObject == null || newObject == null) return null;

            // Usa cache para evitar recalcular reflexão a cada chamada
            PropertyInfo[] properties = GetCachedProperties<T>();
            Dictionary<string, object[]> diff = null;

            foreach (var prop in properties)
            {
                object val1 = prop.GetValue(oldObject);
                object val2 = prop.GetValue(newObject);

                // Static Equals treats two nulls as equal and uses the value's own Equals, so
                // boxed values such as Guids and DateTimes compare by value, while reference types
                // without their own Equals compare by reference.
                if (Equals(val1, val2))
                    continue;

                if (diff == null)
                {
                    diff = new Dictionary<string, object[]>();
                }

                diff[prop.Name] = new object[] { val1, val2 };
            }

            return diff;
        }
    }
}
