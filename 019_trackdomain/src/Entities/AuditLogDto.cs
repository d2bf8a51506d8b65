using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AuditLog")]
    public class AuditLogDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime ActionDate { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid RecordId { get; set; }
        public string SearchCriteria { get; set; }
        public string SearchResults { get; set; }
    }
}
