using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesContingentValues")]
    public class EmployeeContingentValueDto
    {
        [Key]
        public Guid IdEmployeesContingentValues { get; set; }
        public float BalanceDays { get; set; }
        public float BalanceHours { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesContingent { get; set; }
        public int Manual { get; set; }
        public DateTime StartDate { get; set; }
        public double UsedDays { get; set; }
        public double UsedHours { get; set; }
    }
}
