/*
 * Row of EmployeesContingent: one contingent assigned to an employee for a date range, with its
 * own CalcValues, DaysOrHours, Period and FixedValue.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesContingent")]
    public class EmployeeContingentDto
    {
        [Key]
        public Guid IdEmployeesContingent { get; set; }
        public int CalcValues { get; set; }
        public int DaysOrHours { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// This is a float, while ContingentDto.FixedValue is a double, so taking that value needs
        /// an explicit cast.
        /// </summary>
        public float FixedValue { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdEmployees { get; set; }
        public int Period { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
