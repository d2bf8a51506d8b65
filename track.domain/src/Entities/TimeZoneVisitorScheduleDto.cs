/*
 * Assigns a time zone to one visitor on one device for a date range, with DoorsInBio and creation
 * and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TimeZonesVisitorsSchedules")]
    public class TimeZoneVisitorScheduleDto
    {
        [Key]
        public Guid IdTimeZonesVisitorsSchedules { get; set; }
        /// <summary>
        /// CreatedAt, StartDate and EndDate start from AppConstants.GetMinimunDate(). The employee
        /// and group schedules leave their dates at default(DateTime) instead.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public int DoorsInBio { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdDevices { get; set; }
        public Guid IdTimeZones { get; set; }
        public Guid IdVisitors { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
