/*
 * Holds one holiday: a full Date plus separate Day, Month and Year fields, flags for fixed and
 * half-day holidays, and a city Guid.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Holidays")]
    public class HolidayDto
    {
        [Key]
        public Guid IdHolidays { get; set; }
        /// <summary>
        /// Starts at AppConstants.GetMinimunDate(). Day, Month and Year are separate fields, and
        /// nothing here keeps them in step with Date.
        /// </summary>
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public bool Fixed { get; set; }
        public bool HalfDay { get; set; }
        public Guid HolidayCity { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public int Year { get; set; }
    }
}
