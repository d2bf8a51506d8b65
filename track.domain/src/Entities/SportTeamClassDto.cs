using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SportTeamClass")]
    public class SportTeamClassDto
    {
        public string Code { get; set; }
        public bool Enable { get; set; }
        // The team class's id, as the pages read, get and link it (the table's idSportTeamClass takes its default).
        [Key]
        public Guid IdSportTeamClasses { get; set; }
        public string Name { get; set; }
    }
}
