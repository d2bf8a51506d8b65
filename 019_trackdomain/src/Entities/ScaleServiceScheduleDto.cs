using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ScaleServiceScheduleDto
    {
        public Guid IdScalesServicesSchedules { get; set; }
        public Guid IdSchedules { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
    }
}
