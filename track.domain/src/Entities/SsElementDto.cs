using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SSElement")]
    public class SsElementDto
    {
        public Guid IdSchedule { get; set; }
        public Guid IdScheduleSequence { get; set; }
        [Key]
        public Guid IdSsElement { get; set; }
        /// <summary>A day added on the page and not yet saved; not stored.</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public int Number { get; set; }
    }
}
