/*
 * Holds one row of the Alarm table: a named alarm with a date and a time kept both as text and as
 * a DateTime. It also holds repeat settings, and targets either all devices or a list of device
 * ids packed into one string.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Alarm")]
    public class AlarmDto
    {
        [Key]
        public Guid IdAlarm { get; set; }
        public int Active { get; set; }
        public bool AllDevices { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public string DaysToRepeat { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DevicesIds { get; set; }
        public string Name { get; set; }
        public int Relay { get; set; }
        public int Repeat { get; set; }
        public int SecondsToPlay { get; set; }
        public string Time { get; set; }
        public DateTime TimeDateTime { get; set; } = AppConstants.GetMinimunDate();
    }
}
