using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeNotAllowVacation")]
    public class EmployeeNotAllowVacationDto
    {
        [Key]
        public Guid IdEmployeeNotAllowVacation { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
    }
}
