/*
 * Holds one ScheduleSequence row: a Guid key, a code, a name, an enable flag and a whole number of
 * days in NumberDays.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ScheduleSequence")]
    public class ScheduleSequenceDto
    {
        [Key]
        public Guid IdScheduleSequence { get; set; }
        public string Code { get; set; }
        public bool Enable { get; set; }
        public string Name { get; set; }
        public int NumberDays { get; set; }
    }
}
