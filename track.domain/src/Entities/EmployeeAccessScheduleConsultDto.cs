/*
 * Carries one employee's access-schedule line for display: code, name, department, device, group,
 * schedule, and a start and end date.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeAccessScheduleConsultDto
    {
        public string Code { get; set; }
        public string Department { get; set; }
        public string Device { get; set; }
        public DateTime EndDate { get; set; }
        public string Group { get; set; }
        /// <summary>
        /// Id is separate from IdEmployees; only the latter names the employee.
        /// </summary>
        public Guid Id { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string Schedule { get; set; }
        public DateTime StartDate { get; set; }
    }
}
