using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    /// <summary>A device's counts entered by hand: a CountPeople row of the device (type 0), read as its latest count.</summary>
    [TableName("CountPeople")]
    public class CountPeopleManualValueDto
    {
        [Key]
        public Guid IdCountPeople { get; set; }
        [NotMapped]
        public DateTime Date { get => RegisterDate; set => RegisterDate = value; }
        public Guid IdDevices { get; set; }
        [NotMapped]
        public int NumberEntries { get => EntryValue; set => EntryValue = value; }
        [NotMapped]
        public int NumberExits { get => ExitValue; set => ExitValue = value; }

        // The CountPeople columns under their own names.
        public DateTime RegisterDate { get; set; }
        public int EntryValue { get; set; }
        public int ExitValue { get; set; }
    }
}
