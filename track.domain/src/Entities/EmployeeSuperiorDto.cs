/*
 * Tagged for the EmployeeSuperior table, this class links an employee to a superior at a numbered
 * level with two level-type strings. A NotMapped lowercase alias reads and writes IdEmployees.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeSuperior")]
    public class EmployeeSuperiorDto
    {
        [Key]
        public Guid IdEmployeeSuperior { get; set; }
        /// <summary>
        /// Uses the local clock at construction, unlike siblings that start at GetMinimunDate, so
        /// an object built now and saved later keeps its build time.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }

        /// <summary>
        /// The same column under the name some callers use.
        /// </summary>
        [NotMapped]
        public Guid idEmployees { get => IdEmployees; set => IdEmployees = value; }
        /// <summary>
        /// The superior's id, beside IdEmployees for the subordinate.
        /// </summary>
        public Guid IdEmployeesSuperior { get; set; }
        /// <summary>
        /// Plain int; 0 by default, with no range check here.
        /// </summary>
        public int Level { get; set; }
        public string TypeOfLevel { get; set; }
        /// <summary>
        /// Stored apart from TypeOfLevel; nothing here keeps the two consistent.
        /// </summary>
        public string TypeOfLevelString { get; set; }
    }
}
