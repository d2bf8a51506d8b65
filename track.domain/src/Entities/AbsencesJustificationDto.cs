using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AbsencesJustification")]
    public class AbsencesJustificationDto
    {
        [Key]
        public Guid IdAbsencesJustification { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdAbsences { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public byte[] JustificationBytes { get; set; }
        public string JustificationName { get; set; }
    }
}
