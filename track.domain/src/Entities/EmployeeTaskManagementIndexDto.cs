/*
 * Tagged for the EmployeesTaskManagementIndex table, this class holds one typed numeric index
 * value; it carries no employee id of its own.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesTaskManagementIndex")]
    public class EmployeeTaskManagementIndexDto
    {
        [Key]
        public Guid IdEmployeesTaskManagementIndex { get; set; }
        /// <summary>
        /// Plain int type code, unchecked here.
        /// </summary>
        public int TaskManagementIndexType { get; set; }
        /// <summary>
        /// A double, so fractional values are kept.
        /// </summary>
        public double TaskManagementIndexValue { get; set; }
    }
}
