/*
 * Tagged for the EmployeesNotAllowVacations table, this class stores one date span for an
 * employee. Both ends default to AppConstants.GetMinimunDate rather than default(DateTime).
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesNotAllowVacations")]
    public class EmployeeNotAllowVacationDto
    {
        [Key]
        public Guid IdEmployeesNotAllowVacations { get; set; }
        /// <summary>
        /// Nothing here orders EndDate after StartDate; callers must keep that.
        /// </summary>
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Left unset, it keeps the GetMinimunDate value from construction.
        /// </summary>
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
