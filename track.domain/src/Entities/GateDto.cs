/*
 * Keys one Gates row by IdGates and carries its nullable DeletedAt time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Gates")]
    public class GateDto
    {
        [Key]
        public Guid IdGates { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
