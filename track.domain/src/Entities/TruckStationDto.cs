/*
 * Holds one employee's tally for a Month and Year: a quantity, weekday and Saturday minutes
 * consumed, who created it and when.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TruckStation")]
    public class TruckStationDto
    {
        [Key]
        public Guid IdTruckStation { get; set; }
        public DateTime? CreatedAt { get; set; }
        public Guid IdCreatedByEmployee { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Month and Year are separate ints, with no range check in this class.
        /// </summary>
        public int Month { get; set; }
        public int Quantity { get; set; }
        public int SaturdayMinutesConsumed { get; set; }
        public int WeekdayMinutesConsumed { get; set; }
        public int Year { get; set; }
    }
}
