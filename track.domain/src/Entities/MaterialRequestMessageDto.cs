using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MaterialRequestMessages")]
    public class MaterialRequestMessageDto
    {
        public Guid IdEmployees { get; set; }
        public Guid IdMaterialRequest { get; set; }
        /// <summary>A row added on the page and not yet saved; not stored (the table has no such column).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string Message { get; set; }
    }
}
