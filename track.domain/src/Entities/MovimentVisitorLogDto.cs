/*
 * Holds one MovimentVisitorLog row linking a visitor (IdVisitors) to a movement log
 * (IdMovimentsLogs) on a date, which is also split into Day, Month and Year.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("MovimentVisitorLog")]
    public class MovimentVisitorLogDto
    {
        [Key]
        public Guid IdMovimentVisitorLog { get; set; }
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Date starts from AppConstants.GetMinimunDate() per instance, while CreatedAt stays null
        /// until set.
        /// </summary>
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public Guid IdMovimentsLogs { get; set; }
        public Guid IdVisitors { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
