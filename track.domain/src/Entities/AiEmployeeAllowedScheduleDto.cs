/*
 * Holds one row of the AiEmployeeAllowedSchedule table, tying an employee to a schedule from
 * StartDate on, with a flag that marks the base schedule.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AiEmployeeAllowedSchedule")]
    public class AiEmployeeAllowedScheduleDto
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// Null leaves the range with no end.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public bool IsBaseSchedule { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? UpdatedAt { get; set; }
    }
}
