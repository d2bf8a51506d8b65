/*
 * Salary record for an employee: a date, a typed value, and optional document bytes and name. It
 * carries no TableName or Key attribute, and Value is a float, not a decimal.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeSalaryDto
    {
        public DateTime Date { get; set; }
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesSalary { get; set; }
        public Guid IdSalaryType { get; set; }
        public float Value { get; set; }
    }
}
