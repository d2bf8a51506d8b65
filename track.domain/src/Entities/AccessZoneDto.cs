/*
 * Maps a row of the AccessZones table, keyed by IdAccessZones: code, name, description, enable
 * flag, time zone id, maximum capacity and an IgnoreAutomaticClose flag. It holds two relay
 * controls, each a device id, a relay number and an Inverse flag. Any Guid field that is never set
 * is Guid.Empty.
 */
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
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        public Guid IdDevicesRelayControl { get; set; }
        public Guid IdDevicesRelayControl2 { get; set; }
        public Guid IdTimeZones { get; set; }
        public bool IgnoreAutomaticClose { get; set; }
        public bool Inverse { get; set; }
        public bool Inverse2 { get; set; }
        public int MaxCapacity { get; set; }
        public string Name { get; set; }
        public int RelayNumber { get; set; }
        public int RelayNumber2 { get; set; }
    }
}
