/*
 * Shared helpers for the general report. They label a punch by where it came from, extend a day's
 * description with an extra-hours summary, and append fully populated rows to the report
 * DataTable. GetMovementLocation has two overloads: one looks the punch up in a DataTable and the
 * other in a list of movement aggregates. Both apply the same three labels in the same order.
 * AddDefaultDayOffRow and AddRow write every report column by name, so the target table must
 * already define each of those columns, and the two differ in how failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using track.application.Helpers;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.domain;
using track.application.Interfaces;
using track.infrastructure.logging;

namespace track.application.Reporting
{
    public partial class logicReportGeneral
    {
        /// <summary>
        /// Finds the row whose date column equals the punch time and returns "(T)", "(A)" or "(M)"
        /// from its device and justification. An empty string comes back when the table is null or
        /// no row matches.
        /// </summary>
        public static string GetMovementLocation(DataTable dtMovements, DateTime movement)
        {
            string location = "";
            
            if (dtMovements != null)
            {
                // The filter embeds the punch time formatted down to milliseconds, so a row
                // matches only when its stored date is identical at that precision. A punch at
                // 08:05:12.340 matches a row at 08:05:12.340 but not one at 08:05:12.000. With
                // several matches only the first row is used.
                DataRow[] filtro = dtMovements.Select(string.Format("date = '{0:yyyy-MM-dd HH:mm:ss.fff}'", movement));
                if (filtro != null && filtro.Length > 0)
                {
                    // Both columns are read as text, so a DBNull value becomes an empty string and
                    // an empty justification falls through to "(M)".
                    string device = filtro[0]["device"].ToString();
                    string justification = filtro[0]["justification"].ToString();

                    // Devices are compared as strings, and the device test runs first. A punch
                    // from any other device is therefore labelled "(T)" even when its
                    // justification is the automatic text. The justification only decides between
                    // "(A)" and "(M)" for the device matching AppIdentifiers.idDevices.
                    if (device != AppIdentifiers.idDevices.ToString())
                    {
                        location = "(T)";
                    }
                    else if (justification == "Marcação Automática")
                    {
                        //marcação automática
                        location = "(A)";
                    }
                    else
                    {
                        location = "(M)";
                    }
                }
            }

            return location;
        }

        /// <summary>
        /// Applies the same three labels as the DataTable overload to the first aggregate whose
        /// Movement.Date matches the given time. It returns an empty string for a null list or when
        /// nothing matches.
        /// </summary>
        private static string GetMovementLocation(
            List<MovementAggregateDto> movementList,
            DateTime movementDate)
        {
            if (movementList == null)
            {
                return "";
            }

            // Both timestamps are rendered to milliseconds before comparing, so differences below
            // a millisecond are ignored. 08:00:00.1234 and 08:00:00.1239 both become 08:00:00.123
            // and match.
            var matched = movementList.FirstOrDefault(m =>
                m.Movement.Date.ToString("yyyy-MM-dd HH:mm:ss.fff") ==
                movementDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            if (matched == null)
            {
                return "";
            }

            string device = matched.Movement.Device.ToString();
            // A null justification is read as empty, so when the device matches it compares
            // unequal to the automatic text and ends as "(M)".
            string justification = matched.Movement.Justification ?? "";

            if (device != AppIdentifiers.idDevices.ToString())
            {
                return "(T)";
            }
            if (justification == "Marcação Automática")
            {
                // Automatic punch
                return "(A)";
            }
            return "(M)";
        }

        /// <summary>
        /// Builds the day's characterized extra-hours text from the employee's extra hours and the
        /// extra-hour type table in pLogic.AuxiliarTables, then joins it after the base text with "
        /// | ".
        /// </summary>
        private static string AppendExtraHoursParamToDescription(string baseText, List<ExtraHourDto> employeeExtraHours, DateTime dayDate, ILogicContext pLogic)
        {
            var paramText = ExtraHoursCharacterizedSummaryFormatter.BuildForDay(employeeExtraHours, dayDate, pLogic.AuxiliarTables.TypeExtraHours, false);
            // With no summary for the day, the base text is returned untouched, even when it is
            // null or blank.
            if (string.IsNullOrEmpty(paramText))
            {
                return baseText;
            }

            // Trailing whitespace of the base text is dropped before the separator, so "Absence  "
            // with summary "2h" gives "Absence | 2h". A blank base text yields the summary alone,
            // with no leading separator.
            if (!string.IsNullOrWhiteSpace(baseText))
            {
                return baseText.TrimEnd() + " | " + paramText;
            }

            return paramText;
        }

        /// <summary>
        /// Appends a day-off row. The date, dateStr, weekDayName and weekCalc columns are derived
        /// from the date, and every punch, hours and extra-hours text column is left empty.
        /// isDayOff is always "S". There is no try/catch here, unlike AddRow, so a missing column
        /// or a conversion failure propagates to the caller and no row is added.
        /// </summary>
        private static void AddDefaultDayOffRow(DataTable result, string idEmployee, int number, string name, string depName, DateTime date, string expectedHours, string extraInfo, string absenceInfo, string textColor, string backColor, string rhEmployeeNumber, string scheduleInfo, bool randomId, bool hasVacations, bool hasAbsences)
        {
            DataRow row = result.NewRow();
            row["idEmployee"] = idEmployee;
            row["number"] = number;
            row["name"] = name;
            row["depName"] = depName;
            row["date"] = date;
            row["dateStr"] = DateTimeHelper.DateTimeToStringToShowToUser(date);
            row["weekDayName"] = BusinessCalendarHelper.GetWeekDayName(date, 0);
            row["weekCalc"] = BusinessCalendarHelper.GetWeekCalc(date);
            row["movEntry1"] = string.Empty;
            row["movExit1"] = string.Empty;
            row["movEntry2"] = string.Empty;
            row["movExit2"] = string.Empty;
            row["movEntry3"] = string.Empty;
            row["movExit3"] = string.Empty;
            row["movEntry4"] = string.Empty;
            row["movExit4"] = string.Empty;
            row["movEntry5"] = string.Empty;
            row["movExit5"] = string.Empty;
            row["expectedHours"] = expectedHours;
            row["efectiveHoursOriginal"] = string.Empty;
            row["extraHours"] = string.Empty;
            row["late"] = string.Empty;
            row["extraInfo"] = extraInfo;
            row["absenceInfo"] = absenceInfo;
            row["hasErrors"] = "false";
            // The numeric hour columns get 0f rather than an empty string, so a day off still
            // carries a number in each of them.
            row["HoursExpectedWork"] = 0f;
            row["HoursEfectiveWork"] = 0f;
            row["HoursLateTime"] = 0f;
            row["HoursExtra"] = 0f;
            row["textColor"] = textColor;
            row["backColor"] = backColor;
            row["rhEmployeeNumber"] = rhEmployeeNumber;
            row["scheduleInfo"] = scheduleInfo;
            row["packageHoursMonthBefore"] = string.Empty;
            row["packageHoursBalanceDay"] = string.Empty;
            row["packageHoursBalanceMonth"] = string.Empty;
            row["packageHoursBalanceMonthAccumulated"] = string.Empty;
            // With randomId each day-off row gets its own fresh GUID; otherwise every such row
            // carries the same "-1" value.
            row["idWorkResume"] = randomId ? Guid.NewGuid().ToString() : "-1";
            // The ten punch slots and the day bounds get a fixed placeholder date instead of a
            // real time. It differs from AddRow's defaults, where the slots and startOfDay share
            // one placeholder and endOfDay defaults to the last second of that day.
            row["m1"] = new DateTime(2000, 1, 1);
            row["m2"] = new DateTime(2000, 1, 1);
            row["m3"] = new DateTime(2000, 1, 1);
            row["m4"] = new DateTime(2000, 1, 1);
            row["m5"] = new DateTime(2000, 1, 1);
            row["m6"] = new DateTime(2000, 1, 1);
            row["m7"] = new DateTime(2000, 1, 1);
            row["m8"] = new DateTime(2000, 1, 1);
            row["m9"] = new DateTime(2000, 1, 1);
            row["m10"] = new DateTime(2000, 1, 1);
            row["startOfDay"] = new DateTime(2000, 1, 1);
            row["endOfDay"] = new DateTime(2000, 1, 1);
            row["nightWork"] = string.Empty;
            row["extraHoursOriginalValue"] = string.Empty;
            row["extraHoursManualValue"] = string.Empty;
            row["extraHoursToDisplay"] = string.Empty;
            row["extraHoursAproved"] = false;
            row["packageHoursBalanceDayManual"] = string.Empty;
            row["idHoursPackageResume"] = string.Empty;
            row["packageHoursBalanceDayOriginal"] = string.Empty;
            row["hourPackageApproved"] = false;
            row["justificationByEmployee"] = false;
            row["systemAbsencesDeleted"] = false;
            row["closed"] = false;
            row["movementsDetails"] = string.Empty;
            row["exists"] = false;
            row["faults"] = false;
            row["extraHoursDefault"] = string.Empty;
            row["extraHoursFirstExtraHour"] = string.Empty;
            row["extraHoursSecondExtraHour"] = string.Empty;
            row["extraHoursThirdExtraHour"] = string.Empty;
            row["extraHoursSaturdays"] = string.Empty;
            row["extraHoursSundays"] = string.Empty;
            row["extraHoursHolidays"] = string.Empty;
            row["extraHoursDay"] = string.Empty;
            row["extraHoursNight"] = string.Empty;
            row["extraHoursNocturnal"] = string.Empty;
            row["extraHoursUntilLimit"] = string.Empty;
            row["extraHoursAfterLimit"] = string.Empty;
            row["extraHoursOnDayOff"] = string.Empty;
            row["extraHoursWorkOnHolidays"] = string.Empty;
            row["extraHoursWorkOnSundays"] = string.Empty;
            row["extraHoursWorkOnSaturdays"] = string.Empty;
            row["extraHoursFirstExtraHourNight"] = string.Empty;
            row["extraHoursSecondExtraHourNight"] = string.Empty;
            row["extraHoursOnDayOffNight"] = string.Empty;
            row["zones"] = string.Empty;
            row["efectiveWorkHoursManual"] = false;
            row["efectiveWorkHoursManualValue"] = string.Empty;
            row["efectiveHours"] = string.Empty;
            row["fullEfectiveWorkHours"] = string.Empty;
            row["closedToEmployees"] = false;
            row["observations"] = string.Empty;
            row["diurnalWork"] = string.Empty;
            // The two flags are stored as "S" or "N" text, the same form AddRow receives in its
            // string parameters, which default to "N".
            row["hasVacations"] = hasVacations ? "S" : "N";
            row["hasAbsences"] = hasAbsences ? "S" : "N";
            row["isDayOff"] = "S";
            result.Rows.Add(row);
        }

        /// <summary>
        /// Appends one report row from values that are mostly passed as strings. Each value is
        /// converted to the column's DataType on assignment, so text destined for a numeric, date
        /// or boolean column must parse for that type. The optional parameters supply placeholder
        /// dates, empty texts, false flags and "N" markers.
        /// </summary>
        private static void AddRow(DataTable result, string idEmployee, int number, string name, string depName, string date, string dateStr, string weekDayName, string weekCalc, string movEntry1, string movExit1, string movEntry2, string movExit2, string movEntry3, string movExit3, string movEntry4, string movExit4, string movEntry5, string movExit5, string expectedHours, string efectiveHoursOriginal, string extraHours, string late, string extraInfo, string absenceInfo, string hasErrors, string hoursExpectedWork, string hoursEfectiveWork, string hoursLateTime, string hoursExtra, string textColor, string backColor, string rhEmployeeNumber, string scheduleInfo, string packageHoursMonthBefore, string packageHoursBalanceDay, string packageHoursBalanceMonth, string packageHoursBalanceMonthAccumulated, string idWorkResume, string m1 = "2021-01-01 00:00:00", string m2 = "2021-01-01 00:00:00", string m3 = "2021-01-01 00:00:00", string m4 = "2021-01-01 00:00:00", string m5 = "2021-01-01 00:00:00", string m6 = "2021-01-01 00:00:00", string m7 = "2021-01-01 00:00:00", string m8 = "2021-01-01 00:00:00", string m9 = "2021-01-01 00:00:00", string m10 = "2021-01-01 00:00:00", string startOfDay = "2021-01-01 00:00:00", string endOfDay = "2021-01-01 23:59:59", string nightWork = "", string extraHoursOriginalValue = "", string extraHoursManualValue = "", string packageHoursBalanceDayManual = "", string idHoursPackageResume = "", string packageHoursBalanceDayOriginal = "", string efectiveHours = "", string fullEfectiveWorkHours = "", bool closed = false, string movementsDetails = "", bool exists = false, bool faults = false, string extraHoursDefault = "", string extraHoursFirstExtraHour = "", string extraHoursSecondExtraHour = "", string extraHoursThirdExtraHour = "", string extraHoursSaturdays = "", string extraHoursSundays = "", string extraHoursHolidays = "", string extraHoursDay = "", string extraHoursNight = "", string extraHoursNocturnal = "", string extraHoursUntilLimit = "", string extraHoursAfterLimit = "", string extraHoursOnDayOff = "", string extraHoursWorkOnHolidays = "", string extraHoursWorkOnSundays = "", string extraHoursWorkOnSaturdays = "", string extraHoursFirstExtraHourNight = "", string extraHoursSecondExtraHourNight = "", string extraHoursOnDayOffNight = "", string zones = "", bool efectiveWorkHoursManual = false, string efectiveWorkHoursManualValue = "", bool closedToEmployees = false, string observations = "", string diurnalWork = "", string hasVacations = "N", string hasAbsences = "N", string isDayOff = "N", string extraHoursToDisplay = "", bool extraHoursAproved = false, bool hourPackageApproved = false, bool justificationByEmployee = false)
        {
            try
            {
                // NewRow only creates a row with the table's schema. The row joins the table at
                // Rows.Add at the end, so an exception on any column leaves the table unchanged.
                DataRow row = result.NewRow();
                row["idEmployee"] = idEmployee;
                row["number"] = number;
                row["name"] = name;
                row["depName"] = depName;
                row["date"] = date;
                row["dateStr"] = dateStr;
                row["weekDayName"] = weekDayName;
                row["weekCalc"] = weekCalc;
                row["movEntry1"] = movEntry1;
                row["movExit1"] = movExit1;
                row["movEntry2"] = movEntry2;
                row["movExit2"] = movExit2;
                row["movEntry3"] = movEntry3;
                row["movExit3"] = movExit3;
                row["movEntry4"] = movEntry4;
                row["movExit4"] = movExit4;
                row["movEntry5"] = movEntry5;
                row["movExit5"] = movExit5;
                row["expectedHours"] = expectedHours;
                row["efectiveHoursOriginal"] = efectiveHoursOriginal;
                row["extraHours"] = extraHours;
                row["late"] = late;
                row["extraInfo"] = extraInfo;
                row["absenceInfo"] = absenceInfo;

                row["hasErrors"] = hasErrors;
                row["HoursExpectedWork"] = hoursExpectedWork;
                row["HoursEfectiveWork"] = hoursEfectiveWork;
                row["HoursLateTime"] = hoursLateTime;
                row["HoursExtra"] = hoursExtra;
                row["textColor"] = textColor;
                row["backColor"] = backColor;
                row["rhEmployeeNumber"] = rhEmployeeNumber;
                row["scheduleInfo"] = scheduleInfo;
                row["packageHoursMonthBefore"] = packageHoursMonthBefore;
                row["packageHoursBalanceDay"] = packageHoursBalanceDay;
                row["packageHoursBalanceMonth"] = packageHoursBalanceMonth;
                row["packageHoursBalanceMonthAccumulated"] = packageHoursBalanceMonthAccumulated;
                row["idWorkResume"] = idWorkResume;
                row["m1"] = m1;
                row["m2"] = m2;
                row["m3"] = m3;
                row["m4"] = m4;
                row["m5"] = m5;
                row["m6"] = m6;
                row["m7"] = m7;
                row["m8"] = m8;
                row["m9"] = m9;
                row["m10"] = m10;
                row["startOfDay"] = startOfDay;
                row["endOfDay"] = endOfDay;
                row["nightWork"] = nightWork;
                row["extraHoursOriginalValue"] = extraHoursOriginalValue;
                row["extraHoursManualValue"] = extraHoursManualValue;
                row["extraHoursToDisplay"] = extraHoursToDisplay;
                row["extraHoursAproved"] = extraHoursAproved;
                row["packageHoursBalanceDayManual"] = packageHoursBalanceDayManual;
                row["idHoursPackageResume"] = idHoursPackageResume;
                row["packageHoursBalanceDayOriginal"] = packageHoursBalanceDayOriginal;
                row["hourPackageApproved"] = hourPackageApproved;
                row["justificationByEmployee"] = justificationByEmployee;
                // systemAbsencesDeleted has no parameter and is always written false, as in
                // AddDefaultDayOffRow.
                row["systemAbsencesDeleted"] = false;
                row["closed"] = closed;
                row["movementsDetails"] = movementsDetails;
                row["exists"] = exists;
                row["faults"] = faults;
                row["extraHoursDefault"] = extraHoursDefault;
                row["extraHoursFirstExtraHour"] = extraHoursFirstExtraHour;
                row["extraHoursSecondExtraHour"] = extraHoursSecondExtraHour;
                row["extraHoursThirdExtraHour"] = extraHoursThirdExtraHour;
                row["extraHoursSaturdays"] = extraHoursSaturdays;
                row["extraHoursSundays"] = extraHoursSundays;
                row["extraHoursHolidays"] = extraHoursHolidays;
                row["extraHoursDay"] = extraHoursDay;
                row["extraHoursNight"] = extraHoursNight;
                row["extraHoursNocturnal"] = extraHoursNocturnal;
                row["extraHoursUntilLimit"] = extraHoursUntilLimit;
                row["extraHoursAfterLimit"] = extraHoursAfterLimit;
                row["extraHoursOnDayOff"] = extraHoursOnDayOff;
                row["extraHoursWorkOnHolidays"] = extraHoursWorkOnHolidays;
                row["extraHoursWorkOnSundays"] = extraHoursWorkOnSundays;
                row["extraHoursWorkOnSaturdays"] = extraHoursWorkOnSaturdays;
                row["extraHoursFirstExtraHourNight"] = extraHoursFirstExtraHourNight;
                row["extraHoursSecondExtraHourNight"] = extraHoursSecondExtraHourNight;
                row["extraHoursOnDayOffNight"] = extraHoursOnDayOffNight;
                row["zones"] = zones;
                row["efectiveWorkHoursManual"] = efectiveWorkHoursManual;
                row["efectiveWorkHoursManualValue"] = efectiveWorkHoursManualValue;
                row["efectiveHours"] = efectiveHours;
                row["fullEfectiveWorkHours"] = fullEfectiveWorkHours;
                row["closedToEmployees"] = closedToEmployees;
                row["observations"] = observations;
                row["diurnalWork"] = diurnalWork;
                row["hasVacations"] = hasVacations;
                row["hasAbsences"] = hasAbsences;
                row["isDayOff"] = isDayOff;

                result.Rows.Add(row);
            }
            catch(Exception ex)
            {
                // Any failure is logged with its message and the row is dropped; the caller gets
                // no other sign that it is missing.
                AppLog.Log.Error("Error " + ex.Message, ex);
            }
        }

    }
}
