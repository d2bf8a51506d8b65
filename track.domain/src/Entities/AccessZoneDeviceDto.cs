/*
 * Maps a row of the AccessZonesDevices table, with its own key, linking one access zone id to one
 * device id.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AccessZonesDevices")]
    public class AccessZoneDeviceDto
    {
        [Key]
        public Guid IdAccessZonesDevices { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid IdDevices { get; set; }
    }
}
