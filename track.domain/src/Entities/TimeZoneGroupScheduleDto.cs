/*
 * Assigns a time zone to one group on one device between StartDate and EndDate, together with an
 * int DoorsInBio.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TimeZonesGroupsSchedules")]
    public class TimeZoneGroupScheduleDto
    {
        [Key]
        public Guid IdTimeZonesGroupsSchedules { get; set; }
        public int DoorsInBio { get; set; }
        /// <summary>
        /// These dates have no initializer, so they stay at default(DateTime) until set.
        /// </summary>
        public DateTime EndDate { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdGroups { get; set; }
        public Guid IdTimeZones { get; set; }
        public DateTime StartDate { get; set; }
    }
}
