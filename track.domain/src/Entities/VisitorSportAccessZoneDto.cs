/*
 * A visitor's access to one sport access zone in VisitorsSportAccessZones: a date range, daily,
 * weekly and monthly entry counts and a balance kept as text. Unlike VisitorSportDto, its dates
 * have no initial value, so they start at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VisitorsSportAccessZones")]
    public class VisitorSportAccessZoneDto
    {
        public string Balance { get; set; }
        public int DailyEntries { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid IdType { get; set; }
        public Guid IdVisitors { get; set; }
        [Key]
        public Guid IdVisitorsSportAccessZones { get; set; }
        public int MonthEntries { get; set; }
        public DateTime StartDate { get; set; }
        public int Type { get; set; }
        public int WeekEntries { get; set; }
    }
}
