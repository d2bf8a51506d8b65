using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmailTemplates")]
    public class EmailTemplateDto
    {
        [Key]
        public Guid IdEmailTemplates { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmailTemplate { get; set; }
        public bool IsActive { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
