/*
 * Carries one row of an accumulated monthly hour-package grid. It holds the employee's ids,
 * numbers, name and department, the month, year and date, and the balance both as a float and as
 * text.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class HourPackageAccumulatedMonthlyGridRowDto
    {
        public float Balance { get; set; }
        public string BalanceStr { get; set; }
        public DateTime Date { get; set; }
        public string DepartmentName { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdHoursPackage { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int Year { get; set; }
    }
}
