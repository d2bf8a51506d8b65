/*
 * Holds one time zone for the TimeZones table, with an int Number alongside the Guid key and a
 * nullable deletion date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TimeZones")]
    public class TimeZoneDto
    {
        [Key]
        public Guid IdTimeZones { get; set; }
        public bool Active { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
