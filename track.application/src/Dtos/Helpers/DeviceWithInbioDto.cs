/*
 * A device row holding both a string Id and a Guid IdDevices; its string members start empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{
    public class DeviceWithInbioDto
    {
        public string DisplayName { get; set; } = string.Empty;
        public string DoorNumber { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
        public Guid IdDevices { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid Type { get; set; }
    }
}
