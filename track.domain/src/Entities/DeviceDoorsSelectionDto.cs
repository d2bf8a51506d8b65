/*
 * Pairs a device key with integer InBio door and EC16 floor values.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class DeviceDoorsSelectionDto
    {
        public int DoorsInbio { get; set; }
        public int FloorsInEc16 { get; set; }
        public Guid IdDevices { get; set; }
    }
}
