/*
 * Links one visitor to one device in the VisitorsInDevice table, keyed by its own Guid.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VisitorsInDevice")]
    public class VisitorInDeviceDto
    {
        [Key]
        public Guid IdVisitorsInDevice { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdVisitors { get; set; }

    }
}
