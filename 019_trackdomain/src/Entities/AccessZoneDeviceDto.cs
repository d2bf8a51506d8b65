using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class AccessZoneDeviceDto
    {
        public Guid IdAccessZones { get; set; }
        public Guid IdDevices { get; set; }
    }
}
