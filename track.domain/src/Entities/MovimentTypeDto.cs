/*
 * Holds one MovimentsType row keyed by IdMovimentsType, with a name and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MovimentsType")]
    public class MovimentTypeDto
    {
        [Key]
        public Guid IdMovimentsType { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
