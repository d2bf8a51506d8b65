using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesPackageHours")]
    public class EmployeePackageHourDto
    {
        [Key]
        public Guid IdEmployeesPackageHours { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Value { get; set; }
    }
}
