/*
 * Reads export configuration: one export model chosen by group, entity type and output format, and
 * the ordered field list of a model together with its catalog data. Both methods send SQL Server
 * text through GenericRepository.QueryCustom and skip soft-deleted rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ExportModelRepository : IExportModelRepository
    {
        private readonly GenericRepository _repository;

        public ExportModelRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// An empty group id or a blank entity type or output format returns null without querying.
        /// Otherwise TOP 1 with createdAt DESC picks the newest matching model, and FirstOrDefault
        /// gives null when none matches.
        /// </summary>
        public ExportModelDto GetExportModelDto(Guid idExportModelGroup, string entityType, string outputFormat)
        {
            if (idExportModelGroup == Guid.Empty)
                return null;

            if (string.IsNullOrWhiteSpace(entityType))
                return null;

            if (string.IsNullOrWhiteSpace(outputFormat))
                return null;

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT TOP 1 *
                FROM ExportModel
                WHERE deletedAt IS NULL
                AND idExportModelGroup = '{idExportModelGroup}'
                AND entityType = @EntityType
                AND outputFormat = @OutputFormat
                ORDER BY createdAt DESC;";

            // The values are trimmed before binding, so " csv " matches a stored "csv".
            return _repository.QueryCustom<ExportModelDto>(query, new { EntityType = entityType.Trim(), OutputFormat = outputFormat.Trim() }).FirstOrDefault();
        }

        /// <summary>
        /// With onlyActive true, the default, only fields with isActive = 1 are returned; with
        /// false, inactive fields are returned as well. A field is left out when it or its catalog
        /// entry is soft-deleted, and rows come back in fieldOrder.
        /// </summary>
        public List<ExportModelFieldDto> GetExportModelFieldWithCatalogDtoByModel(Guid idExportModel, bool onlyActive = true)
        {
            string filtroAtivo = onlyActive
                ? " AND emf.isActive = 1"
                : string.Empty;

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT emf.*,
                       c.fieldKey AS FieldKey,
                       c.entityType AS EntityType,
                       c.dataType AS DataType
                FROM ExportModelField emf
                INNER JOIN ExportFieldCatalog c ON c.id = emf.idExportFieldCatalog
                WHERE emf.deletedAt IS NULL
                  AND c.deletedAt IS NULL
                  AND emf.idExportModel = '{idExportModel}'{filtroAtivo}
                ORDER BY emf.fieldOrder ASC;";

            return _repository.QueryCustom<ExportModelFieldDto>(query, null).ToList();
        }
    }
}
