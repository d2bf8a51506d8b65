using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DevicesTypeBrand")]
    public class DeviceTypeBrandDto
    {
        [Key]
        public Guid IdDevicesTypeBrand { get; set; }
        public string Name { get; set; }
    }
}
