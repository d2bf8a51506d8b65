using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ScaleServiceScheduleDto
    {
        public string Dom { get; set; }
        public string Fer { get; set; }
        public Guid IdScalesServicesSchedules { get; set; }
        public Guid IdSchedules { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public string Qua { get; set; }
        public string Qui { get; set; }
        public string Sab { get; set; }
        public string Seg { get; set; }
        public string Sex { get; set; }
        public string Ter { get; set; }
    }
}
