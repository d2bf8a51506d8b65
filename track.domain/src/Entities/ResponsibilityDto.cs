/*
 * Record with a TableName attribute for Responsibility: a key and a name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Responsibility")]
    public class ResponsibilityDto
    {
        [Key]
        public Guid IdResponsibility { get; set; }
        public string Name { get; set; }
    }
}
