/*
 * Holds one Parameters row: a named setting with its current Value and a DefaultValue, both
 * strings, plus a creation time and an optional update time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Parameters")]
    public class ParameterDto
    {
        [Key]
        public Guid IdParameters { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string DefaultValue { get; set; }
        public string Name { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Value { get; set; }
    }
}
