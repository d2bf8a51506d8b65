/*
 * Declares e-mail template access: the active template of one type, all templates, and
 * deactivation of every template of a type except the given id.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IEmailTemplateRepository
    {
        EmailTemplateDto GetActiveByType(string templateType);
        IReadOnlyList<EmailTemplateDto> GetAll();
        void DeactivateOthersOfType(string templateType, Guid exceptId);
    }
}
