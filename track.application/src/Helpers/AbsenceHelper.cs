/*
 * Formats employee absence data into display strings and decides whether an absence counts as a
 * full day. The two BuildAbsenceInfo overloads apply the same formatting to DataTable rows or to
 * AbsenceWithReasonDto items. Each delegates the hh:mm part to the matching GetAbsenceTimeString
 * overload. BuildTotalAbsenceTime renders summed durations. GetAbsenceFullDay compares one absence
 * row against the employee's minimum work hours, found in the work resume table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Helpers
{
    public static class AbsenceHelper
    {
        /// <summary>
        /// Joins one entry per row with " | ", adding the separator only once something has been
        /// appended. The flags act by precedence: showCode beats showDetails, which beats onlyName.
        /// With none set, each entry is "reasonName - hh:mm", e.g. "Medical - 02:05". Rows need
        /// reasonName and, depending on the branch, codereason, hours, minutes or comments.
        /// </summary>
        public static string BuildAbsenceInfo(DataTable absenceInfoAux, bool showDetails = false, bool showCode = false, bool onlyName = false)
        {
            var sb = new StringBuilder();
            if (absenceInfoAux != null)
            {
                foreach (DataRow dr in absenceInfoAux.Rows)
                {
                    if (sb.ToString() != string.Empty)
                    {
                        sb.Append(" | ");
                    }

                    if (showCode)
                    {
                        sb.Append(dr["codereason"].ToString() + " - " + dr["reasonName"].ToString());
                    }
                    else if (showDetails)
                    {
                        sb.Append(dr["reasonName"].ToString() + " - " + GetAbsenceTimeString(dr) + " (" + dr["comments"]?.ToString() + ")");
                    }
                    else if (onlyName)
                    {
                        sb.Append(dr["reasonName"].ToString());
                    }
                    else
                    {
                        sb.Append(dr["reasonName"].ToString() + " - " + GetAbsenceTimeString(dr));
                    }
                }
            }

            // A null table or one with no rows yields a single space, never an empty string.
            if (sb.ToString().Length == 0)
            {
                return " ";
            }
            else
            {
                return sb.ToString();
            }
        }

        /// <summary>
        /// Mirrors the DataTable overload over DTOs, with the same flag precedence, separator and
        /// single-space result for a null or empty list. Each item's Reason must be non-null, and
        /// so must its Absence in the showDetails and default branches.
        /// </summary>
        public static string BuildAbsenceInfo(List<AbsenceWithReasonDto> absencesList, bool showDetails = false, bool showCode = false, bool onlyName = false)
        {
            var sb = new StringBuilder();
            if (absencesList != null)
            {
                foreach (AbsenceWithReasonDto absence in absencesList)
                {
                    if (sb.ToString() != string.Empty)
                    {
                        sb.Append(" | ");
                    }

                    if (showCode)
                    {
                        sb.Append(absence.Reason.Code + " - " + absence.Reason.Name);
                    }
                    else if (showDetails)
                    {
                        sb.Append(absence.Reason.Name + " - " + GetAbsenceTimeString(absence.Absence) + " (" + absence.Absence.Comments + ")");
                    }
                    else if (onlyName)
                    {
                        sb.Append(absence.Reason.Name);
                    }
                    else
                    {
                        sb.Append(absence.Reason.Name + " - " + GetAbsenceTimeString(absence.Absence));
                    }
                }
            }

            if (sb.ToString().Length == 0)
            {
                return " ";
            }
            else
            {
                return sb.ToString();
            }
        }

        /// <summary>
        /// Pads hours to at least two digits and prefixes one-character minutes with a zero, so
        /// hours 7 and minutes 5 give "07:05". Hours above 99 stay whole, e.g. "123:30".
        /// </summary>
        private static string GetAbsenceTimeString(DataRow dr)
        {
            var sb = new StringBuilder();
            sb.Append(dr["hours"].ToString().PadLeft(2, '0'));
            sb.Append(":");
            if (dr["minutes"].ToString().Length == 1)
            {
                sb.Append("0");
            }

            sb.Append(dr["minutes"].ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Same formatting as the DataRow overload, read from the DTO's Hours and Minutes.
        /// </summary>
        private static string GetAbsenceTimeString(AbsenceDto absence)
        {
            var sb = new StringBuilder();
            sb.Append(absence.Hours.ToString().PadLeft(2, '0'));
            sb.Append(":");
            if (absence.Minutes.ToString().Length == 1)
            {
                sb.Append("0");
            }

            sb.Append(absence.Minutes.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Folds days into hours; minutes are never carried into hours. For days 1, hours 3 and
        /// minutes 5, the result is "27h 5min" when hoursMin is true and "27:05" otherwise. In the
        /// second form, values under 10 get a leading zero. Days of zero or less add nothing.
        /// </summary>
        public static string BuildTotalAbsenceTime(int days, int hours, int minutes, bool hoursMin = true)
        {
            var result = new StringBuilder();
            if (days > 0)
            {
                hours += (days * 24);
            }

            if (hoursMin)
            {
                result.Append(hours);
                result.Append("h ");
                result.Append(minutes);
                result.Append("min");
            }
            else
            {
                if (hours < 10)
                {
                    result.Append("0");
                }

                result.Append(hours);
                result.Append(":");
                if (minutes < 10)
                {
                    result.Append("0");
                }

                result.Append(minutes);
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns 1 when the absence counts as a full day, else 0. It uses startDate and
        /// idEmployee to pick the first work resume row whose startOfDay to endOfDay range contains
        /// that date. Only the time of day of that row's minWorkHours is used.
        /// </summary>
        public static int GetAbsenceFullDay(DataRow absenceRow, DataTable workResumeTable)
        {
            int result = 0;
            try
            {
                DateTime start = Convert.ToDateTime(absenceRow["startDate"]);
                string filter = string.Format("startOfDay <= '{0}' AND endOfDay >= '{1}' AND idEmployee = '{2}'", DateTimeHelper.DateTimeToString(start), DateTimeHelper.DateTimeToString(start), absenceRow["idEmployee"]);
                DataRow[] minHoursDayRow = workResumeTable.Select(filter);
                // With no matching work resume row, the absence is treated as a full day.
                if (minHoursDayRow != null && minHoursDayRow.Length > 0)
                {
                    var minHoursDay = Convert.ToDateTime(minHoursDayRow[0]["minWorkHours"]);
                    var minHoursDayTime = new TimeSpan(minHoursDay.Hour, minHoursDay.Minute, minHoursDay.Second);

                    // When the absence is discounted from expected hours, it is a full day only if
                    // that day's minimum work time is zero.
                    if (StringHelper.GetBoolFromString(absenceRow["discountFromExpectedHours"].ToString(), false))
                    {
                        if (minHoursDayTime.TotalMinutes == 0)
                        {
                            result = 1;
                        }
                    }
                    else
                    {
                        // Otherwise the absence's hours and minutes must reach the minimum. With
                        // minWorkHours 08:00, 8h 0min gives 1 and 7h 30min gives 0.
                        var totalHoursAbsence = new TimeSpan(Convert.ToInt32(absenceRow["hours"]), Convert.ToInt32(absenceRow["minutes"]), 0);
                        if (totalHoursAbsence.TotalMinutes >= minHoursDayTime.TotalMinutes)
                        {
                            result = 1;
                        }
                    }
                }
                else
                {
                    result = 1;
                }
            }
            catch (Exception ex)
            {
                // Any conversion, filter or lookup failure is logged and swallowed, and the method
                // returns 0, because result is set only after every read succeeds.
                AppLog.Log.Error(ex.Message, ex);
            }

            return result;
        }
    }
}
