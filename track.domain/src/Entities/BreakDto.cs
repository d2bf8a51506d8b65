/*
 * Holds one row of the Breaks table: a break within the schedule named by IdSchedules, of the type
 * given by BreakType. Its times are DateTime values, many paired with a Date twin and some with
 * NextDay variants, and each starts at AppConstants.GetMinimunDate(). IsNew, TsDuration and
 * TsInterval are marked NotMapped and hold in-memory state only.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Breaks")]
    public class BreakDto
    {
        [Key]
        public Guid IdBreaks { get; set; }
        public Guid BreakType { get; set; }
        public bool CountToRemoveLunchHour { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// Duration is a DateTime, not a TimeSpan. TsDuration is the unmapped TimeSpan counterpart,
        /// and nothing in this class keeps the two in step.
        /// </summary>
        public DateTime Duration { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EndOfBreak { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EndOfBreakNextDay { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EntryHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdSchedules { get; set; }
        /// <summary>
        /// IsDeleted is a stored flag separate from the nullable DeletedAt, and nothing here ties
        /// the two together.
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
        public DateTime StartEntryHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartEntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartOfBreak { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartOfBreakNextDay { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopEntryHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopEntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Not stored, so a loaded row holds default(TimeSpan), which is zero, until code sets it.
        /// </summary>
        [NotMapped]
        public TimeSpan TsDuration { get; set; }
        [NotMapped]
        public TimeSpan TsInterval { get; set; }
    }
}
