using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Alarm")]
    public class AlarmDto
    {
        [Key]
        public Guid IdAlarm { get; set; }
        public int Active { get; set; }
        public DateTime Date { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int Repeat { get; set; }
        public DateTime TimeDateTime { get; set; }
    }
}
