/*
 * Turns rows of a DataTable into report DTOs by reading named columns through four helpers that
 * never fail on absent data. A column that is missing, DBNull or null yields a default (empty
 * string, 0, 0f or Guid.Empty), so a renamed or dropped column silently gives default values
 * instead of an exception. Present values are converted with the invariant culture. A value that
 * cannot be converted throws, which aborts the whole mapping call with no partial list returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// Maps report rows held in a System.Data.DataTable to typed DTOs.
    /// </summary>
    public static class DeviceReportsDataTableMappers
    {
        /// <summary>
        /// Reads the column as text, and the invariant culture keeps the formatting of numbers
        /// independent of the current culture, e.g. 1.5 stays "1.5" rather than "1,5".
        /// </summary>
        private static string GetString(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] is DBNull || row[column] == null)
                return "";
            // The ?? guards a null result from Convert.ToString, so callers always get a non-null
            // string.
            return Convert.ToString(row[column], CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
        /// outside the int range. A double is rounded to the nearest integer with ties to even,
        /// e.g. 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        private static int GetInt(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] is DBNull || row[column] == null)
                return 0;
            return Convert.ToInt32(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the same default rules as GetInt, and because of the invariant culture text such as
        /// "7.5" parses with '.' as the decimal separator.
        /// </summary>
        private static float GetFloat(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] is DBNull || row[column] == null)
                return 0f;
            return Convert.ToSingle(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Goes through GetString, so a missing or null column becomes an empty string, which
        /// TryParse rejects. Any malformed text also maps to Guid.Empty rather than throwing.
        /// </summary>
        private static Guid ParseGuid(DataRow row, string column)
        {
            var s = GetString(row, column);
            return Guid.TryParse(s, out var g) ? g : Guid.Empty;
        }

        /// <summary>
        /// Builds one DTO per row in table order. An empty table gives an empty list and a null
        /// table throws. PhotoUrl is not read here and keeps its empty default.
        /// </summary>
        public static List<ReportAccumulatedPerDeviceRowDto> MapAccumulatedPerDeviceRows(DataTable table)
        {
            // The capacity is set to the row count because exactly one item is added per row.
            var list = new List<ReportAccumulatedPerDeviceRowDto>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                list.Add(new ReportAccumulatedPerDeviceRowDto
                {
                    IdDevices = ParseGuid(row, "idDevices"),
                    DeviceName = GetString(row, "deviceName"),
                    IdEmployees = ParseGuid(row, "idEmployee"),
                    Number = GetInt(row, "number"),
                    Name = GetString(row, "name"),
                    DepName = GetString(row, "depName"),
                    Date = GetString(row, "date"),
                    WeekDayName = GetString(row, "weekDayName"),
                    WeekCalc = GetInt(row, "weekCalc"),
                    MovEntry1 = GetString(row, "movEntry1"),
                    MovExit1 = GetString(row, "movExit1"),
                    EfectiveHours = GetString(row, "efectiveHours"),
                    ExtraInfo = GetString(row, "extraInfo"),
                    EfectiveMinutes = GetFloat(row, "efectiveMinutes")
                });
            }
            return list;
        }

        /// <summary>
        /// Follows the same pattern for the weekly per-device layout, where each weekday
        /// contributes three text columns (date, movements, total) and EmployeeNumber comes from
        /// the "number" column.
        /// </summary>
        public static List<ReportEmployeesByDeviceRowDto> MapEmployeesByDeviceRows(DataTable table)
        {
            var list = new List<ReportEmployeesByDeviceRowDto>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                list.Add(new ReportEmployeesByDeviceRowDto
                {
                    IdDevices = ParseGuid(row, "idDevices"),
                    DeviceName = GetString(row, "deviceName"),
                    IdEmployees = ParseGuid(row, "idEmployees"),
                    EmployeeNumber = GetInt(row, "number"),
                    RhEmployeeNumber = GetString(row, "rhEmployeeNumber"),
                    Name = GetString(row, "name"),
                    DepName = GetString(row, "depName"),
                    Week = GetInt(row, "week"),
                    MondayDate = GetString(row, "mondayDate"),
                    MondayMovsStr = GetString(row, "mondayMovsStr"),
                    MondayTotalStr = GetString(row, "mondayTotalStr"),
                    TuesdayDate = GetString(row, "tuesdayDate"),
                    TuesdayMovsStr = GetString(row, "tuesdayMovsStr"),
                    TuesdayTotalStr = GetString(row, "tuesdayTotalStr"),
                    WednesdayDate = GetString(row, "wednesdayDate"),
                    WednesdayMovsStr = GetString(row, "wednesdayMovsStr"),
                    WednesdayTotalStr = GetString(row, "wednesdayTotalStr"),
                    ThursdayDate = GetString(row, "thursdayDate"),
                    ThursdayMovsStr = GetString(row, "thursdayMovsStr"),
                    ThursdayTotalStr = GetString(row, "thursdayTotalStr"),
                    FridayDate = GetString(row, "fridayDate"),
                    FridayMovsStr = GetString(row, "fridayMovsStr"),
                    FridayTotalStr = GetString(row, "fridayTotalStr"),
                    SaturdayDate = GetString(row, "saturdayDate"),
                    SaturdayMovsStr = GetString(row, "saturdayMovsStr"),
                    SaturdayTotalStr = GetString(row, "saturdayTotalStr"),
                    SundayDate = GetString(row, "sundayDate"),
                    SundayMovsStr = GetString(row, "sundayMovsStr"),
                    SundayTotalStr = GetString(row, "sundayTotalStr"),
                    Total = GetInt(row, "total"),
                    TotalStr = GetString(row, "totalStr")
                });
            }
            return list;
        }
    }
}
