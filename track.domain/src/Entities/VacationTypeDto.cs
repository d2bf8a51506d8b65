/*
 * A vacation type of the VacationsType table: a key and its description text.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VacationsType")]
    public class VacationTypeDto
    {
        [Key]
        public Guid IdVacationsType { get; set; }
        public string VacationsDescription { get; set; }
    }
}
