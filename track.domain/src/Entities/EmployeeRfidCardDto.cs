/*
 * Tagged for the EmployeesRfidCards table, this class links one employee to one RFID card record
 * by Guid references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesRfidCards")]
    public class EmployeeRfidCardDto
    {
        /// <summary>
        /// The row's own key, separate from both joined ids.
        /// </summary>
        [Key]
        public Guid IdEmployeesRfidCards { get; set; }
        /// <summary>
        /// Nullable; null when no deletion time is recorded.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdRfidCards { get; set; }
    }
}
