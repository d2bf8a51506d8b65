/*
 * Holds one row of the CareerFunction table: a function with a code, a name and a nullable
 * deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CareerFunction")]
    public class CareerFunctionDto
    {
        [Key]
        public Guid IdCareerFunction { get; set; }
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
