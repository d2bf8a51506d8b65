/*
 * Holds one MovimentsLogs row: an employee at a device, an access method number, the date, and the
 * same date split into Day, Month and Year.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("MovimentsLogs")]
    public class MovimentLogDto
    {
        [Key]
        public Guid IdMovimentsLogs { get; set; }
        public int AccessMethod { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Day, Month and Year are separate fields; this class does not derive them from Date.
        /// </summary>
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdDevice { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
