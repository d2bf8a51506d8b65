using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("HoursPackageManualAdjustments")]
    public class HourPackageManualAdjustmentDto
    {
        [Key]
        public Guid IdHoursPackageManualAdjustments { get; set; }
        public int Balance { get; set; }
        /// <summary>The balance (minutes) as hours text, "01:30" for 90, as 004's PackageHourAvailableViewModel reads it; set, it sets the balance.</summary>
        public string BalanceHoursFormat
        {
            get => Balance.MinutesToHourFormat();
            set { if (!string.IsNullOrEmpty(value)) Balance = (int)Conversions.GetTimeSpanFromString(value).TotalMinutes; }
        }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
