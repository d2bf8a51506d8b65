/*
 * Holds one MovimentsVisitors row tying a visitor to a date, which is also split into Day, Month
 * and Year. Date starts from AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("MovimentsVisitors")]
    public class MovimentVisitorDto
    {
        [Key]
        public Guid IdMovimentsVisitors { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// IdMovimentsVisitos is a plain Guid field, distinct from the key IdMovimentsVisitors
        /// above.
        /// </summary>
        public Guid IdMovimentsVisitos { get; set; }
        public Guid IdVisitors { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
