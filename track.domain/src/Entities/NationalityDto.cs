/*
 * Holds one Nationality row keyed by IdNationality, with a name and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Nationality")]
    public class NationalityDto
    {
        [Key]
        public Guid IdNationality { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
