using System;

namespace track.domain.Entities
{
    /// <summary>What the desktop's send-reasons screen reads of a supported device: its id and name.</summary>
    public partial class SupportedDeviceDto
    {
        public Guid IdSupportedDevice { get; set; }
        public string Name { get; set; }
    }
}
