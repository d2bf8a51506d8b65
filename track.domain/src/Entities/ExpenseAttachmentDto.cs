using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ExpenseAttachment")]
    public class ExpenseAttachmentDto
    {
        [Key]
        public Guid Id { get; set; }
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public Guid IdExpenses { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
    }
}
