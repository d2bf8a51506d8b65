using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class VisitorSportAccessZoneDto
    {
        public string Balance { get; set; }
        public string DailyEntries { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid IdType { get; set; }
        public Guid IdVisitors { get; set; }
        public Guid IdVisitorsSportAccessZones { get; set; }
        public string MonthEntries { get; set; }
        public DateTime StartDate { get; set; }
        public int Type { get; set; }
        public string WeekEntries { get; set; }
    }
}
