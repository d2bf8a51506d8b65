/*
 * Record with a TableName attribute for SalaryType: a name and a nullable deletion date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SalaryType")]
    public class SalaryTypeDto
    {
        [Key]
        public Guid IdSalaryType { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
