/*
 * Holds one Groups row keyed by IdGroups. It has a code, name and description, an Enable flag, an
 * IdResp reference, daily and weekly entry counts, and a nullable deletion time.
 */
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
        public string Code { get; set; }
        public int DaillyEntries { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        public Guid IdResp { get; set; }
        public string Name { get; set; }
        public int WeekEntries { get; set; }
    }
}
