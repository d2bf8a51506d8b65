using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TypeExtraHours")]
    public class TypeExtraHourDto
    {
        [Key]
        public Guid IdTypeExtraHours { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; }
        public decimal Factor { get; set; }
        [NotMapped]
        public Guid Id { get { return IdTypeExtraHours; } set { IdTypeExtraHours = value; } }
        public Guid IdTypeExtraHoursByCountry { get; set; }
        public bool IsByPeriod { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
