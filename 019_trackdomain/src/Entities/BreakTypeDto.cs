using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("BreakType")]
    public class BreakTypeDto
    {
        [Key]
        public Guid IdBreakType { get; set; }
        public DateTime DefaultDuration { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
