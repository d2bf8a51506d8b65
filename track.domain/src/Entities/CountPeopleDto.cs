/*
 * Row of the CountPeople table: the entry and exit counts of the device in IdDevices, keyed by
 * IdCountPeople and typed by the CountPeopleType enum in TypeRegister.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("CountPeople")]
    public class CountPeopleDto
    {
        [Key]
        public Guid IdCountPeople { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int EntryValue { get; set; }
        public int ExitValue { get; set; }
        public Guid IdDevices { get; set; }
        public DateTime RegisterDate { get; set; } = AppConstants.GetMinimunDate();
        public CountPeopleType TypeRegister { get; set; }
    }
}
