/*
 * Assigns a month schedule (IdMonthSchedules) to a profile for one integer Month and Year, with an
 * optional deletion time, in the ProfileMonthSchedules table.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ProfileMonthSchedules")]
    public class ProfileMonthScheduleDto
    {
        [Key]
        public Guid IdProfileMonthSchedules { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdMonthSchedules { get; set; }
        public Guid IdProfile { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
