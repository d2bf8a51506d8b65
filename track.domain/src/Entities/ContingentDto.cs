/*
 * Holds one row of the Contingent table, keyed by IdContingent. Period, DaysOrHours, CalcValues
 * and FixedValue carry its settings, and EmployeeContingentDto repeats the same four names for
 * each employee.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Contingent")]
    public class ContingentDto
    {
        [Key]
        public Guid IdContingent { get; set; }
        public int CalcValues { get; set; }
        public string Code { get; set; }
        public int DaysOrHours { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public double FixedValue { get; set; }
        public bool IsOfficialHoliday { get; set; }
        public string Name { get; set; }
        public int Period { get; set; }
    }
}
