/*
 * Carries one employee's row of a daily hour-package resume grid: identity and department, the
 * weekday, up to four entry and exit pairs, hour figures, absence text, two flags and four
 * package-hour balance values. Apart from the id, the number, the date and the flags, every value
 * is a string that defaults to empty, so consumers read unset text as empty rather than null.
 */
using System;

namespace track.application.Dtos.Reports
{
    /// <summary>Daily hour-package resume row.</summary>
    public class HourPackageDayResumeGridRowDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Date is the only nullable member, so a row can exist without a date.
        /// </summary>
        public DateTime? Date { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string WeekDayName { get; set; } = string.Empty;
        /// <summary>
        /// Entry and exit pairs are numbered 1 to 4, and any pair that is not set stays an empty
        /// string.
        /// </summary>
        public string MovEntry1 { get; set; } = string.Empty;
        public string MovExit1 { get; set; } = string.Empty;
        public string MovEntry2 { get; set; } = string.Empty;
        public string MovExit2 { get; set; } = string.Empty;
        public string MovEntry3 { get; set; } = string.Empty;
        public string MovExit3 { get; set; } = string.Empty;
        public string MovEntry4 { get; set; } = string.Empty;
        public string MovExit4 { get; set; } = string.Empty;
        public string ExpectedHours { get; set; } = string.Empty;
        public string EffectiveHours { get; set; } = string.Empty;
        public string ExtraHours { get; set; } = string.Empty;
        public string Late { get; set; } = string.Empty;
        public string AbsenceInfo { get; set; } = string.Empty;
        public string MovementsDetails { get; set; } = string.Empty;
        public bool HourPackageApproved { get; set; }
        public bool JustificationByEmployee { get; set; }
        public string PackageHoursMonthBefore { get; set; } = string.Empty;
        public string PackageHoursBalanceDay { get; set; } = string.Empty;
        public string PackageHoursBalanceMonth { get; set; } = string.Empty;
        public string PackageHoursBalanceMonthAccumulated { get; set; } = string.Empty;
    }
}
