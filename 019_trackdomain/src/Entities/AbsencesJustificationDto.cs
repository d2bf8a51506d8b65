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
        public bool IsNew { get; set; }
        public byte[] JustificationBytes { get; set; }
        public string JustificationName { get; set; }
    }
}
