/*
 * Holds one LeaveType row keyed by IdLeaveType, with a name and a category string.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("LeaveType")]
    public class LeaveTypeDto
    {
        [Key]
        public Guid IdLeaveType { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
    }
}
