/*
 * Tagged for the EmployeesFingerPrint table, this class links one employee to one fingerprint
 * record through two Guid references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesFingerPrint")]
    public class EmployeeFingerPrintDto
    {
        /// <summary>
        /// The row's own key, separate from the two joined ids.
        /// </summary>
        [Key]
        public Guid IdEmployeesFingerPrint { get; set; }
        /// <summary>
        /// Nullable; null when no deletion time is recorded.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFingerPrint { get; set; }
    }
}
