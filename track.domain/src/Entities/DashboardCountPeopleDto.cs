/*
 * Carries one device's entry and exit figures for a dashboard. Unlike the table rows beside it, it
 * has no TableName attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class DashboardCountPeopleDto
    {
        public int EntryValue { get; set; }
        public int ExitValue { get; set; }
        public Guid IdDevices { get; set; }
        public int MovimentTypeImg { get; set; }
        public int NumberEntryExit { get; set; }
    }
}
