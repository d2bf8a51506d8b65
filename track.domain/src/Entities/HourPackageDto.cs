/*
 * Holds one HoursPackage row keyed by IdHoursPackage: an employee's balance for a Month and Year.
 * The balance is also kept as a separate stored string in BalanceHoursFormat.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("HoursPackage")]
    public class HourPackageDto
    {
        [Key]
        public Guid IdHoursPackage { get; set; }
        public float Balance { get; set; }
        public string BalanceHoursFormat { get; set; }
        /// <summary>
        /// CreatedAt and Date are both filled from AppConstants.GetMinimunDate() on each
        /// construction.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
