using System;
using System.Collections.Generic;
using track.domain.Attributes;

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
        public DateTime Duration { get; set; }
        public DateTime EndOfBreak { get; set; }
        public DateTime EndOfBreakNextDay { get; set; }
        public DateTime EntryHour { get; set; }
        public DateTime EntryHourDate { get; set; }
        public DateTime ExitHour { get; set; }
        public DateTime ExitHourDate { get; set; }
        public Guid IdSchedules { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsNew { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        public DateTime StartExitHourDate { get; set; }
        public DateTime StartOfBreak { get; set; }
        public DateTime StartOfBreakNextDay { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StopEntryHourDate { get; set; }
        public DateTime StopExitHour { get; set; }
        public DateTime StopExitHourDate { get; set; }
        public TimeSpan TsDuration { get; set; }
        public TimeSpan TsInterval { get; set; }
    }
}
