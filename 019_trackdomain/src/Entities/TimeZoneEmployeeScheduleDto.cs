using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class TimeZoneEmployeeScheduleDto
    {
        public int DoorsInBio { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTimeZones { get; set; }
        public DateTime StartDate { get; set; }
    }
}
