using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class SupportedDeviceDto
    {
        public int Type { get; set; }
    }
}
