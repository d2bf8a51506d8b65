/*
 * Tagged for the EmployeesFaceVisibleLight table, this class links one employee to one
 * visible-light face record by two Guid references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesFaceVisibleLight")]
    public class EmployeeFaceVisibleLightDto
    {
        /// <summary>
        /// The row's own key, distinct from both ids it joins.
        /// </summary>
        [Key]
        public Guid IdEmployeesFaceVisibleLight { get; set; }
        /// <summary>
        /// Nullable; left null when no deletion time is set.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFaceVisibleLight { get; set; }
    }
}
