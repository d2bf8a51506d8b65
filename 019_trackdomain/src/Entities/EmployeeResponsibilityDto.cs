using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeResponsibility")]
    public class EmployeeResponsibilityDto
    {
        [Key]
        public Guid IdEmployeeResponsibility { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdResponsibility { get; set; }
    }
}
