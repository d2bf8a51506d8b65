/*
 * Gathers one employee's movement, schedule and hour-package settings in a single object with no
 * table attributes or key. Every member is an auto-property with no initializer, so a new instance
 * has every bool false, every int 0, every string null and both DateTime fields at
 * default(DateTime) until a caller fills them. Nothing inside relates one property to another:
 * flags that look exclusive can all be true together, and limit pairs carry no ordering check. The
 * ints carry no unit; names mentioning minutes or percentages state what callers must agree on,
 * not anything this class enforces. One flag also appears on EmployeeParametersDto under the same
 * name.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeParameterSettings
    {
        public bool AllowDrag { get; set; }
        public bool AllowMobileMovement { get; set; }
        public bool AllowOfflineMovements { get; set; }
        public bool AllowPortalMovement { get; set; }
        public bool AllowTeleworkMovement { get; set; }
        public bool DifferentParameters { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        /// <summary>
        /// Not nullable; unset it holds default(DateTime), midnight of day one of year one.
        /// </summary>
        public DateTime ExtraHourNightShift { get; set; }
        /// <summary>
        /// No check that this end time falls after ExtraHourNightShift.
        /// </summary>
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool FourMovesADay { get; set; }
        /// <summary>
        /// Kept as text; any offset parsing happens outside this class.
        /// </summary>
        public string GmtTime { get; set; }
        /// <summary>
        /// A string, while the similar HourPackageNumberOfMinutesToAccumulateForEachExtraHours is
        /// an int, so readers handle the two differently.
        /// </summary>
        public string HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours { get; set; }
        public string HourPackageDayToUse { get; set; }
        public string HourPackageDayToUseNegative { get; set; }
        /// <summary>
        /// Plain int with no guard against 0, so any division by it belongs to the caller.
        /// </summary>
        public int HourPackageExtraHoursForOnePackageHour { get; set; }
        /// <summary>
        /// The first, second and third percentage fields are independent ints with no sum or range
        /// check.
        /// </summary>
        public int HourPackageFirstHourPercentage { get; set; }
        public int HourPackageFirstToExtraHours { get; set; }
        public int HourPackageFirstToPackageHours { get; set; }
        public bool HourPackageFullDayHoliday { get; set; }
        public int HourPackageHolidayFixedValue { get; set; }
        public int HourPackageHolidayMinTimeToUseFixedValue { get; set; }
        public int HourPackageHolidayPercentage { get; set; }
        /// <summary>
        /// Minimum and maximum day limits are separate ints; nothing keeps min at or below max.
        /// </summary>
        public int HourPackageMaxDayMinutes { get; set; }
        public int HourPackageMaxDayMinutesNegative { get; set; }
        public int HourPackageMaxMonthMinutes { get; set; }
        /// <summary>
        /// Negative-limit fields are stored as ints like the positive ones; their sign is not
        /// checked here.
        /// </summary>
        public int HourPackageMaxMonthMinutesNegative { get; set; }
        public int HourPackageMaxMonthPass { get; set; }
        public int HourPackageMaxQuarterPass { get; set; }
        public int HourPackageMaxYearMinutes { get; set; }
        public int HourPackageMaxYearMinutesNegative { get; set; }
        public int HourPackageMinDayMinutes { get; set; }
        public bool HourPackageNeedEmployeeJustification { get; set; }
        public bool HourPackageNotCountNightWork { get; set; }
        public int HourPackageNumberOfMinutesToAccumulateForEachExtraHours { get; set; }
        public bool HourPackageOnlyUnroundedTimeOfExtraHoursCounts { get; set; }
        public bool HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork { get; set; }
        public bool HourPackagePermitDiscountFullDayOfAbsence { get; set; }
        public int HourPackageSaturdayPercentage { get; set; }
        public int HourPackageSecondHourPercentage { get; set; }
        public int HourPackageSundayPercentage { get; set; }
        public int HourPackageThirdHourPercentage { get; set; }
        public bool HourPackageUseAutomaticallyAbsences { get; set; }
        public bool HourPackageUseAutomaticallyDelays { get; set; }
        public int HourPackageYearTransitionMinutes { get; set; }
        /// <summary>
        /// The master hour-package flag does not clear or ignore the HourPackage fields when false;
        /// readers must check it.
        /// </summary>
        public bool HoursPackage { get; set; }
        public bool HoursPackageAutomaticallyApproved { get; set; }
        public bool HoursPackageNegativeValues { get; set; }
        /// <summary>
        /// Plain int; 0 is the default when unset.
        /// </summary>
        public int HoursPackagePercent { get; set; }
        public bool MandatoryChooseTask { get; set; }
        /// <summary>
        /// The 2-movement and 4-movement flags are independent, so both can be true.
        /// </summary>
        public bool MandatoryToMake2Movements { get; set; }
        public bool MandatoryToMake4Movements { get; set; }
        public int MinExtraHoursToExport { get; set; }
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; }
        public bool NeedToSendDetails { get; set; }
        public bool NotAllowRemoveSendPosition { get; set; }
        public bool NotShowMap { get; set; }
        /// <summary>
        /// OneMoveADay, TwoMovesADay and FourMovesADay are separate bools with no exclusion between
        /// them.
        /// </summary>
        public bool OneMoveADay { get; set; }
        public bool PackageHourDay { get; set; }
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; }
        public bool SendDriveStatus { get; set; }
        public bool TwoMovesADay { get; set; }
    }
}
