using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ScheduleChangeRequestDto
    {
        public DateTime Date { get; set; }
        public Guid Id { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesTarget1 { get; set; }
        public Guid IdEmployeesTarget2 { get; set; }
        public Guid IdSchedulesEmployee1 { get; set; }
        public Guid IdSchedulesEmployee2 { get; set; }
    }
}
