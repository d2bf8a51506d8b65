/*
 * Tagged for the EmployeesZones table, this class links one employee to one zone by Guid
 * references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesZones")]
    public class EmployeeZoneDto
    {
        /// <summary>
        /// The row's own key, separate from both joined ids.
        /// </summary>
        [Key]
        public Guid IdEmployeesZones { get; set; }
        /// <summary>
        /// Nullable; null when no deletion time is recorded.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdZones { get; set; }
    }
}
