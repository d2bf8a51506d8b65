/*
 * Describes a task unit with a Guid key, a name, an active flag and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TaskManagementUnits")]
    public class TaskManagementUnitDto
    {
        [Key]
        public Guid IdTaskManagementUnits { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// Id is an alias of IdTaskManagementUnits, so setting either one changes both. NotMapped
        /// keeps the alias out of the columns.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdTaskManagementUnits; } set { IdTaskManagementUnits = value; } }
        public bool IsActive { get; set; }
        public string Name { get; set; }
    }
}
