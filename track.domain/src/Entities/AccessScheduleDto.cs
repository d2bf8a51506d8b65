/*
 * Maps a row of the AccessSchedule table, keyed by IdAccessSchedules: a code, name, description,
 * enable flag, and Start and Stop values. Start and Stop default to GetMinimunDate(), so until
 * they are set they hold midnight on 01-01-1900.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AccessSchedule")]
    public class AccessScheduleDto
    {
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        [Key]
        public Guid IdAccessSchedules { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Stop { get; set; } = AppConstants.GetMinimunDate();
    }
}
