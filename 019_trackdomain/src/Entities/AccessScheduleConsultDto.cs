using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class AccessScheduleConsultDto
    {
        public DateTime EndDate { get; set; }
        public Guid Id { get; set; }
        public DateTime StartDate { get; set; }
    }
}
