/*
 * Holds one row of the AlertsType table: a named alert type with a resource key and an IsTime
 * flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AlertsType")]
    public class AlertsTypeDto
    {
        [Key]
        public Guid IdAlertsType { get; set; }
        public bool IsTime { get; set; }
        public string Name { get; set; }
        public string ResourceKey { get; set; }
    }
}
