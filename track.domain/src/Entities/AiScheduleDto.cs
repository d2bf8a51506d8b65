/*
 * Holds one row of the AiSchedule table: the schedule an employee has on a given Date. IsManual
 * tells a hand-set entry from others, and the row carries creation and update stamps.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AiSchedule")]
    public class AiScheduleDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public bool IsManual { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
