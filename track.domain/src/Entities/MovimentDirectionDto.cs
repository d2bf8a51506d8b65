/*
 * Holds one MovimentsDirection row keyed by IdMovimentsDirection, with two name strings and a
 * nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MovimentsDirection")]
    public class MovimentDirectionDto
    {
        [Key]
        public Guid IdMovimentsDirection { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
        public string NameMovimentsDirection { get; set; }
    }
}
