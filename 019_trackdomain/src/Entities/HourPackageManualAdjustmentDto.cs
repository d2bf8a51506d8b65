using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("HoursPackageManualAdjustments")]
    public class HourPackageManualAdjustmentDto
    {
        [Key]
        public Guid IdHoursPackageManualAdjustments { get; set; }
        public int Balance { get; set; }
        public string BalanceHoursFormat { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
