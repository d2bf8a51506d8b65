using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("WarningsDocuments")]
    public class WarningDocumentDto
    {
        [Key]
        public Guid IdWarningsDocuments { get; set; }
        public DateTime? DeletedAt { get; set; }
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public Guid IdWarnings { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsEdited { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
    }
}
