/*
 * Tagged for the EmployeeMonthBalance table, this class holds one integer balance for an employee
 * in one month of one year. Lowercase NotMapped aliases expose the same values under a second set
 * of names.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeMonthBalance")]
    public class EmployeeMonthBalanceDto
    {
        [Key]
        public Guid IdEmployeeMonthBalance { get; set; }
        /// <summary>
        /// Plain int with no unit fixed here; the month and year fields locate it.
        /// </summary>
        public int Balance { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// No range check: any int is accepted, including 0 or 13.
        /// </summary>
        public int Month { get; set; }
        public int Year { get; set; }

        // The same columns under the names some callers use.
        [NotMapped]
        public Guid idEmployees { get => IdEmployees; set => IdEmployees = value; }
        /// <summary>
        /// Reads and writes Month itself, so month = 3 leaves Month at 3; no separate value exists.
        /// </summary>
        [NotMapped]
        public int month { get => Month; set => Month = value; }
        /// <summary>
        /// Alias of Year; differs from it only by case, so name matching that ignores case finds
        /// both.
        /// </summary>
        [NotMapped]
        public int year { get => Year; set => Year = value; }
    }
}
