/*
 * Record with a TableName attribute for ScalesRules: a named rule with a description and a
 * nullable deletion date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ScalesRules")]
    public class ScaleRuleDto
    {
        [Key]
        public Guid IdScalesRules { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
