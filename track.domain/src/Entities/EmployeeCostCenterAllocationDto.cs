/*
 * Row of EmployeesCostCenterAllocation: an employee's integer percentage share of a cost centre
 * over a date range, with approval and manual-change flags.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesCostCenterAllocation")]
    public class EmployeeCostCenterAllocationDto
    {
        [Key]
        public Guid IdEmployeesCostCenterAllocation { get; set; }
        public bool Approved { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// EndDate has no initializer, so a new object holds default(DateTime) here, unlike
        /// StartDate.
        /// </summary>
        public DateTime EndDate { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdEmployees { get; set; }
        public bool ManualChange { get; set; }
        public int Percentage { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
