using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AccessZones")]
    public class AccessZoneDto
    {
        [Key]
        public Guid IdAccessZones { get; set; }
        public bool Enable { get; set; }
        public Guid IdDevicesRelayControl { get; set; }
        public Guid IdDevicesRelayControl2 { get; set; }
        public Guid IdTimeZones { get; set; }
        public int MaxCapacity { get; set; }
    }
}
