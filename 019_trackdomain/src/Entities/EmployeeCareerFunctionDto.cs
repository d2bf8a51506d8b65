using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeCareerFunction")]
    public class EmployeeCareerFunctionDto
    {
        [Key]
        public Guid IdEmployeeCareerFunction { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsPromotion { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
