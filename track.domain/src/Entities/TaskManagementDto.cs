/*
 * Describes a TaskManagement task. It holds codes, a barcode and names, plus links to an employee,
 * cost center, profile, unit, an optional machine and an optional parent task. It also has
 * expected hours, employee limits, and an index type and value.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TaskManagement")]
    public class TaskManagementDto
    {
        [Key]
        public Guid IdTaskManagement { get; set; }
        /// <summary>
        /// Active is an int rather than a bool, as most other entities here use, so checks must
        /// compare numbers.
        /// </summary>
        public int Active { get; set; }
        public string BarcodeNumber { get; set; }
        public bool ClosedOnSgm { get; set; }
        public string Code { get; set; }
        public string CodeAndName { get; set; }
        public string CodeAuxiliar { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime ExpectedHours { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdCostCenter { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid? IdMachine { get; set; }
        /// <summary>
        /// Both ids are nullable and are null when the task has no machine or no parent.
        /// </summary>
        public Guid? IdParent { get; set; }
        public Guid IdTaskManagementProfile { get; set; }
        public Guid IdTaskManagementUnits { get; set; }
        /// <summary>
        /// No check in this class keeps MinNumberEmployees at or below MaxNumberEmployees.
        /// </summary>
        public int MaxNumberEmployees { get; set; }
        public int MinNumberEmployees { get; set; }
        public string Name { get; set; }
        public string NameDevice { get; set; }
        public string Observations { get; set; }
        public int TaskManagementIndexType { get; set; }
        public int TaskManagementIndexValue { get; set; }
    }
}
