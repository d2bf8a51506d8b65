/*
 * Tagged for the EmployeesParameters table, this class holds one employee parameter as a name and
 * string value, with creation and optional update times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesParameters")]
    public class EmployeeParameterDto
    {
        [Key]
        public Guid IdEmployeesParameters { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// The parameter name; nothing here keeps it unique per employee.
        /// </summary>
        public string Name { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Kept as a string whatever the setting's kind, so readers convert it.
        /// </summary>
        public string Value { get; set; }
    }
}
