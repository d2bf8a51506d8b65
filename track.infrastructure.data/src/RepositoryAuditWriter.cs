/*
 * Records one row in the AuditLog table for each insert, update or delete that a repository
 * reports, using the caller's open connection. Each Write method first strips T-SQL brackets from
 * the table name and asks ShouldSkip whether to record. It then builds the shared fields with
 * CreateBase, adds the record id and a JSON snapshot, and runs one parameterized INSERT through
 * Dapper. Skip decisions are cached in a static dictionary keyed by table name and App value,
 * which every instance shares. Any exception inside a Write method is logged and not rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using Dapper;
using Newtonsoft.Json;
using track.application.Interfaces;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Auditoria de repositório SQL (formato de <see cref="AuditLogDto"/>).
    /// Registra apenas quando <see cref="IRepositoryAuditContext.App"/> não é Service.
    /// </summary>
    public sealed class RepositoryAuditWriter : IRepositoryAuditWriter
    {
        /// <summary>
        /// Per-table and per-App skip decision, shared by every instance and thread. The first call
        /// for a table and App value fixes its result for the process lifetime.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> SkipTableCache =
            new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Remove colchetes T-SQL (ex.: [AuditLog]) para o nome físico na tabela AuditLog.
        /// </summary>
        internal static string NormalizeTableNameForAuditLog(string tableName)
        {
            // Every null, empty or whitespace-only input returns an empty string, which
            // ShouldSkipTableName then treats as a table not to audit.
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return string.IsNullOrEmpty(tableName) ? string.Empty : tableName.Trim();
            }

            var t = tableName.Trim();
            // The loop removes repeated outer bracket pairs and trims between passes. For example,
            // " [[AuditLog]] " becomes "[[AuditLog]]", then "[AuditLog]", then "AuditLog". A name
            // such as "dbo.[X]" is left unchanged because its first character is not '['.
            while (t.Length >= 2 && t[0] == '[' && t[t.Length - 1] == ']')
            {
                t = t.Substring(1, t.Length - 2).Trim();
            }

            return t;
        }

        public void WriteInsert(IDbConnection connection, string tableName, Guid recordId, object entity, IRepositoryAuditContext auditContext)
        {
            try
            {
                // Normalizing first means a bracketed "[AuditLog]" still matches the skip list,
                // and the cache key and the stored TableName use the same form.
                tableName = NormalizeTableNameForAuditLog(tableName);
                if (ShouldSkip(tableName, auditContext))
                    return;

                var auditLog = CreateBase(tableName, "Insert", auditContext);
                auditLog.RecordId = recordId;
                // Inserts store the whole entity as NewValues and leave OldValues unset.
                auditLog.NewValues = JsonConvert.SerializeObject(entity);
                InsertAuditLog(connection, auditLog);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("RepositoryAuditWriter.WriteInsert", ex);
            }
        }

        public void WriteUpdate(IDbConnection connection, string tableName, Guid recordId, Dictionary<string, object[]> differences, IRepositoryAuditContext auditContext)
        {
            try
            {
                tableName = NormalizeTableNameForAuditLog(tableName);
                if (ShouldSkip(tableName, auditContext))
                    return;
                // This check runs after the skip check, so an update with no differences writes
                // nothing at all.
                if (differences == null || differences.Count == 0)
                    return;

                var auditLog = CreateBase(tableName, "Update", auditContext);
                auditLog.RecordId = recordId;
                // The differences dictionary goes into OldValues, and NewValues stays unset for
                // updates.
                auditLog.OldValues = JsonConvert.SerializeObject(differences);
                InsertAuditLog(connection, auditLog);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("RepositoryAuditWriter.WriteUpdate", ex);
            }
        }

        public void WriteDelete(IDbConnection connection, string tableName, Guid recordId, object oldEntity, IRepositoryAuditContext auditContext)
        {
            try
            {
                tableName = NormalizeTableNameForAuditLog(tableName);
                if (ShouldSkip(tableName, auditContext))
                    return;

                var auditLog = CreateBase(tableName, "Delete", auditContext);
                auditLog.RecordId = recordId;
                // Deletes store the entity's prior state in OldValues.
                auditLog.OldValues = JsonConvert.SerializeObject(oldEntity);
                InsertAuditLog(connection, auditLog);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("RepositoryAuditWriter.WriteDelete", ex);
            }
        }

        internal static bool ShouldSkipTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return true;

            // This is a fixed, case-insensitive list, and the audit table itself is on it. Any
            // name on the list is skipped whatever App is.
            return string.Equals(tableName, "AuditLog", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(tableName, "SystemAudit", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(tableName, "workresume", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(tableName, "workresumeextrahours", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(tableName, "Statistics", StringComparison.OrdinalIgnoreCase);
        }

        private static bool ShouldSkip(string tableName, IRepositoryAuditContext auditContext)
        {
            if (ShouldSkipTableName(tableName))
                return true;

            // The key joins the name and App, for example "Employees|Service". A null context
            // gives "Employees|". The dictionary's comparer ignores case, so "employees|SERVICE"
            // hits the same entry.
            var cacheKey = tableName + "|" + (auditContext != null ? auditContext.App : string.Empty);
            if (SkipTableCache.TryGetValue(cacheKey, out var cached))
                return cached;

            // The result depends only on App: a row is skipped when App equals "Service" ignoring
            // case, and a null context is always recorded. If two threads race, TryAdd keeps the
            // first value, and both threads compute the same one.
            var skip = auditContext != null && string.Equals(auditContext.App, "Service", StringComparison.OrdinalIgnoreCase);
            SkipTableCache.TryAdd(cacheKey, skip);
            return skip;
        }

        private static AuditLogDto CreateBase(string tableName, string action, IRepositoryAuditContext auditContext)
        {
            // With a null context, IdEmployees is Guid.Empty and the text fields are empty
            // strings. ActionDate uses local time, not UTC.
            return new AuditLogDto
            {
                Id = Guid.NewGuid(),
                IdEmployees = auditContext != null ? auditContext.IdEmployees : Guid.Empty,
                IpAddress = auditContext != null ? auditContext.IpAddress : string.Empty,
                App = auditContext != null ? auditContext.App : string.Empty,
                Browser = auditContext != null ? auditContext.BrowserInfo : string.Empty,
                Device = auditContext != null ? auditContext.DeviceInfo : string.Empty,
                TableName = tableName,
                Action = action,
                ActionDate = DateTime.Now
            };
        }

        private static void InsertAuditLog(IDbConnection connection, AuditLogDto auditLog)
        {
            // Dapper binds each @Name to the DTO property of the same name. Columns this class
            // never sets, such as OperationType or PageName, get whatever those properties hold by
            // default. The connection belongs to the caller and is not disposed here.
            connection.Execute(
                @"
INSERT INTO AuditLog
(id, idEmployees, app, ipAddress, tableName, recordId, action, actionDate, oldValues, newValues, operationType, operationResult, pageName, browser, device, searchCriteria, searchResults)
VALUES
(@Id, @IdEmployees, @App, @IpAddress, @TableName, @RecordId, @Action, @ActionDate, @OldValues, @NewValues, @OperationType, @OperationResult, @PageName, @Browser, @Device, @SearchCriteria, @SearchResults)",
                auditLog);
        }
    }
}
