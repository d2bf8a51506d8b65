using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class SsElementDto
    {
        public Guid IdSchedule { get; set; }
        public Guid IdScheduleSequence { get; set; }
        public Guid IdSsElement { get; set; }
        public bool IsNew { get; set; }
        public int Number { get; set; }
    }
}
