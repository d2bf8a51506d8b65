/*
 * A visitor's sport plan row in VisitorSport with a date range and daily and weekly entry counts;
 * both dates start at AppConstants.GetMinimunDate() until set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("VisitorSport")]
    public class VisitorSportDto
    {
        [Key]
        public Guid IdVisitorSport { get; set; }
        public int DaillyEntries { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdVisitors { get; set; }
        public Guid IdVisitorsSport { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public int WeekEntries { get; set; }
    }
}
