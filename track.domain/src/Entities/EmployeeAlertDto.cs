/*
 * Row of EmployeesAlerts linking an employee to an alert, with LastProcess preset from
 * AppConstants.GetMinimunDate on each new instance.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesAlerts")]
    public class EmployeeAlertDto
    {
        [Key]
        public Guid IdEmployeesAlerts { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdAlerts { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime LastProcess { get; set; } = AppConstants.GetMinimunDate();
    }
}
