/*
 * Holds one row of the CanteenPlatesType table: a named plate type with an IdFather Guid and a
 * nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CanteenPlatesType")]
    public class CanteenPlateTypeDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdFather { get; set; }
        public string Name { get; set; }
    }
}
