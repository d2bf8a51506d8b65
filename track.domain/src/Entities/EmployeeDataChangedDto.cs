/*
 * Row of EmployeesDataChanged: one changed employee field, with the field name, old and new text
 * values, the user key and an approval flag.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesDataChanged")]
    public class EmployeeDataChangedDto
    {
        [Key]
        public Guid IdEmployeesDataChanged { get; set; }
        public bool Approved { get; set; }
        /// <summary>
        /// Set from the local clock when the object is built, not from AppConstants.GetMinimunDate
        /// like the other entities.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdUsers { get; set; }
        public string Name { get; set; }
        public string OldValue { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Value { get; set; }
    }
}
