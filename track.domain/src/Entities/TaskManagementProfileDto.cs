/*
 * Describes a task profile row: a Guid key, a name, the lowercase-named taskProfileDescription,
 * who added it and when, and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TaskManagementProfile")]
    public class TaskManagementProfileDto
    {
        [Key]
        public Guid IdTaskManagementProfile { get; set; }
        /// <summary>
        /// Starts from AppConstants.GetMinimunDate() until an add time is set.
        /// </summary>
        public DateTime AddedHour { get; set; } = AppConstants.GetMinimunDate();
        public string AddedUser { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
        public string taskProfileDescription { get; set; }
    }
}
