using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CanteenMenu")]
    public class CanteenMenuDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndTime { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
    }
}
