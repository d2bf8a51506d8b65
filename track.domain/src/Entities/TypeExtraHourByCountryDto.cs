/*
 * Holds one country's version of an extra-hour type. It includes the country, the general type it
 * refines, a code, description, factor and number of hours, a start and end time, and a by-period
 * flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TypeExtraHoursByCountry")]
    public class TypeExtraHourByCountryDto
    {
        [Key]
        public Guid IdTypeExtraHoursByCountry { get; set; }
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Factor is a decimal, so a value such as 1.25 stays exact, without binary rounding.
        /// </summary>
        public decimal Factor { get; set; }
        public Guid IdCountry { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        /// <summary>
        /// IsByPeriod sits beside StartTime and EndTime, and this class sets no rule linking them.
        /// </summary>
        public bool IsByPeriod { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? UpdatedAt { get; set; }
    }
}
