/*
 * Row of EmployeesContingentValues: balance and used amounts for one employee contingent over a
 * date range. It is linked through IdEmployeesContingent as well as through the contingent and
 * employee keys.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesContingentValues")]
    public class EmployeeContingentValueDto
    {
        [Key]
        public Guid IdEmployeesContingentValues { get; set; }
        /// <summary>
        /// The balances are float while the used amounts are double, so arithmetic mixing them
        /// promotes to double.
        /// </summary>
        public float BalanceDays { get; set; }
        public float BalanceHours { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdContingent { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesContingent { get; set; }
        public int Manual { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public double UsedDays { get; set; }
        public double UsedHours { get; set; }
    }
}
