/*
 * Holds one row of the City table. Unlike most keys in these entities, IdCity is a nullable Guid
 * and can be null.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("City")]
    public class CityDto
    {
        [Key]
        public Guid? IdCity { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
