/*
 * Untagged carrier of entry and exit numbers for one device on one date.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class CountPeopleManualValueDto
    {
        public DateTime Date { get; set; }
        public Guid IdDevices { get; set; }
        public int NumberEntries { get; set; }
        public int NumberExits { get; set; }
    }
}
