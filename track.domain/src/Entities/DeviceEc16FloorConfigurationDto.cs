/*
 * Row of DevicesEc16FloorConfigurations: one floor's name, number and door timings for the device
 * in IdDevices, with IdTimeZones pointing at a time-zone row.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DevicesEc16FloorConfigurations")]
    public class DeviceEc16FloorConfigurationDto
    {
        [Key]
        public Guid IdDevicesEc16FloorConfigurations { get; set; }
        public int DoorDriverTime { get; set; }
        public int DoorKeepOpenTimeZone { get; set; }
        public string FloorName { get; set; }
        public int FloorNumber { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdTimeZones { get; set; }
    }
}
