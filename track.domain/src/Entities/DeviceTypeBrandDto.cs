using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DevicesTypeBrand")]
    public class DeviceTypeBrandDto
    {
        /// <summary>The brand logo the device editor shows; set by the page, not stored.</summary>
        [NotMapped]
        public string ImageUrl { get; set; }
        [Key]
        public Guid IdDevicesTypeBrand { get; set; }
        public string Name { get; set; }
    }
}
