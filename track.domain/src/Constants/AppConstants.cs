using System;
using System.Linq;

namespace track.domain.Constants
{
    public static class AppConstants
    {
        /// <summary>Message box kinds passed to the pages' alert boxes.</summary>
        public const string Error = "Error";
        public const string Success = "Success";

        /// <summary>The empty id (Guid.Empty): as an employee list it stands for no filter.</summary>
        public const string EMPTY_ID = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// The base date of every time-of-day and duration kept as a date (01-01-1900, SQL Server's
        /// zero date): eight hours of work is GetMinimunDate().AddHours(8).
        /// </summary>
        public static DateTime GetMinimunDate()
        {
            return new DateTime(1900, 1, 1);
        }

        public static DateTime GetMinimunDateEndDay()
        {
            return GetEndDay(GetMinimunDate());
        }

        /// <summary>The last second of the given day.</summary>
        public static DateTime GetEndDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// The reasons the system records by itself (fault, late, early exit, ..., and the
        /// hours-balance one a fault is re-tagged with) as a quoted SQL IN list.
        /// </summary>
        public static string GetQuerySystemFault()
        {
            var ids = new[]
            {
                AppIdentifiers.idReasonsEarlyExit, AppIdentifiers.idReasonsFault, AppIdentifiers.idReasonsFaultFixedSchedule,
                AppIdentifiers.idReasonsHoursBalance, AppIdentifiers.idReasonsLate, AppIdentifiers.idReasonsMonthAbsence
            };
            return string.Join(",", ids.Select(id => "'" + id + "'"));
        }
    }
}
