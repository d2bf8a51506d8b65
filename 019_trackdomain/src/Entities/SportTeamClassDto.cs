using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SportTeamClass")]
    public class SportTeamClassDto
    {
        [Key]
        public Guid IdSportTeamClass { get; set; }
        public string Code { get; set; }
        public bool Enable { get; set; }
        public Guid IdSportTeamClasses { get; set; }
        public string Name { get; set; }
    }
}
