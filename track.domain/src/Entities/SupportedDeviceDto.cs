/*
 * Adds OracleDeviceUid and an integer Type to the partial SupportedDeviceDto.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public partial class SupportedDeviceDto
    {
        public string OracleDeviceUid { get; set; }
        public int Type { get; set; }
    }
}
