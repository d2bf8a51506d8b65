/*
 * Row of DevicesTypeModel: a model name under the brand in IdDevicesTypeBrand. ImageUrl here is a
 * stored column, unlike the brand's.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DevicesTypeModel")]
    public class DeviceTypeModelDto
    {
        public bool DeviceType { get; set; }
        public Guid IdDevicesTypeBrand { get; set; }
        [Key]
        public Guid IdDevicesTypeModel { get; set; }
        public string ImageUrl { get; set; }
        public string Name { get; set; }
    }
}
