/*
 * Reads email templates through GenericRepository's filter and ordering helpers, and deactivates
 * competing active templates of a type with a raw UPDATE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class EmailTemplateRepository(GenericRepository repository) : IEmailTemplateRepository
    {
        private readonly GenericRepository _repository = repository;

        public EmailTemplateDto GetActiveByType(string templateType)
        {
            // A null or blank type returns null without querying.
            if (string.IsNullOrWhiteSpace(templateType))
            {
                return null;
            }

            // Matches the type and IsActive true; if several templates are active, the one with
            // the latest UpdatedAt wins.
            return _repository.GetByFilters<EmailTemplateDto>(
                    new[] { CrudFilter.Equal("TemplateType", templateType),
                    CrudFilter.Equal("IsActive", true) },
                    CrudOrderBy.Desc("UpdatedAt"))
                .FirstOrDefault();
        }

        public IReadOnlyList<EmailTemplateDto> GetAll()
        {
            return _repository.GetAll<EmailTemplateDto>(CrudOrderBy.Ascending("Name")).ToList();
        }

        public void DeactivateOthersOfType(string templateType, Guid exceptId)
        {
            // Nothing is changed for a blank type, or for types where EmailTemplateTypes allows
            // several active templates.
            if (string.IsNullOrWhiteSpace(templateType) || EmailTemplateTypes.AllowsMultipleActive(templateType))
            {
                return;
            }

            // Deactivates every other active, non-deleted template of the type, stamping updatedAt
            // with the database server's GETDATE(); the template with exceptId is left as it is.
            var sql = @"
            UPDATE dbo.EmailTemplates
            SET isActive = 0,
                updatedAt = GETDATE()
            WHERE templateType = @TemplateType
              AND idEmailTemplate <> @ExceptId
              AND isActive = 1
              AND deletedAt IS NULL";

            // The affected row count is discarded, so the caller cannot tell whether anything was
            // deactivated.
            _repository.ExecuteCustom(sql, new { TemplateType = templateType, ExceptId = exceptId });
        }
    }
}
