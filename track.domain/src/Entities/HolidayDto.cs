using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Holidays")]
    public class HolidayDto
    {
        [Key]
        public Guid IdHolidays { get; set; }
        /// <summary>The holiday's date from Day, Month and Year; a Fixed one falls on its day and month in every year.</summary>
        [NotMapped]
        public HolidayDate Date => new HolidayDate(this);
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public bool Fixed { get; set; }
        public bool HalfDay { get; set; }
        public Guid HolidayCity { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public int Year { get; set; }
    }

    /// <summary>A holiday's date, equal to each day it falls on (compared with ==).</summary>
    public readonly struct HolidayDate
    {
        private readonly HolidayDto holiday;
        public HolidayDate(HolidayDto holiday) { this.holiday = holiday; }
        public static bool operator ==(HolidayDate date, DateTime day) => date.holiday.Day == day.Day && date.holiday.Month == day.Month && (date.holiday.Fixed || date.holiday.Year == day.Year);
        public static bool operator !=(HolidayDate date, DateTime day) => !(date == day);
        public override bool Equals(object obj) => obj is DateTime day && this == day;
        public override int GetHashCode() => holiday.Month * 32 + holiday.Day;
        public override string ToString() => holiday.Fixed ? $"{holiday.Day:00}/{holiday.Month:00}" : $"{holiday.Day:00}/{holiday.Month:00}/{holiday.Year}";
    }
}
