using System;
using System.Collections.Generic;
using System.Data;
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Writes the audit rows of the generic repository's inserts, updates and deletes, on the
    /// connection of the change itself.
    /// </summary>
    public interface IRepositoryAuditWriter
    {
        void WriteInsert(IDbConnection connection, string tableName, Guid recordId, object entity, IRepositoryAuditContext auditContext);

        /// <summary>
        /// differences maps each changed column to its old and new value.
        /// </summary>
        void WriteUpdate(IDbConnection connection, string tableName, Guid recordId, Dictionary<string, object[]> differences, IRepositoryAuditContext auditContext);

        void WriteDelete(IDbConnection connection, string tableName, Guid recordId, object oldEntity, IRepositoryAuditContext auditContext);
    }
}
