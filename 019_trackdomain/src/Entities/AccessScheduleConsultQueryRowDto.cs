using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class AccessScheduleConsultQueryRowDto
    {
        public DateTime EndDate { get; set; }
        public Guid Id { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesType { get; set; }
        public DateTime StartDate { get; set; }
    }
}
