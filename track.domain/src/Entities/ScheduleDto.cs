/*
 * Record with a TableName attribute for Schedules: one work schedule's code, name, colours, flags
 * and a large set of time settings. Most time fields are non-nullable DateTime values that start
 * at AppConstants.GetMinimunDate(), and MinWeekWorkHoursTimeSpan reads one of them as an offset
 * from that same value. NotMapped members hold working state: BreaksList next to the stored Breaks
 * string, two TimeSpan fields that callers fill, and Id as an alias of the key. DeepClone hands
 * the instance to Conversions.DeepClone.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Helpers;
using System.Drawing;

namespace track.domain.Entities
{
    [TableName("Schedules")]
    public class ScheduleDto
    {
        [Key]
        public Guid IdSchedules { get; set; }
        public string Abbreviation { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        /// <summary>
        /// Here BackColorAsColor and TextColorAsColor are plain stored strings rather than Color
        /// conversions, so this class does no parsing.
        /// </summary>
        public string BackColorAsColor { get; set; }
        public string Breaks { get; set; }
        /// <summary>
        /// Nothing in this class fills BreaksList from Breaks or writes it back, so callers must
        /// keep the two in step.
        /// </summary>
        [NotMapped]
        public List<BreakDto> BreaksList { get; set; }
        public bool ChangedSchedule { get; set; }
        public string Code { get; set; }
        public string Color { get; set; }
        public bool CountAsNightHours { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Returns what Conversions.DeepClone gives for this instance; the NotMapped members, such
        /// as BreaksList and the TimeSpan fields, belong to the object that is handed over.
        /// </summary>
        public ScheduleDto DeepClone()
        {
            return Conversions.DeepClone(this);
        }
        public DateTime? DeletedAt { get; set; }
        public bool EmployeeHasSchedule { get; set; }
        public bool Enabled { get; set; }
        public DateTime EndOfDay { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EntryHour { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Each hour field has a matching Date field (EntryHour and EntryHourDate, FixedStart1 and
        /// FixedStart1Date, and so on); this class does not derive one from the other.
        /// </summary>
        public DateTime EntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        public bool Fixed1 { get; set; }
        public bool Fixed2 { get; set; }
        public DateTime FixedStart1 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStart1Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStart2 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStart2Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStop1 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStop1Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStop2 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime FixedStop2Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime HourToChangeDay { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// NotMapped alias for IdSchedules, so the key is stored once.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdSchedules; } set { IdSchedules = value; } }
        public Guid IdEmployees { get; set; }
        public bool IgnoreBreakHours { get; set; }
        public bool IsEmpty { get; set; }
        public bool Isento { get; set; }
        public DateTime IsentoBreakTime { get; set; } = AppConstants.GetMinimunDate();
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public DateTime MinMonthWorkHours { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Minutes as a double, held beside MinWeekWorkHours; this class does not keep the two in
        /// step.
        /// </summary>
        public double MinutesMinWeekWorkHours { get; set; }
        public DateTime MinWeekWorkHours { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Converts between a TimeSpan and the stored DateTime as an offset from
        /// AppConstants.GetMinimunDate(). Setting 40 hours stores that base plus 1 day 16 hours,
        /// and reading subtracts the base to give back 40:00, so the round trip is exact. A stored
        /// value earlier than the base reads as a negative span.
        /// </summary>
        [NotMapped]
        public TimeSpan MinWeekWorkHoursTimeSpan { get { return MinWeekWorkHours - AppConstants.GetMinimunDate(); } set { MinWeekWorkHours = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime MinWorkHours { get; set; } = AppConstants.GetMinimunDate();
        public bool MonthIsento { get; set; }
        public string Name { get; set; }
        public DateTime NotDiscountBreakIfWorkLessThan { get; set; } = AppConstants.GetMinimunDate();
        public int NotDiscountBreakIfWorkLessThanMinutes { get; set; }
        public bool SchoolSchedule { get; set; }
        public DateTime StartEntryHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartEntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartOfDay { get; set; } = AppConstants.GetMinimunDate();
        public bool StartPreviousDay { get; set; }
        public DateTime StopEntryHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopEntryHourDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopExitHour { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StopExitHourDate { get; set; } = AppConstants.GetMinimunDate();
        public string TextColor { get; set; }
        public string TextColorAsColor { get; set; }
        public DateTime ToleranceMonthIsento { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ToleranceWeekIsento { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan TsExpectedWorkHours { get; set; }
        [NotMapped]
        public TimeSpan TsIsentoBreakTime { get; set; }
        public bool WeeklyComplementaryBreak { get; set; }
        public bool WeeklyRequiredBreak { get; set; }
        public bool WeekSchedule { get; set; }
    }
}
