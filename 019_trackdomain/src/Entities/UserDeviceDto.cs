using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserDeviceDto
    {
        public Guid IdDevices { get; set; }
        public Guid IdUsers { get; set; }
    }
}
