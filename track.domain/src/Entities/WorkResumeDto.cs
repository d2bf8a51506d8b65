/*
 * One employee's day in the WorkResume table: ten DateTime fields M1 to M10, start and end of day,
 * amounts of effective, extra, night, holiday and break time, and approval and state flags.
 * Durations are stored as DateTime columns measured from AppConstants.GetMinimunDate(): each
 * NotMapped TimeSpan companion returns the column minus that base date, and its setter stores the
 * base date plus the span, so 2 h 30 min is kept as the base date plus 2 h 30 min and reads back
 * as the same span. Every such column starts at the base date, which reads as a zero span.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("WorkResume")]
    public class WorkResumeDto
    {
        [Key]
        public Guid IdWorkResume { get; set; }
        public string AbsenceDescription { get; set; }
        public string AbsenceDescriptionCode { get; set; }
        public string AbsenceDescriptionDetails { get; set; }
        public string AbsenceDescriptionOnlyName { get; set; }
        public int AbsenceHours { get; set; }
        public int AbsenceMinutes { get; set; }
        public string BackColor { get; set; }
        public DateTime BreakHours { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// The span comes from subtracting the base date, not from the time of day, so a span of 26
        /// h moves the stored value onto the next day and still reads back as 26 h.
        /// </summary>
        [NotMapped]
        public TimeSpan BreakHoursTimeSpan { get { return BreakHours - AppConstants.GetMinimunDate(); } set { BreakHours = AppConstants.GetMinimunDate().Add(value); } }
        /// <summary>
        /// Unlike the other spans, this one has no DateTime column behind it: it is a plain
        /// property holding its own value.
        /// </summary>
        [NotMapped]
        public TimeSpan BreakHoursToRemoveTimeSpan { get; set; }
        public bool ChangedSchedule { get; set; }
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }
        public string Comments { get; set; }
        public string Compensation { get; set; }
        public DateTime CompensatoryBreak { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// An int of seconds kept beside the DateTime CompensatoryBreak; neither is derived from
        /// the other in this class.
        /// </summary>
        public int CompensatoryBreakSeconds { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Day, Month and Year are separate ints beside Date; nothing here fills them from Date, so
        /// set them together when a row is built.
        /// </summary>
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool DriveHour { get; set; }
        public DateTime EfectiveWorkHours { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// A flag beside EfectiveWorkHours and EfectiveWorkHoursManualValue; this class keeps both
        /// values and does not pick one by the flag.
        /// </summary>
        public bool EfectiveWorkHoursManual { get; set; }
        public DateTime EfectiveWorkHoursManualValue { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan EfectiveWorkHoursManualValueTimeSpan { get { return EfectiveWorkHoursManualValue - AppConstants.GetMinimunDate(); } set { EfectiveWorkHoursManualValue = AppConstants.GetMinimunDate().Add(value); } }
        [NotMapped]
        public TimeSpan EfectiveWorkHoursTimeSpan { get { return EfectiveWorkHours - AppConstants.GetMinimunDate(); } set { EfectiveWorkHours = AppConstants.GetMinimunDate().Add(value); } }
        /// <summary>
        /// EndOfDay, StartOfDay, ExtraStart, ExtraEnd, ExtraNightStart and ExtraNightEnd have no
        /// TimeSpan companion and are used as DateTime values as stored.
        /// </summary>
        public DateTime EndOfDay { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExpectedBreakHours { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan ExpectedBreakHoursTimeSpan { get { return ExpectedBreakHours - AppConstants.GetMinimunDate(); } set { ExpectedBreakHours = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime ExtraDiurnal { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan ExtraDiurnalTimeSpan { get { return ExtraDiurnal - AppConstants.GetMinimunDate(); } set { ExtraDiurnal = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime ExtraEnd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExtraHours { get; set; } = AppConstants.GetMinimunDate();
        public bool ExtraHoursAproved { get; set; }
        /// <summary>
        /// ExtraHours, ExtraHoursManualValue and ExtraHoursOriginalValue are three separate
        /// columns, each starting at the base date, and this class copies none of them into
        /// another.
        /// </summary>
        public bool ExtraHoursManual { get; set; }
        public DateTime ExtraHoursManualValue { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan ExtraHoursManualValueTimeSpan { get { return ExtraHoursManualValue - AppConstants.GetMinimunDate(); } set { ExtraHoursManualValue = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime ExtraHoursOriginalValue { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan ExtraHoursTimeSpan { get { return ExtraHours - AppConstants.GetMinimunDate(); } set { ExtraHours = AppConstants.GetMinimunDate().Add(value); } }
        /// <summary>
        /// Text, not a DateTime: its companion parses with Conversions.GetTimeSpanFromString and
        /// writes with Conversions.TimeSpanToHourFormat, not the base-date arithmetic of the other
        /// spans, and it is kept apart from ExtraHours, so setting one leaves the other as it was.
        /// </summary>
        public string ExtraHoursToDisplay { get; set; }
        [NotMapped]
        public TimeSpan ExtraHoursToDisplayTimeSpan { get { return Helpers.Conversions.GetTimeSpanFromString(ExtraHoursToDisplay); } set { ExtraHoursToDisplay = Helpers.Conversions.TimeSpanToHourFormat(value); } }
        public DateTime ExtraNight { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExtraNightEnd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExtraNightStart { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan ExtraNightTimeSpan { get { return ExtraNight - AppConstants.GetMinimunDate(); } set { ExtraNight = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime ExtraStart { get; set; } = AppConstants.GetMinimunDate();
        public bool Fault { get; set; }
        public DateTime FullEfectiveWorkHours { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan FullEfectiveWorkHoursTimeSpan { get { return FullEfectiveWorkHours - AppConstants.GetMinimunDate(); } set { FullEfectiveWorkHours = AppConstants.GetMinimunDate().Add(value); } }
        public string Fundament { get; set; }
        public bool HasAbsencesToApprove { get; set; }
        /// <summary>
        /// HasExceptions and IsPackageHoursDay are ints, while the other Has and Is fields are
        /// bools.
        /// </summary>
        public int HasExceptions { get; set; }
        public bool HasHoursPackageToApprove { get; set; }
        public bool HasMovementsToApprove { get; set; }
        public bool HasVacationsToApprove { get; set; }
        public DateTime HolidayAfter8h { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan HolidayAfter8hTimeSpan { get { return HolidayAfter8h - AppConstants.GetMinimunDate(); } set { HolidayAfter8h = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime HolidayUntil8h { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan HolidayUntil8hTimeSpan { get { return HolidayUntil8h - AppConstants.GetMinimunDate(); } set { HolidayUntil8h = AppConstants.GetMinimunDate().Add(value); } }
        /// <summary>
        /// HoursEfectiveWork, HoursExpectedWork and the other Hours floats are stored numbers of
        /// their own; apart from HoursExtra, this class does not compute them from the DateTime
        /// columns.
        /// </summary>
        public float HoursEfectiveWork { get; set; }
        public float HoursEfectiveWorkManualValue { get; set; }
        public float HoursExpectedWork { get; set; }
        /// <summary>
        /// Counts minutes from ExtraHours as Hour * 60 + Minute, so a stored 02:30 gives 150.
        /// Seconds are dropped, and since Hour is only the time of day, whole days in a span of 24
        /// h or more are not counted, unlike ExtraHoursTimeSpan.
        /// </summary>
        [NotMapped]
        public float HoursExtra => ExtraHours.Hour * 60 + ExtraHours.Minute;
        public float HoursExtraManual { get; set; }
        public float HoursExtraOriginal { get; set; }
        public float HoursLateTime { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public Guid IdWorkInformation { get; set; }
        public bool Isento { get; set; }
        public bool IsHoliday { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool IsOnAbsences { get; set; }
        public bool IsOnVacancies { get; set; }
        public int IsPackageHoursDay { get; set; }
        public bool IsTeleworkDay { get; set; }
        public bool Late { get; set; }
        public DateTime LateTime { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan LateTimeTimeSpan { get { return LateTime - AppConstants.GetMinimunDate(); } set { LateTime = AppConstants.GetMinimunDate().Add(value); } }
        /// <summary>
        /// Ten DateTime fields M1 to M10, declared as M1, M10, M2 onward; each starts at the base
        /// date and none has a TimeSpan companion.
        /// </summary>
        public DateTime M1 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M10 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M2 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M3 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M4 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M5 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M6 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M7 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M8 { get; set; } = AppConstants.GetMinimunDate();
        public DateTime M9 { get; set; } = AppConstants.GetMinimunDate();
        public int Meal { get; set; }
        public DateTime MinWorkHours { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan MinWorkHoursTimeSpan { get { return MinWorkHours - AppConstants.GetMinimunDate(); } set { MinWorkHours = AppConstants.GetMinimunDate().Add(value); } }
        public int Month { get; set; }
        public DateTime NightWork { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan NightWorkTimeSpan { get { return NightWork - AppConstants.GetMinimunDate(); } set { NightWork = AppConstants.GetMinimunDate().Add(value); } }
        public bool NotTratedExceptions { get; set; }
        public string Observations { get; set; }
        public bool RemoveBreakHour { get; set; }
        public DateTime StartOfDay { get; set; } = AppConstants.GetMinimunDate();
        public bool SystemAbsencesDeleted { get; set; }
        public string TextColor { get; set; }
        public bool ValidatedForExport { get; set; }
        public string ValidationObs { get; set; }
        /// <summary>
        /// The complementary break amounts have TimeSpan companions; the required break amounts
        /// below do not, so subtract AppConstants.GetMinimunDate() to read those as spans.
        /// </summary>
        public DateTime WeeklyComplementaryBreakAfter8h { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan WeeklyComplementaryBreakAfter8hTimeSpan { get { return WeeklyComplementaryBreakAfter8h - AppConstants.GetMinimunDate(); } set { WeeklyComplementaryBreakAfter8h = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime WeeklyComplementaryBreakUntil8h { get; set; } = AppConstants.GetMinimunDate();
        [NotMapped]
        public TimeSpan WeeklyComplementaryBreakUntil8hTimeSpan { get { return WeeklyComplementaryBreakUntil8h - AppConstants.GetMinimunDate(); } set { WeeklyComplementaryBreakUntil8h = AppConstants.GetMinimunDate().Add(value); } }
        public DateTime WeeklyRequiredBreakAfter8h { get; set; } = AppConstants.GetMinimunDate();
        public DateTime WeeklyRequiredBreakUntil8h { get; set; } = AppConstants.GetMinimunDate();
        public int Year { get; set; }
    }
}
