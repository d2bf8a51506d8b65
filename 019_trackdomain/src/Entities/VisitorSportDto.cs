using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VisitorSport")]
    public class VisitorSportDto
    {
        [Key]
        public Guid IdVisitorSport { get; set; }
        public int DaillyEntries { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdVisitors { get; set; }
        public Guid IdVisitorsSport { get; set; }
        public DateTime StartDate { get; set; }
        public int WeekEntries { get; set; }
    }
}
