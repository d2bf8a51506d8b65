using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeWorkCity")]
    public class EmployeeWorkCityDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdCity { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
