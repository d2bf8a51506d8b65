/*
 * Row of EmployeeBenefit linking an employee to a benefit, keyed by IdEmployeeBenefit, with
 * CreatedAt preset from AppConstants.GetMinimunDate.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeBenefit")]
    public class EmployeeBenefitDto
    {
        [Key]
        public Guid IdEmployeeBenefit { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdBenefit { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
