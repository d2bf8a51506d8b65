using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class SportTeamClassSportClassDto
    {
        public DateTime? CreatedAt { get; set; }
        public Guid Fri { get; set; }
        public Guid IdSportTeamClasses { get; set; }
        public Guid IdSportTeamClassesSportClasses { get; set; }
        public Guid Mon { get; set; }
        public Guid Sat { get; set; }
        public Guid Sun { get; set; }
        public Guid Thu { get; set; }
        public Guid Tue { get; set; }
        public DateTime UpdatedAt { get; set; }
        public Guid Wed { get; set; }
    }
}
