/*
 * Tagged for the EmployeeWorkRegime table, this class records an employee's work regime: a period
 * type, day count, active flag and a start date with an optional end.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeWorkRegime")]
    public class EmployeeWorkRegimeDto
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// Nullable, unlike most end dates in these classes, so an open regime can hold null.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Stored apart from the dates; nothing here derives it from them.
        /// </summary>
        public bool IsActive { get; set; }
        public int NumberDays { get; set; }
        /// <summary>
        /// Plain int code, unchecked here.
        /// </summary>
        public int PeriodType { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
