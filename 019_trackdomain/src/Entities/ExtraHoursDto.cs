using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExtraHoursDto
    {
        public string DepartmentDescription { get; set; }
        public string EmployeeName { get; set; }
        public string ExtraHoursCode { get; set; }
        public string ExtraHoursDescription { get; set; }
        public int Number { get; set; }
        public string QtdMinutes { get; set; }
    }
}
