using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MaterialRequestFiles")]
    public class MaterialRequestFileDto
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public Guid IdMaterialRequest { get; set; }
        [Key]
        public Guid IdMaterialRequestFiles { get; set; }
        /// <summary>A row added on the page and not yet saved; not stored (the table has no such column).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
    }
}
