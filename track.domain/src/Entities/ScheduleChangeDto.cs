using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("SchedulesChanges")]
    public class ScheduleChangeDto
    {
        [Key]
        public Guid IdSchedulesChanges { get; set; }
        public string Comments { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdScheduleAfter { get; set; }
        public Guid IdScheduleBefore { get; set; }
        /// <summary>The change's id as the pages and the logic name it: the key (the table also keeps it in its own column).</summary>
        public Guid IdSchedulesChange { get => IdSchedulesChanges; set => IdSchedulesChanges = value; }
        public int Month { get; set; }
        public int Status { get; set; }
        /// <summary>SchedulesChanges.status: the requests are 0 pending, 1 approved, 2 refused.</summary>
        public enum Statuses
        {
            Approved = 1
        }
        public DateTime? UpdatedAt { get; set; }
        public int Year { get; set; }
    }
}
