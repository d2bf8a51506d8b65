using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesScalesServices")]
    public class EmployeeScaleServiceDto
    {
        [Key]
        public Guid IdEmployeesScalesServices { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdEmployees { get; set; }
        public string Percentage { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
