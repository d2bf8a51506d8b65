/*
 * Holds one access schedule as a consult list shows it: its id, code, name, device, schedule text,
 * and start and end dates.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class AccessScheduleConsultDto
    {
        public string Code { get; set; }
        public string Device { get; set; }
        public DateTime EndDate { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Schedule { get; set; }
        public DateTime StartDate { get; set; }
    }
}
