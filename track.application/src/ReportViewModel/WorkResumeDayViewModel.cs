/*
 * Holds what is shown for one employee on one day of a work summary. That covers the employee, the
 * date and its texts, and up to five entry and exit movements. It also keeps the expected,
 * effective and extra hours, with the extra hours split into many kinds. Hours-package balances,
 * absences, vacations, schedule info, colours and flags complete the row. Most values are
 * preformatted strings, and a few numbers are also kept as float, DateTime or bool.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WorkResumeDayViewModel
    {
        public string AbsenceInfo { get; set; } = string.Empty;
        public string BackColor { get; set; } = string.Empty;
        /// <summary>
        /// Closed and ClosedToEmployees are separate flags; this class does not tie one to the
        /// other.
        /// </summary>
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }
        public DateTime Date { get; set; }
        public string DateStr { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string DiurnalWork { get; set; } = string.Empty;
        /// <summary>
        /// EfectiveHours sits beside EfectiveHoursOriginal and EfectiveWorkHoursManualValue, with
        /// EfectiveWorkHoursManual as a flag, so a row can carry the current, original and manual
        /// texts together; nothing here picks between them.
        /// </summary>
        public string EfectiveHours { get; set; } = string.Empty;
        public string EfectiveHoursOriginal { get; set; } = string.Empty;
        public bool EfectiveWorkHoursManual { get; set; }
        public string EfectiveWorkHoursManualValue { get; set; } = string.Empty;
        /// <summary>
        /// EndOfDay and StartOfDay are full DateTime values kept apart from Date.
        /// </summary>
        public DateTime EndOfDay { get; set; }
        public bool Exists { get; set; }
        /// <summary>
        /// Each ExtraHours property holds one kind of extra time as its own text; none is summed
        /// from the others here, so changing one leaves the rest as they are.
        /// </summary>
        public string ExpectedHours { get; set; } = string.Empty;
        public string ExtraHours { get; set; } = string.Empty;
        public string ExtraHoursAfterLimit { get; set; } = string.Empty;
        public string ExtraHoursDay { get; set; } = string.Empty;
        public string ExtraHoursDefault { get; set; } = string.Empty;
        public string ExtraHoursFirstExtraHour { get; set; } = string.Empty;
        public string ExtraHoursFirstExtraHourNight { get; set; } = string.Empty;
        public string ExtraHoursHolidays { get; set; } = string.Empty;
        public string ExtraHoursManualValue { get; set; } = string.Empty;
        public string ExtraHoursNight { get; set; } = string.Empty;
        public string ExtraHoursNocturnal { get; set; } = string.Empty;
        public string ExtraHoursOnDayOff { get; set; } = string.Empty;
        public string ExtraHoursOnDayOffNight { get; set; } = string.Empty;
        public string ExtraHoursOriginalValue { get; set; } = string.Empty;
        public string ExtraHoursSaturdays { get; set; } = string.Empty;
        public string ExtraHoursSecondExtraHour { get; set; } = string.Empty;
        public string ExtraHoursSecondExtraHourNight { get; set; } = string.Empty;
        public string ExtraHoursSundays { get; set; } = string.Empty;
        public string ExtraHoursThirdExtraHour { get; set; } = string.Empty;
        public string ExtraHoursUntilLimit { get; set; } = string.Empty;
        public string ExtraHoursWorkOnHolidays { get; set; } = string.Empty;
        public string ExtraHoursWorkOnSaturdays { get; set; } = string.Empty;
        public string ExtraHoursWorkOnSundays { get; set; } = string.Empty;
        public string ExtraInfo { get; set; } = string.Empty;
        public bool Faults { get; set; }
        public string FullEfectiveWorkHours { get; set; } = string.Empty;
        /// <summary>
        /// HasAbsences, HasVacations and IsDayOff are strings, unlike the bool Faults and
        /// HasErrors, so they carry text rather than a true or false value.
        /// </summary>
        public string HasAbsences { get; set; } = string.Empty;
        public bool HasErrors { get; set; }
        public string HasVacations { get; set; } = string.Empty;
        /// <summary>
        /// HoursEfectiveWork, HoursExpectedWork, HoursExtra and HoursLateTime are float numbers
        /// kept next to the string fields.
        /// </summary>
        public float HoursEfectiveWork { get; set; }
        public float HoursExpectedWork { get; set; }
        public float HoursExtra { get; set; }
        public float HoursLateTime { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdHoursPackageResume { get; set; }
        public Guid IdWorkResume { get; set; }
        public string IsDayOff { get; set; } = string.Empty;
        public string Late { get; set; } = string.Empty;
        /// <summary>
        /// M1 to M10 are ten DateTime values declared in name order (M1, M10, M2 and so on); a
        /// DateTime cannot be null, so an unset one reads as DateTime.MinValue.
        /// </summary>
        public DateTime M1 { get; set; }
        public DateTime M10 { get; set; }
        public DateTime M2 { get; set; }
        public DateTime M3 { get; set; }
        public DateTime M4 { get; set; }
        public DateTime M5 { get; set; }
        public DateTime M6 { get; set; }
        public DateTime M7 { get; set; }
        public DateTime M8 { get; set; }
        public DateTime M9 { get; set; }
        /// <summary>
        /// MovEntry1 to MovEntry5 and MovExit1 to MovExit5 give room for five entry and exit pairs
        /// as text; there is no field for a sixth pair.
        /// </summary>
        public string MovEntry1 { get; set; } = string.Empty;
        public string MovEntry2 { get; set; } = string.Empty;
        public string MovEntry3 { get; set; } = string.Empty;
        public string MovEntry4 { get; set; } = string.Empty;
        public string MovEntry5 { get; set; } = string.Empty;
        public string MovExit1 { get; set; } = string.Empty;
        public string MovExit2 { get; set; } = string.Empty;
        public string MovExit3 { get; set; } = string.Empty;
        public string MovExit4 { get; set; } = string.Empty;
        public string MovExit5 { get; set; } = string.Empty;
        public string MovementsDetails { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string NightWork { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Observations { get; set; } = string.Empty;
        /// <summary>
        /// The package-hours texts are the day balance with its Manual and Original forms, the
        /// month balance, the accumulated month balance and the value from the month before.
        /// </summary>
        public string PackageHoursBalanceDay { get; set; } = string.Empty;
        public string PackageHoursBalanceDayManual { get; set; } = string.Empty;
        public string PackageHoursBalanceDayOriginal { get; set; } = string.Empty;
        public string PackageHoursBalanceMonth { get; set; } = string.Empty;
        public string PackageHoursBalanceMonthAccumulated { get; set; } = string.Empty;
        public string PackageHoursMonthBefore { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string ScheduleInfo { get; set; } = string.Empty;
        public DateTime StartOfDay { get; set; }
        public string TextColor { get; set; } = string.Empty;
        /// <summary>
        /// WeekCalc is an int week value held apart from Date.
        /// </summary>
        public int WeekCalc { get; set; }
        public string WeekDayName { get; set; } = string.Empty;
        public string Zones { get; set; } = string.Empty;
    }
}
