/*
 * Holds one row of the BreakType table: a named break kind with a description and a default
 * duration. The duration is held as a DateTime starting at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("BreakType")]
    public class BreakTypeDto
    {
        [Key]
        public Guid IdBreakType { get; set; }
        public DateTime DefaultDuration { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
