/*
 * Tagged for the EmployeesFace table, this class links one employee to one face record through two
 * Guid references.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesFace")]
    public class EmployeeFaceDto
    {
        /// <summary>
        /// The row's own key, separate from the employee and face ids it joins.
        /// </summary>
        [Key]
        public Guid IdEmployeesFace { get; set; }
        /// <summary>
        /// Nullable, so a link with no deletion time stays null.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFace { get; set; }
    }
}
