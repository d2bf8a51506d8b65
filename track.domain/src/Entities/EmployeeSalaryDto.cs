/*
 * Tagged for the EmployeesSalary table, this class stores one salary entry: date, amount, salary
 * type and an optional attached document.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesSalary")]
    public class EmployeeSalaryDto
    {
        /// <summary>
        /// No initializer, so unset it is default(DateTime), not GetMinimunDate.
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Raw document bytes with DocumentName beside them; null when unset.
        /// </summary>
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public Guid IdEmployees { get; set; }
        [Key]
        public Guid IdEmployeesSalary { get; set; }
        public Guid IdSalaryType { get; set; }
        /// <summary>
        /// Single-precision float with about seven significant digits, so 1234567.89 is stored as
        /// 1234567.875.
        /// </summary>
        public float Value { get; set; }
    }
}
