/*
 * Tagged for the EmployeeTrainingTarget table, this class sets the required training minutes for
 * one employee in one year.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeeTrainingTarget")]
    public class EmployeeTrainingTargetDto
    {
        [Key]
        public Guid IdEmployeeTrainingTarget { get; set; }
        /// <summary>
        /// Nullable; null when no deletion time is set.
        /// </summary>
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Plain int; 0 when unset, and negatives are not rejected here.
        /// </summary>
        public int RequiredMinutes { get; set; }
        /// <summary>
        /// Any int is accepted as the year.
        /// </summary>
        public int Year { get; set; }
    }
}
