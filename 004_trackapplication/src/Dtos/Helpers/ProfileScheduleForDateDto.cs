using System;
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{
    public class ProfileScheduleForDateDto
    {
        public Guid IdProfile { get; set; }
        public Guid IdSchedule { get; set; }
    }
}
