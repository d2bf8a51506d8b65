/*
 * Links a tag number to one employee by Guid. The number is kept as a string, so any leading zeros
 * are kept.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Tag")]
    public class TagDto
    {
        [Key]
        public Guid IdTag { get; set; }
        public Guid IdEmployees { get; set; }
        public string Number { get; set; }
    }
}
