/*
 * Holds one row of the Benefit table: a named benefit with an active flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Benefit")]
    public class BenefitDto
    {
        [Key]
        public Guid IdBenefit { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
    }
}
