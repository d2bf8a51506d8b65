/*
 * Join record with a TableName attribute for ScheduleBreak, linking one schedule to one break by
 * their ids.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ScheduleBreak")]
    public class ScheduleBreakDto
    {
        [Key]
        public Guid IdScheduleBreak { get; set; }
        public Guid IdBreaks { get; set; }
        public Guid IdSchedules { get; set; }
    }
}
