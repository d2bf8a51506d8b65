using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    // A row of a team class's week: the i-th class picked for each day (a day with fewer picks stays null).
    [TableName("SportTeamClassSportClass")]
    public class SportTeamClassSportClassDto
    {
        public DateTime? CreatedAt { get; set; }
        public Guid? Fri { get; set; }
        public Guid IdSportTeamClasses { get; set; }
        [Key]
        public Guid IdSportTeamClassesSportClasses { get; set; }
        public Guid? Mon { get; set; }
        public Guid? Sat { get; set; }
        public Guid? Sun { get; set; }
        public Guid? Thu { get; set; }
        public Guid? Tue { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public Guid? Wed { get; set; }
    }
}
