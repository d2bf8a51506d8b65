using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Profile")]
    public class ProfileDto
    {
        [Key]
        public Guid IdProfile { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        /// <summary>A plan built on the page and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string Name { get; set; }
        public string WorkType { get; set; }
    }
}
