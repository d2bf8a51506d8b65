/*
 * Static rules that classify domain values: movement types as entry, exit or task, reasons as
 * system faults, extra-hour types, movement sources, work codes and device types. Each check
 * compares its argument with fixed AppIdentifiers values or a fixed set. Each Guid check has a
 * string overload that parses the text first and returns false when parsing fails, so callers can
 * pass raw text. The class also holds small date helpers (whole years between dates, placing a
 * time of day inside a shift window, a day-of-week code) and pass-throughs to Conversions and
 * AppConstants. It keeps no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;

namespace track.application.Helpers
{
    public static class DomainLogicHelper
    {
        /// <summary>
        /// Unpacks the DTO into the parameter form of Conversions.GetNextRunDate. Only a Repeat
        /// value of exactly 1 is passed as repeating; any other number is passed as not repeating.
        /// </summary>
        public static DateTime GetNextRunDate(CloudServiceDto serviceDtoserviceDto)
        {
            return Conversions.GetNextRunDate(
                serviceDtoserviceDto.Repeat == 1,
                serviceDtoserviceDto.Date,
                serviceDtoserviceDto.DaysToRepeat,
                serviceDtoserviceDto.Time,
                serviceDtoserviceDto.RepeatTime,
                serviceDtoserviceDto.TimeToRepeat,
                serviceDtoserviceDto.RepeatDuration,
                serviceDtoserviceDto.OneTimePerMonth,
                serviceDtoserviceDto.DayOfMonth);
        }

        /// <summary>
        /// Makes the same call as the DTO overload, for callers that hold the schedule fields
        /// separately; the arguments are forwarded unchanged and in the same order.
        /// </summary>
        public static DateTime GetNextRunDate(
            bool repeat,
            DateTime date,
            string daysToRepeat,
            string time,
            bool repeatTime,
            string timeToRepeat,
            string repeatDuration,
            bool oneTimePerMonth,
            int dayOfMonth)
        {
            return Conversions.GetNextRunDate(
                repeat,
                date,
                daysToRepeat,
                time,
                repeatTime,
                timeToRepeat,
                repeatDuration,
                oneTimePerMonth,
                dayOfMonth);
        }

        /// <summary>
        /// Counts whole years from date to date2 by comparing only month and day, so time of day is
        /// ignored. A date2 later than now is first replaced by DateTime.Now. Example: date is the
        /// 15th of June and date2 is the 14th of June 24 years later; the year difference is 24,
        /// minus 1 because the day is not yet reached, giving 23. If date is after date2, the
        /// result is zero or negative.
        /// </summary>
        public static int CalculateYearsToDate(DateTime date, DateTime date2)
        {
            if (date2 > DateTime.Now)
            {
                date2 = DateTime.Now;
            }

            var years = date2.Year - date.Year;

            // The anniversary has not yet been reached in date2's year, so the last year is not
            // complete.
            if (date2.Month < date.Month || (date2.Month == date.Month && date2.Day < date.Day))
            {
                years--;
            }

            return years;
        }

        /// <summary>
        /// Keeps the hour, minute and second of date but places them on startOfDay's calendar day,
        /// then moves one day forward or back to fit the window. Milliseconds are dropped and the
        /// Kind is Unspecified. Example: with a window from 22:00 on day D to 06:00 on D+1, a time
        /// of 02:00 gives D 02:00, which is before the start, so it becomes D+1 02:00 and is kept.
        /// A time outside the window, such as 12:00 here, is moved forward and then back, and ends
        /// on day D, still outside the window.
        /// </summary>
        public static DateTime CorrectDate(DateTime date, DateTime startOfDay, DateTime endOfDay)
        {
            date = new DateTime(startOfDay.Year, startOfDay.Month, startOfDay.Day, date.Hour, date.Minute, date.Second);
            if (date < startOfDay)
            {
                date = date.AddDays(1);
            }
            if (date > endOfDay)
            {
                date = date.AddDays(-1);
            }

            return date;
        }

        /// <summary>
        /// True only for the nocturnal, holiday, Saturday and Sunday extra-hour identifiers; any
        /// other Guid gives false.
        /// </summary>
        public static bool IsTypeExtraHoursToIgnoreApproved(Guid idTypeExtraHours)
        {
            return idTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal
                || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays
                || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays
                || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays;
        }

        /// <summary>
        /// Null, blank or malformed text fails Guid.TryParse and gives false instead of throwing.
        /// </summary>
        public static bool IsTypeExtraHoursToIgnoreApproved(string idTypeExtraHours)
        {
            if (!Guid.TryParse(idTypeExtraHours, out var id))
            {
                return false;
            }

            return IsTypeExtraHoursToIgnoreApproved(id);
        }

        /// <summary>
        /// Work, after-break and extra-hours entries always count as entries. Task start and exit
        /// to exterior work count only when includeTasks is true:
        /// IsEntryMovement(idMovimentsTypeTaskStart) is false, but the same call with includeTasks
        /// true is true. Every other identifier gives false.
        /// </summary>
        public static bool IsEntryMovement(Guid idMovimentsType, bool includeTasks = false)
        {
            if (idMovimentsType == AppIdentifiers.idMovimentsTypeEntryWork
                || idMovimentsType == AppIdentifiers.idMovimentsTypeEntryAfterBreak
                || idMovimentsType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
            {
                return true;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStart
                || idMovimentsType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
            {
                return includeTasks;
            }

            return false;
        }

        /// <summary>
        /// Follows the same parse-then-delegate pattern: text that is not a Guid gives false.
        /// </summary>
        public static bool IsEntryMovement(string idMovimentsType, bool includeTasks = false)
        {
            if (!Guid.TryParse(idMovimentsType, out var id))
            {
                return false;
            }

            return IsEntryMovement(id, includeTasks);
        }

        /// <summary>
        /// Mirrors IsEntryMovement: work, break and extra-hours exits always count, while task stop
        /// and the return from exterior work count only with includeTasks. It is declared as an
        /// extension on Guid, so it can also be called as id.IsExitMovement().
        /// </summary>
        public static bool IsExitMovement(this Guid idMovimentsType, bool includeTasks = false)
        {
            if (idMovimentsType == AppIdentifiers.idMovimentsTypeExitWork
                || idMovimentsType == AppIdentifiers.idMovimentsTypeExitForBreak
                || idMovimentsType == AppIdentifiers.idMovimentsTypeExitExtraHours)
            {
                return true;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStop
                || idMovimentsType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
            {
                return includeTasks;
            }

            return false;
        }

        /// <summary>
        /// The task identifiers are split between the two checks: start and exterior exit are on
        /// the entry side, stop and exterior return on the exit side. So with includeTasks true
        /// this returns true for all four task movements, and with false for none of them.
        /// </summary>
        public static bool IsEntryOrExitMovement(Guid idMovimentsType, bool includeTasks = false)
        {
            return IsEntryMovement(idMovimentsType, includeTasks) || IsExitMovement(idMovimentsType, includeTasks);
        }

        /// <summary>
        /// Text that is not a Guid gives false before the exit check runs.
        /// </summary>
        public static bool IsExitMovement(string idMovimentsType, bool includeTasks = false)
        {
            if (!Guid.TryParse(idMovimentsType, out var id))
            {
                return false;
            }

            return IsExitMovement(id, includeTasks);
        }

        /// <summary>
        /// Tests the same four identifiers that IsEntryMovement and IsExitMovement accept only
        /// under includeTasks; the three lists have to stay aligned when a task type changes.
        /// </summary>
        public static bool IsTaskMovement(Guid idMovimentsType)
        {
            if (idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStart
                || idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStop
                || idMovimentsType == AppIdentifiers.idMovimentsTypeExitToExteriorWork
                || idMovimentsType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
            {
                return true;
            }

            return false;
        }

        public static bool IsTaskMovement(string idMovimentsType)
        {
            if (!Guid.TryParse(idMovimentsType, out var id))
            {
                return false;
            }

            return IsTaskMovement(id);
        }

        /// <summary>
        /// Early exit, fault, fixed-schedule fault, late and month absence always count. The
        /// hours-balance reason counts only when includePackageHours is true. Like IsExitMovement,
        /// this is an extension method on Guid.
        /// </summary>
        public static bool IsSystemFault(this Guid idReasons, bool includePackageHours = false)
        {
            if (idReasons == AppIdentifiers.idReasonsEarlyExit
                || idReasons == AppIdentifiers.idReasonsFault
                || idReasons == AppIdentifiers.idReasonsFaultFixedSchedule
                || idReasons == AppIdentifiers.idReasonsLate
                || idReasons == AppIdentifiers.idReasonsMonthAbsence)
            {
                return true;
            }

            if (idReasons == AppIdentifiers.idReasonsHoursBalance)
            {
                return includePackageHours;
            }

            return false;
        }

        /// <summary>
        /// Text that is not a Guid gives false.
        /// </summary>
        public static bool IsSystemFault(string idReasons, bool includePackageHours = false)
        {
            if (!Guid.TryParse(idReasons, out var id))
            {
                return false;
            }

            return IsSystemFault(id, includePackageHours);
        }

        /// <summary>
        /// Passes straight through to AppConstants.GetQuerySystemFault, where the returned text is
        /// built.
        /// </summary>
        public static string GetQuerySystemFault()
        {
            return AppConstants.GetQuerySystemFault();
        }

        /// <summary>
        /// A work code counts as a work movement unless it is null, empty or exactly one of the
        /// listed codes. Matching is exact and case-sensitive on the whole string, so "11" or " 5"
        /// return true while "5" returns false.
        /// </summary>
        public static bool IsWorkCodeMovement(string workCode)
        {
            if (string.IsNullOrEmpty(workCode))
            {
                return false;
            }

            var workCodesNotWorkDay = new HashSet<string>()
            {
                "0", "1", "-1", "2", "3", "4", "5", "6", "7", "8", "9", "10", ""
            };

            return !workCodesNotWorkDay.Contains(workCode);
        }

        /// <summary>
        /// Tests membership in a fixed set of MovementSource values. The sets in this method,
        /// IsManualMovement and IsMobileMovement overlap; for example,
        /// OnlineSupportOfflineApplicationPayroll is in all three, so one source can satisfy more
        /// than one check.
        /// </summary>
        public static bool IsOfflineMovement(MovementSource movementSource)
        {
            var offLineOptions = new HashSet<MovementSource>()
            {
                MovementSource.OnlineSupportOfflineApplicationMobilePayroll,
                MovementSource.OnlineSupportOfflineApplicationPayroll,
                MovementSource.OnlineSupportOfflineApplicationManualPayroll,
                MovementSource.OnlineSupportOfflineApplicationManual,
                MovementSource.OnlineSupportOfflineApplicationMobile,
                MovementSource.OnlineSupportOfflineApplication,
                MovementSource.DeviceCommunicationOfflineMobilePayroll,
                MovementSource.DeviceCommunicationOfflinePayroll,
                MovementSource.DeviceCommunicationOffline
            };

            return offLineOptions.Contains(movementSource);
        }

        /// <summary>
        /// Uses a fixed set like IsOfflineMovement; any source not listed returns false.
        /// </summary>
        public static bool IsManualMovement(MovementSource movementSource)
        {
            var manualMovements = new HashSet<MovementSource>()
            {
                MovementSource.OnlineSupportOfflineApplicationManualPayrollMobile,
                MovementSource.OnlineSupportOfflineApplicationPayroll,
                MovementSource.MobileApplication,
                MovementSource.OnlineSupportOfflineApplicationMobile,
                MovementSource.MobileApplicationPayroll,
                MovementSource.DeviceCommunicationOfflinePayroll,
                MovementSource.Manual
            };

            return manualMovements.Contains(movementSource);
        }

        /// <summary>
        /// Uses a fixed set of sources; enum values outside the set return false.
        /// </summary>
        public static bool IsMobileMovement(MovementSource movementSource)
        {
            var mobileMovements = new HashSet<MovementSource>()
            {
                MovementSource.MobilePayrollAutomaticApproval,
                MovementSource.OnlineSupportOfflineApplicationManualPayroll,
                MovementSource.OnlineSupportOfflineApplicationManualPayrollMobile,
                MovementSource.OnlineSupportOfflineApplicationPayroll,
                MovementSource.MobilePayrollAutomaticApprovalMobile,
                MovementSource.OnlineSupportOfflineApplicationMobilePayroll,
                MovementSource.MobilePayrollAutomaticApprovalManager,

                MovementSource.ManualAutomaticApproval,
                MovementSource.OnlineSupportOfflineApplication,
                MovementSource.MobileApplication,
                MovementSource.OnlineSupportOfflineApplicationMobile,
                MovementSource.ManualAutomaticApprovalMobile,
                MovementSource.OnlineSupportOfflineApplicationManual,
                MovementSource.MobileAutomaticApprovalManager,

                MovementSource.FaultJustificationInManual,
                MovementSource.DeviceCommunicationOffline,
                MovementSource.MobileApplicationPayroll,
                MovementSource.DeviceCommunicationOfflinePayroll,
                MovementSource.FaultJustificationInMobile,
                MovementSource.DeviceCommunicationOfflineMobilePayroll,
                MovementSource.FaultJustificationInManualPayroll
            };

            return mobileMovements.Contains(movementSource);
        }

        /// <summary>
        /// Wraps each Guid in single quotes in the default hyphenated format and joins them with
        /// commas, so two ids give 'id1','id2'. A null or empty list gives an empty string, which
        /// callers must handle themselves.
        /// </summary>
        public static string ListGuidToStringSql(List<Guid> guids)
        {
            if (guids == null || guids.Count == 0)
            {
                return string.Empty;
            }
            return string.Join(",", guids.Select(id => $"'{id}'"));
        }

        /// <summary>
        /// Chooses either the timestamp without seconds or the full movement timestamp. A null
        /// movement gives DateTime.MinValue rather than throwing.
        /// </summary>
        public static DateTime GetCorrectMovementDate(bool ignoreSeconds, MovementDto movement)
        {
            if (movement == null)
            {
                return new DateTime();
            }

            return ignoreSeconds ? movement.DateWithoutSeconds : movement.Date;
        }

        public static bool IsInbio(Guid type)
        {
            // Unlike IsZkInBioFamily, this check leaves out the EC16 type.
            return type == AppIdentifiers.idDevicesTypeZKInbio || type == AppIdentifiers.idDevicesTypeZKC3;
        }

        /// <summary>Inbio, C3 ou ZK EC16.</summary>
        public static bool IsZkInBioFamily(Guid type)
        {
            return type == AppIdentifiers.idDevicesTypeZKInbio
                   || type == AppIdentifiers.idDevicesTypeZKC3
                   || type == AppIdentifiers.idDevicesTypeZKEC16;
        }

        /// <summary>ZK EC16: utiliza andares (1..16), não doors/inbio.</summary>
        public static bool IsZkEc16Device(Guid type)
        {
            return type == AppIdentifiers.idDevicesTypeZKEC16;
        }

        /// <summary>
        /// Returns a one-based day code as text: Sunday gives "1" through Saturday "7", because
        /// .NET numbers DayOfWeek from Sunday = 0. A holiday overrides the date and gives "8".
        /// </summary>
        public static string GetDayOhWeek(bool isHoliday, DateTime date)
        {
            if (isHoliday)
            {
                return "8";
            }

            return ((int)date.DayOfWeek + 1).ToString();
        }
    }
}
