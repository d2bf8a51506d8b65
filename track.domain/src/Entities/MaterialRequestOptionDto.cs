/*
 * Holds one MaterialRequestOptions row keyed by Id, with a name, an Enable flag and a nullable
 * deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MaterialRequestOptions")]
    public class MaterialRequestOptionDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool Enable { get; set; }
        public string Name { get; set; }
    }
}
