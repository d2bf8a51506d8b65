/*
 * Holds one row of the AiEmployeeParameters table: an employee's limits on consecutive work and
 * off days and the allowed days, valid over a date range. It also carries a nullable deletion
 * stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AiEmployeeParameters")]
    public class AiEmployeeParameterDto
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// Both this and AllowedDaysString are free strings, and nothing in this class keeps them
        /// in step.
        /// </summary>
        public string AllowedDays { get; set; }
        public string AllowedDaysString { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public int MaxConsecutiveOffDays { get; set; }
        public int MaxConsecutiveWorkDays { get; set; }
        public int MinConsecutiveWorkDays { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
