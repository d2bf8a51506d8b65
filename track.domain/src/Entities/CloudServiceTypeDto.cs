/*
 * Holds one row of the CloudServiceType table: a key and a name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CloudServiceType")]
    public class CloudServiceTypeDto
    {
        [Key]
        public Guid IdCloudServiceType { get; set; }
        public string Name { get; set; }
    }
}
