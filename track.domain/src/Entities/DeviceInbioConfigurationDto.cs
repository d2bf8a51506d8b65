/*
 * Row of DevicesInbioConfigurations: one door of the device in IdDevices, with its name, number,
 * lock and sensor settings, passwords and relay values.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DevicesInbioConfigurations")]
    public class DeviceInbioConfigurationDto
    {
        [Key]
        public Guid IdDevicesInbioConfigurations { get; set; }
        /// <summary>
        /// Many settings here, DoorNumber and LockOpenDuration among them, are strings, so they
        /// must be parsed before any arithmetic.
        /// </summary>
        public string CloseReverseLock { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DoorName { get; set; }
        public string DoorNumber { get; set; }
        public string DuressPassword { get; set; }
        public string EmergencyPassword { get; set; }
        public int EntryOrExit { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdTimeZones { get; set; }
        /// <summary>
        /// IsAccessDoor and IsTimeDoor are ints rather than bools, like EntryOrExit.
        /// </summary>
        public int IsAccessDoor { get; set; }
        public int IsTimeDoor { get; set; }
        public string LockOpenDuration { get; set; }
        public string PunchInterval { get; set; }
        public int RelayDevicesEntry { get; set; }
        public int RelayDevicesExit { get; set; }
        public string SensorType { get; set; }
        public string StatusDelay { get; set; }
        public string VerifyMode { get; set; }
    }
}
