/*
 * Row of EmailTemplates: a named subject and HTML body, with template type text and an active
 * flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmailTemplates")]
    public class EmailTemplateDto
    {
        /// <summary>
        /// IdEmailTemplates is the key. IdEmailTemplate, one letter shorter, is a separate stored
        /// Guid.
        /// </summary>
        [Key]
        public Guid IdEmailTemplates { get; set; }
        public string BodyHtml { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmailTemplate { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public string TemplateType { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
