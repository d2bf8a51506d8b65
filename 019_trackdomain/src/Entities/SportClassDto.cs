using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SportClass")]
    public class SportClassDto
    {
        [Key]
        public Guid IdSportClass { get; set; }
        public string Code { get; set; }
        public string DaysWeek { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid? IdEmployees { get; set; }
        public Guid IdSportClasses { get; set; }
        public int MaxUsers { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
    }
}
