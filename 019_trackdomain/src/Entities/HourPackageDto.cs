using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("HoursPackage")]
    public class HourPackageDto
    {
        [Key]
        public Guid IdHoursPackage { get; set; }
        public float Balance { get; set; }
        public string BalanceHoursFormat { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime Date { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
