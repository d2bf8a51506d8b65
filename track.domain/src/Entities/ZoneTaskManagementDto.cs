/*
 * Maps a ZonesTaskManagement row, which pairs one zone with one task management record by their
 * Guids.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ZonesTaskManagement")]
    public class ZoneTaskManagementDto
    {
        [Key]
        public Guid IdZonesTaskManagement { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdTaskManagement { get; set; }
        public Guid IdZones { get; set; }
    }
}
