/*
 * Assigns a time zone to one employee on one device between StartDate and EndDate, together with
 * an int DoorsInBio.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TimeZonesEmployeesSchedules")]
    public class TimeZoneEmployeeScheduleDto
    {
        [Key]
        public Guid IdTimeZonesEmployeesSchedules { get; set; }
        public int DoorsInBio { get; set; }
        /// <summary>
        /// These dates have no AppConstants initializer, so they hold default(DateTime) until set.
        /// </summary>
        public DateTime EndDate { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTimeZones { get; set; }
        public DateTime StartDate { get; set; }
    }
}
