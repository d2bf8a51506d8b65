using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Groups")]
    public class GroupDto
    {
        [Key]
        public Guid IdGroups { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool Enable { get; set; }
        public Guid IdResp { get; set; }
    }
}
