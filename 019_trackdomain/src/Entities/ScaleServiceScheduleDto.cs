using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ScaleServiceScheduleDto
    {
        public bool Dom { get; set; }
        public bool Fer { get; set; }
        public Guid IdScalesServicesSchedules { get; set; }
        public Guid IdSchedules { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public bool Qua { get; set; }
        public bool Qui { get; set; }
        public bool Sab { get; set; }
        public bool Seg { get; set; }
        public bool Sex { get; set; }
        public bool Ter { get; set; }
    }
}
