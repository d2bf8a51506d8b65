/*
 * Row of EmployeeContract: an employee's contract starting at StartDate. EndDate is nullable, so a
 * contract can be stored without an end.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeContract")]
    public class EmployeeContractDto
    {
        [Key]
        public Guid IdEmployeeContract { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid IdContract { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? UpdatedAt { get; set; }
    }
}
