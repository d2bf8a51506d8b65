using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MaterialRequest")]
    public class MaterialRequestDto
    {
        [Key]
        public Guid IdMaterialRequest { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid? IdMaterialRequestOptions { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string Quantity { get; set; }
        public string Size { get; set; }
        public int Status { get; set; }
    }
}
