/*
 * Holds a weekly plan for one time zone: one Guid for each day from Mon to Sun, one for Hol, and
 * created, updated and deleted times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TimeZonesSchedules")]
    public class TimeZoneScheduleDto
    {
        [Key]
        public Guid IdTimeZonesSchedules { get; set; }
        /// <summary>
        /// The property is nullable but is initialized from AppConstants.GetMinimunDate(), so it is
        /// null only if set to null.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// The day columns are non-nullable Guids, so a day with nothing chosen holds Guid.Empty.
        /// In SportTeamClassSportClassDto, days stay null instead.
        /// </summary>
        public Guid Fri { get; set; }
        public Guid Hol { get; set; }
        public Guid IdTimeZones { get; set; }
        public Guid Mon { get; set; }
        public Guid Sat { get; set; }
        public Guid Sun { get; set; }
        public Guid Thu { get; set; }
        public Guid Tue { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public Guid Wed { get; set; }
    }
}
