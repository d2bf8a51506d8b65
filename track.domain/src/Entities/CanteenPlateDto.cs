/*
 * Holds one row of the CanteenPlates table: a named plate linked to a plate type through
 * IdCanteenPlatesType, with a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CanteenPlates")]
    public class CanteenPlateDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdCanteenPlatesType { get; set; }
        public string Name { get; set; }
    }
}
