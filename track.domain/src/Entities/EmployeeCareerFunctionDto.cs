/*
 * Row of EmployeeCareerFunction: one career-function period of an employee, with a promotion flag.
 * CreatedAt, StartDate and EndDate start from AppConstants.GetMinimunDate, while UpdatedAt and
 * DeletedAt start null.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeCareerFunction")]
    public class EmployeeCareerFunctionDto
    {
        [Key]
        public Guid IdEmployeeCareerFunction { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdCareerFunction { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsPromotion { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? UpdatedAt { get; set; }
    }
}
