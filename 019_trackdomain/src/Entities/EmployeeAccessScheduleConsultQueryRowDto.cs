using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeAccessScheduleConsultQueryRowDto
    {
        public DateTime EndDate { get; set; }
        public Guid Id { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesType { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
    }
}
