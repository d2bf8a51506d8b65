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
        public string DevicesExit { get; set; }
        public string DevicesPair { get; set; }
        public string DeviceType { get; set; }
        public Guid IdAuthenticationPath { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesDenied { get; set; }
        public string IdDevicesExit { get; set; }
        public Guid IdDevicesGranted { get; set; }
        public string IdDevicesPair { get; set; }
        public bool IsNew { get; set; }
        public string OrderPath { get; set; }
        public string RelayDenied { get; set; }
        public string RelayGranted { get; set; }
        public string RelayGrantedExit { get; set; }
    }
}
