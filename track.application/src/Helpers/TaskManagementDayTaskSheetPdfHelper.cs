/*
 * Turns day task sheet movement rows into two DataTables for the PDF export. The movement table
 * gets one row per input row. The total table gets one row per distinct day, task code and sector,
 * and its hour columns hold running "HH:mm" sums. When a row has no stored normal hours, Build
 * works them out and passes them to the repository before using them, so building the sheet can
 * also write data. AddTimeStrings and ParseLooseTimeSpan do the text-based addition of the totals.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using track.application.Dtos.TaskManagement;
using track.application.Interfaces;

namespace track.application.Helpers
{
    /// <summary>
    /// Builds the total and movement DataTables of the day task sheet for the PDF export.
    /// </summary>
    public static class TaskManagementDayTaskSheetPdfHelper
    {
        /// <summary>
        /// Rows are handled in the given order. The first row of each day, task and sector group
        /// fills that group's descriptive columns and its driveHours column. Later rows in the
        /// group only add to the totals and append observations and employees.
        /// </summary>
        public static (DataTable TotalTable, DataTable MovementTable) Build(
            IList<TaskManagementSheetMovementRowDto> rows,
            ITaskManagementRepository repository)
        {
            var movementTable = new DataTable();
            movementTable.Columns.Add("day", typeof(string));
            movementTable.Columns.Add("code", typeof(string));
            movementTable.Columns.Add("codeAuxiliar", typeof(string));
            movementTable.Columns.Add("name", typeof(string));
            movementTable.Columns.Add("taskObservations", typeof(string));
            movementTable.Columns.Add("sector", typeof(string));
            movementTable.Columns.Add("number", typeof(int));
            movementTable.Columns.Add("employeeName", typeof(string));
            movementTable.Columns.Add("employee", typeof(string));
            movementTable.Columns.Add("startDate", typeof(DateTime));
            // Typed as object so it can hold either the end DateTime or DBNull.Value for a
            // movement with no end.
            movementTable.Columns.Add("endDate", typeof(object));
            movementTable.Columns.Add("extraHours", typeof(DateTime));
            movementTable.Columns.Add("breakHours", typeof(DateTime));
            movementTable.Columns.Add("driveHours", typeof(DateTime));
            movementTable.Columns.Add("observations", typeof(string));
            movementTable.Columns.Add("normalHours", typeof(object));
            movementTable.Columns.Add("idTaskManagementEmployeesOrMachinesMovements", typeof(Guid));

            // The "task" column holds the row's Code. The total columns hold text rather than
            // times, so a sum can go past 24 hours.
            var totalTable = new DataTable();
            totalTable.Columns.Add("day", typeof(string));
            totalTable.Columns.Add("task", typeof(string));
            totalTable.Columns.Add("codeAuxiliar", typeof(string));
            totalTable.Columns.Add("name", typeof(string));
            totalTable.Columns.Add("taskObservations", typeof(string));
            totalTable.Columns.Add("sector", typeof(string));
            totalTable.Columns.Add("driveHours", typeof(string));
            totalTable.Columns.Add("totalNormalHours", typeof(string));
            totalTable.Columns.Add("totalExtraHOurs", typeof(string));
            totalTable.Columns.Add("totalDriveHours", typeof(string));
            totalTable.Columns.Add("observations", typeof(string));
            totalTable.Columns.Add("employee", typeof(string));

            foreach (var r in rows)
            {
                var fullStart = r.StartDate;
                // A movement with no end counts as zero long, so its computed normal hours end up
                // as zero after the clamp below.
                var fullEnd = r.EndDate ?? fullStart;
                var extraHours = r.ExtraHours;
                var breakHours = r.BreakHours;
                var driveHours = r.DriveHours;

                DateTime normalHoursNow;
                if (r.NormalHours == null)
                {
                    // Normal hours are the elapsed time minus the time-of-day parts of the extra
                    // and break values. Example: start 08:00, end 17:30, extra 01:00 and break
                    // 00:30 give 9:30 - 1:00 - 0:30 = 8:00.
                    var total = fullEnd - fullStart;
                    total = total.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second));
                    total = total.Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));
                    // A negative result, for example when extra plus break is longer than the
                    // elapsed span, becomes zero so the DateTime below never gets negative parts.
                    if (total.TotalHours < 0)
                        total = TimeSpan.Zero;
                    // Only the Hours, Minutes and Seconds components are kept, so whole days are
                    // dropped: an elapsed 26:00 gives 02:00.
                    var ts1601 = new TimeSpan(total.Hours, total.Minutes, total.Seconds);
                    normalHoursNow = new DateTime(2000, 01, 01, ts1601.Hours, ts1601.Minutes, ts1601.Seconds);
                    // Runs inside the loop, once for each row whose NormalHours is null.
                    repository.UpdateTaskManagementMovementNormalHours(r.IdTaskManagementEmployeesOrMachinesMovements, normalHoursNow);
                }
                else
                    normalHoursNow = (DateTime)r.NormalHours;

                var newMov = movementTable.NewRow();
                newMov["day"] = r.Day;
                newMov["code"] = r.Code;
                newMov["codeAuxiliar"] = r.CodeAuxiliar;
                newMov["name"] = r.Name;
                newMov["taskObservations"] = r.TaskObservations;
                newMov["sector"] = r.Sector;
                newMov["number"] = r.Number;
                newMov["employeeName"] = r.EmployeeName;
                newMov["employee"] = r.Employee;
                newMov["startDate"] = fullStart;
                newMov["endDate"] = r.EndDate.HasValue ? (object)r.EndDate.Value : DBNull.Value;
                newMov["extraHours"] = extraHours;
                newMov["breakHours"] = breakHours;
                newMov["driveHours"] = driveHours;
                newMov["observations"] = r.Observations;
                newMov["normalHours"] = normalHoursNow;
                newMov["idTaskManagementEmployeesOrMachinesMovements"] = r.IdTaskManagementEmployeesOrMachinesMovements;
                movementTable.Rows.Add(newMov);

                // Formatted as 24-hour text with the invariant culture. Seconds are dropped here,
                // so totals add up whole minutes.
                var driveStr = driveHours.ToString("HH:mm", CultureInfo.InvariantCulture);
                var normalStr = normalHoursNow.ToString("HH:mm", CultureInfo.InvariantCulture);
                var extraStr = extraHours.ToString("HH:mm", CultureInfo.InvariantCulture);

                // Finds the row's group with DataTable filter syntax. A single quote inside a
                // literal must be doubled, so a value a'b becomes 'a''b'.
                var filter = $"day = '{r.Day.Replace("'", "''")}' AND task = '{r.Code.Replace("'", "''")}' AND sector = '{r.Sector.Replace("'", "''")}'";
                var existing = totalTable.Select(filter);
                if (existing.Length == 0)
                {
                    // Creates the group. The drive time fills both driveHours and totalDriveHours,
                    // and the normal and extra times start the other totals.
                    totalTable.Rows.Add(
                        r.Day,
                        r.Code,
                        r.CodeAuxiliar,
                        r.Name,
                        r.TaskObservations,
                        r.Sector,
                        driveStr,
                        normalStr,
                        extraStr,
                        driveStr,
                        r.Observations,
                        r.Employee);
                }
                else
                {
                    var row = existing[0];
                    // Example: a totalNormalHours of "20:00" plus "05:30" becomes "25:30".
                    row["totalNormalHours"] = AddTimeStrings(Convert.ToString(row["totalNormalHours"]), normalStr);
                    row["totalExtraHOurs"] = AddTimeStrings(Convert.ToString(row["totalExtraHOurs"]), extraStr);
                    row["totalDriveHours"] = AddTimeStrings(Convert.ToString(row["totalDriveHours"]), driveStr);

                    var oldObs = row["observations"]?.ToString() ?? "";
                    // A note is appended on a new line only if it is not empty and not already a
                    // substring of the collected text, so a note repeated within a group appears
                    // once.
                    if (!string.IsNullOrEmpty(r.Observations) && !oldObs.Contains(r.Observations))
                        row["observations"] = string.IsNullOrEmpty(oldObs) ? r.Observations : oldObs + "\n" + r.Observations;

                    var oldEmp = row["employee"]?.ToString() ?? "";
                    // Employees are joined with ";" under the same substring rule. A name already
                    // contained in the collected text, even inside a longer name, is not added
                    // again.
                    if (!string.IsNullOrEmpty(r.Employee) && !oldEmp.Contains(r.Employee))
                        row["employee"] = string.IsNullOrEmpty(oldEmp) ? r.Employee : oldEmp + ";" + r.Employee;
                }
            }

            return (totalTable, movementTable);
        }

        private static string AddTimeStrings(string current, string toAdd)
        {
            var ts = ParseLooseTimeSpan(string.IsNullOrEmpty(current) ? "" : current);
            ts = ts.Add(ParseLooseTimeSpan(toAdd));
            // Hours come from TotalHours truncated to int, so days fold into the hour count and
            // seconds are dropped. Example: 1 day 1:30 formats as "25:30".
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)ts.TotalHours, ts.Minutes);
        }

        private static TimeSpan ParseLooseTimeSpan(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return TimeSpan.Zero;
            // Ordinary values such as "07:45" parse here. Strings this rejects, such as a total
            // over 23 hours like "25:30", fall through to the manual split below.
            if (TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var ts))
                return ts;
            var parts = s.Split(':');
            if (parts.Length >= 2 &&
                int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var hh) &&
                int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var mm))
            {
                var ss = 0;
                // Seconds are optional, and a third part that fails to parse leaves ss at 0. If
                // the hours or minutes do not parse, the whole value counts as zero.
                if (parts.Length >= 3)
                    int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out ss);
                return new TimeSpan(hh, mm, ss);
            }
            return TimeSpan.Zero;
        }
    }
}
