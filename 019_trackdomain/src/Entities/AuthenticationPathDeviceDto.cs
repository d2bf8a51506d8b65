using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AuthenticationPathDevices")]
    public class AuthenticationPathDeviceDto
    {
        [Key]
        public Guid IdAuthenticationPathDevices { get; set; }
        public Guid IdAuthenticationPath { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesDenied { get; set; }
        public Guid IdDevicesGranted { get; set; }
        public bool IsNew { get; set; }
    }
}
