using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SystemAudit")]
    public class SystemAuditDto
    {
        [Key]
        public Guid IdSystemAudit { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime Date { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdSystemAuditType { get; set; }
        public Guid IdUsers { get; set; }
    }
}
