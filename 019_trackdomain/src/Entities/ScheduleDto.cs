using System;
using System.Collections.Generic;
using track.domain.Attributes;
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
        public string BackColorAsColor { get; set; }
        public string Breaks { get; set; }
        public List<BreakDto> BreaksList { get; set; }
        public bool ChangedSchedule { get; set; }
        public string Code { get; set; }
        public string Color { get; set; }
        public bool CountAsNightHours { get; set; }
        public DateTime Date { get; set; }
        public ScheduleDto DeepClone()
        {
            return Conversions.DeepClone(this);
        }
        public DateTime? DeletedAt { get; set; }
        public bool EmployeeHasSchedule { get; set; }
        public bool Enabled { get; set; }
        public DateTime EndOfDay { get; set; }
        public DateTime EntryHour { get; set; }
        public DateTime EntryHourDate { get; set; }
        public DateTime ExitHour { get; set; }
        public DateTime ExitHourDate { get; set; }
        public bool Fixed1 { get; set; }
        public bool Fixed2 { get; set; }
        public DateTime FixedStart1 { get; set; }
        public DateTime FixedStart1Date { get; set; }
        public DateTime FixedStart2 { get; set; }
        public DateTime FixedStart2Date { get; set; }
        public DateTime FixedStop1 { get; set; }
        public DateTime FixedStop1Date { get; set; }
        public DateTime FixedStop2 { get; set; }
        public DateTime FixedStop2Date { get; set; }
        public DateTime HourToChangeDay { get; set; }
        [NotMapped]
        public Guid Id { get { return IdSchedules; } set { IdSchedules = value; } }
        public Guid IdEmployees { get; set; }
        public bool IgnoreBreakHours { get; set; }
        public bool IsEmpty { get; set; }
        public bool Isento { get; set; }
        public DateTime IsentoBreakTime { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public DateTime MinMonthWorkHours { get; set; }
        public double MinutesMinWeekWorkHours { get; set; }
        public DateTime MinWeekWorkHours { get; set; }
        public TimeSpan MinWeekWorkHoursTimeSpan { get; set; }
        public DateTime MinWorkHours { get; set; }
        public bool MonthIsento { get; set; }
        public string Name { get; set; }
        public DateTime NotDiscountBreakIfWorkLessThan { get; set; }
        public int NotDiscountBreakIfWorkLessThanMinutes { get; set; }
        public bool SchoolSchedule { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        public DateTime StartExitHourDate { get; set; }
        public DateTime StartOfDay { get; set; }
        public bool StartPreviousDay { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StopEntryHourDate { get; set; }
        public DateTime StopExitHour { get; set; }
        public DateTime StopExitHourDate { get; set; }
        public string TextColor { get; set; }
        public string TextColorAsColor { get; set; }
        public DateTime ToleranceMonthIsento { get; set; }
        public DateTime ToleranceWeekIsento { get; set; }
        public TimeSpan TsExpectedWorkHours { get; set; }
        public TimeSpan TsIsentoBreakTime { get; set; }
        public bool WeeklyComplementaryBreak { get; set; }
        public bool WeeklyRequiredBreak { get; set; }
        public bool WeekSchedule { get; set; }
    }
}
