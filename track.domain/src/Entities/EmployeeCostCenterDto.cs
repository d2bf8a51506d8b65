/*
 * Row of EmployeesCostCenter linking an employee to a cost centre; its key property is plain Id.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesCostCenter")]
    public class EmployeeCostCenterDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
