/*
 * Tagged for the EmployeesTaskManagement table, this class links one employee to one
 * task-management record by Guid references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesTaskManagement")]
    public class EmployeeTaskManagementDto
    {
        /// <summary>
        /// The row's own key, separate from the two ids it joins.
        /// </summary>
        [Key]
        public Guid IdEmployeesTaskManagement { get; set; }
        /// <summary>
        /// Nullable; null when no deletion time is recorded.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTaskManagement { get; set; }
    }
}
