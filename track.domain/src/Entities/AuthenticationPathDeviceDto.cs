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
        public int DeviceType { get; set; }
        public Guid IdAuthenticationPath { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesDenied { get; set; }
        public string IdDevicesExit { get; set; }
        public Guid IdDevicesGranted { get; set; }
        public string IdDevicesPair { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public int OrderPath { get; set; }
        public int RelayDenied { get; set; }
        public int RelayGranted { get; set; }
        public int RelayGrantedExit { get; set; }
    }
}
