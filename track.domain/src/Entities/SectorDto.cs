/*
 * Carries a Sectors row: a Guid key, a name, an active flag and a nullable DeletedAt that stays
 * null until a time is set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Sectors")]
    public class SectorDto
    {
        public bool Active { get; set; }
        [Key]
        public Guid IdSectors { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
