/*
 * Holds one row of the CommandsDevices table: command text for a device, with a command type and
 * the issuing user. It also has a Done flag and nullable creation, update and deletion stamps.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CommandsDevices")]
    public class CommandsDeviceDto
    {
        [Key]
        public Guid IdCommandsDevices { get; set; }
        public string Command { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string DeviceName { get; set; }
        public bool Done { get; set; }
        public Guid IdCommandsDevicesType { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdUsers { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
