using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Statistics")]
    public class StatisticDto
    {
        [Key]
        public Guid IdStatistics { get; set; }
        public DateTime Date { get; set; }
    }
}
