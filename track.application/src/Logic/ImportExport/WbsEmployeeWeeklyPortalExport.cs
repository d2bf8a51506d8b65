/*
 * Turns an employee task-management report into one row per employee and task, with hours summed
 * per weekday, and writes those rows to an Excel workbook with ClosedXML. BuildWeeklyTaskRows
 * groups each employee's report rows by trimmed task name, looks up the task code and cost-center
 * name, and parses "h:mm" hour strings. BuildWeeklyExcelBytes takes those rows, the caller's
 * captions and the week start, and lays out title lines, a header and data rows before returning
 * the file bytes. GetWeekStartMonday and BuildDownloadFileName are standalone helpers for choosing
 * the week and naming the download.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.ReportViewModel;
using track.domain.Entities;
using ClosedXML.Excel;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Portal: employee × task × week (weekly periods only) for WBS HR report export.
    /// </summary>
    public static class WbsEmployeeWeeklyPortalExport
    {
        /// <summary>
        /// Holds the text for every title line and column header that BuildWeeklyExcelBytes writes;
        /// each one defaults to empty, so any unset caption leaves its cell blank.
        /// </summary>
        public sealed class ExcelCaptions
        {
            public string WorksheetTitle { get; set; } = string.Empty;
            public string WeekRangeLine { get; set; } = string.Empty;
            public string IsoWeekLabel { get; set; } = string.Empty;
            public string EmployeeRefHeader { get; set; } = string.Empty;
            public string EmployeeName { get; set; } = string.Empty;
            public string Department { get; set; } = string.Empty;
            public string Code { get; set; } = string.Empty;
            public string Task { get; set; } = string.Empty;
            public string Project { get; set; } = string.Empty;
            public string Monday { get; set; } = string.Empty;
            public string Tuesday { get; set; } = string.Empty;
            public string Wednesday { get; set; } = string.Empty;
            public string Thursday { get; set; } = string.Empty;
            public string Friday { get; set; } = string.Empty;
            public string Saturday { get; set; } = string.Empty;
            public string Sunday { get; set; } = string.Empty;
            public string Total { get; set; } = string.Empty;
        }

        /// <summary>Monday 00:00 of the ISO week containing <paramref name="selectedDate"/>.</summary>
        public static DateTime GetWeekStartMonday(DateTime selectedDate)
        {
            // The time part is dropped first, so the result is always at midnight; each weekday
            // then steps back to Monday, for example Sunday goes back 6 days, and the default
            // branch is never reached for defined DayOfWeek values.
            DateTime d = selectedDate.Date;
            switch (d.DayOfWeek)
            {
                case DayOfWeek.Monday: return d;
                case DayOfWeek.Tuesday: return d.AddDays(-1);
                case DayOfWeek.Wednesday: return d.AddDays(-2);
                case DayOfWeek.Thursday: return d.AddDays(-3);
                case DayOfWeek.Friday: return d.AddDays(-4);
                case DayOfWeek.Saturday: return d.AddDays(-5);
                case DayOfWeek.Sunday: return d.AddDays(-6);
                default: return d;
            }
        }

        /// <summary>
        /// Returns an empty list when the report, its TaskManagement or its Rows is null, or when
        /// TaskManagement is empty. allTasks and allCc must not be null, because ToList throws on a
        /// null source.
        /// </summary>
        public static List<WbsEmployeeWeeklyTaskRowViewModel> BuildWeeklyTaskRows(
            EmployeeTaskManagementReportViewModel report,
            IReadOnlyList<TaskManagementDto> allTasks,
            IReadOnlyList<CostCenterDto> allCc)
        {
            var result = new List<WbsEmployeeWeeklyTaskRowViewModel>();
            if (report?.TaskManagement == null || report.TaskManagement.Count == 0 || report.Rows == null)
            {
                return result;
            }

            // Reuses the incoming object when it already implements IList, so no copy is made;
            // each lookup below is a linear scan done once per task group.
            IList<TaskManagementDto> taskList = allTasks as IList<TaskManagementDto> ?? allTasks.ToList();
            IList<CostCenterDto> ccList = allCc as IList<CostCenterDto> ?? allCc.ToList();

            // Employees are processed in ascending Number order; within each employee, the task
            // groups keep the order in which each task first appears in Rows.
            foreach (EmployeeTaskManagementReportTaskViewModel emp in report.TaskManagement.OrderBy(x => x.Number))
            {
                List<EmployeeTaskManagementReportRowsViewModel> empRows = report.Rows
                    .Where(r => r.IdEmployee == emp.IdEmployee)
                    .ToList();

                // The key is trimmed and compared ignoring case, so "Design " and "design" merge
                // into one row, and TaskName shows the trimmed form of the first row seen.
                var byTask = empRows
                    .GroupBy(r => (r.ExtraInfo ?? string.Empty).Trim(), StringComparer.OrdinalIgnoreCase)
                    .ToList();

                foreach (IGrouping<string, EmployeeTaskManagementReportRowsViewModel> taskGroup in byTask)
                {
                    string taskName = taskGroup.Key;
                    // Rows with no task name (null, empty or only spaces) are skipped, so their
                    // hours appear in no output row.
                    if (string.IsNullOrEmpty(taskName))
                    {
                        continue;
                    }

                    // Takes the first task whose Name matches ignoring case; if none matches, the
                    // Code and Project columns stay empty.
                    TaskManagementDto task = taskList.FirstOrDefault(t =>
                        string.Equals(t.Name, taskName, StringComparison.OrdinalIgnoreCase));
                    string taskCode = task?.Code ?? string.Empty;
                    string projectWbs = string.Empty;
                    if (task != null)
                    {
                        // The Project column shows the Name of the cost center whose id matches
                        // the task's IdCostCenter.
                        CostCenterDto cc = ccList.FirstOrDefault(x => x.IdCostCenter == task.IdCostCenter);
                        projectWbs = cc?.Name ?? string.Empty;
                    }

                    // All seven days start at zero, so the additions below and the reads when the
                    // row is built never hit a missing key.
                    var dayHours = new Dictionary<DayOfWeek, decimal>();
                    foreach (DayOfWeek dow in Enum.GetValues(typeof(DayOfWeek)))
                    {
                        dayHours[dow] = 0m;
                    }

                    foreach (EmployeeTaskManagementReportRowsViewModel cell in taskGroup)
                    {
                        var dt = cell.Date;
                        DayOfWeek dow = dt.DayOfWeek;
                        // Only the weekday of each date counts, so rows from different weeks that
                        // fall on the same weekday add into the same column; for example, "1:30"
                        // adds 1.5.
                        dayHours[dow] += (decimal)ParseHours(cell.EfectiveHours);
                    }

                    // The total is the sum of the seven day values, which equals all the parsed
                    // hours of the group.
                    decimal total = dayHours.Values.Sum();

                    result.Add(new WbsEmployeeWeeklyTaskRowViewModel
                    {
                        IdEmployee = emp.IdEmployee,
                        Number = emp.Number,
                        Name = emp.Name ?? string.Empty,
                        DepName = emp.DepName ?? string.Empty,
                        RhEmployeeNumber = emp.RhEmployeeNumber ?? string.Empty,
                        TaskCode = taskCode,
                        TaskName = taskName,
                        ProjectWbs = projectWbs,
                        HoursMon = dayHours[DayOfWeek.Monday],
                        HoursTue = dayHours[DayOfWeek.Tuesday],
                        HoursWed = dayHours[DayOfWeek.Wednesday],
                        HoursThu = dayHours[DayOfWeek.Thursday],
                        HoursFri = dayHours[DayOfWeek.Friday],
                        HoursSat = dayHours[DayOfWeek.Saturday],
                        HoursSun = dayHours[DayOfWeek.Sunday],
                        RowTotal = total,
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Lays out one worksheet: three title lines merged across 14 columns in rows 1–3, a blank
        /// row 4, the header in row 5, and data from row 6 in the order the rows are given.
        /// </summary>
        public static byte[] BuildWeeklyExcelBytes(
            IReadOnlyList<WbsEmployeeWeeklyTaskRowViewModel> rows,
            DateTime weekStart,
            DateTime weekEnd,
            ExcelCaptions captions,
            bool showRhNumberInsteadOfEmployeeNumber)
        {
            using (var wb = new XLWorkbook())
            {
                string title = captions.WorksheetTitle;
                // ClosedXML rejects sheet names longer than 31 characters, so only the sheet name
                // is cut; cell A1 still gets the full title.
                if (title.Length > 31)
                {
                    title = title.Substring(0, 31);
                }

                IXLWorksheet ws = wb.Worksheets.Add(title);
                int rowIdx = 1;

                ws.Cell(rowIdx, 1).Value = captions.WorksheetTitle;
                // The merge width of 14 matches the number of header columns below.
                ws.Range(rowIdx, 1, rowIdx, 14).Merge();
                rowIdx++;

                ws.Cell(rowIdx, 1).Value = captions.WeekRangeLine;
                ws.Range(rowIdx, 1, rowIdx, 14).Merge();
                rowIdx++;

                // The week number comes from weekStart using the invariant calendar, with
                // first-four-day weeks and Monday as the first day.
                int isoWeek = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                    weekStart,
                    CalendarWeekRule.FirstFourDayWeek,
                    DayOfWeek.Monday);
                // The week number is formatted with the current culture, while employee numbers
                // below use the invariant culture.
                ws.Cell(rowIdx, 1).Value = captions.IsoWeekLabel + " " + isoWeek.ToString(CultureInfo.CurrentCulture);
                ws.Range(rowIdx, 1, rowIdx, 14).Merge();
                rowIdx++;

                // Skips a row so that row 4 stays blank between the title block and the header.
                rowIdx++;

                string[] headers = {
                    captions.EmployeeRefHeader,
                    captions.EmployeeName,
                    captions.Department,
                    captions.Code,
                    captions.Task,
                    captions.Project,
                    captions.Monday,
                    captions.Tuesday,
                    captions.Wednesday,
                    captions.Thursday,
                    captions.Friday,
                    captions.Saturday,
                    captions.Sunday,
                    captions.Total
                };

                for (int c = 0; c < headers.Length; c++)
                {
                    ws.Cell(rowIdx, c + 1).Value = headers[c];
                }

                // The header row index is kept so the header can be bolded and frozen after the
                // data is written; FreezeRows(5) keeps rows 1–5 visible while scrolling.
                int headerRowForFreeze = rowIdx;
                rowIdx++;

                foreach (WbsEmployeeWeeklyTaskRowViewModel r in rows)
                {
                    // Column 1 holds either the RH number or the internal Number, depending on the
                    // flag, under the same EmployeeRefHeader caption.
                    string empRef = showRhNumberInsteadOfEmployeeNumber
                        ? (r.RhEmployeeNumber ?? string.Empty)
                        : r.Number.ToString(CultureInfo.InvariantCulture);

                    ws.Cell(rowIdx, 1).Value = empRef;
                    ws.Cell(rowIdx, 2).Value = r.Name ?? string.Empty;
                    ws.Cell(rowIdx, 3).Value = r.DepName ?? string.Empty;
                    ws.Cell(rowIdx, 4).Value = r.TaskCode ?? string.Empty;
                    ws.Cell(rowIdx, 5).Value = r.TaskName ?? string.Empty;
                    ws.Cell(rowIdx, 6).Value = r.ProjectWbs ?? string.Empty;
                    // Hours are stored as numeric doubles rather than text, so Excel can calculate
                    // with them; the decimals are converted here.
                    ws.Cell(rowIdx, 7).Value = (double)r.HoursMon;
                    ws.Cell(rowIdx, 8).Value = (double)r.HoursTue;
                    ws.Cell(rowIdx, 9).Value = (double)r.HoursWed;
                    ws.Cell(rowIdx, 10).Value = (double)r.HoursThu;
                    ws.Cell(rowIdx, 11).Value = (double)r.HoursFri;
                    ws.Cell(rowIdx, 12).Value = (double)r.HoursSat;
                    ws.Cell(rowIdx, 13).Value = (double)r.HoursSun;
                    ws.Cell(rowIdx, 14).Value = (double)r.RowTotal;
                    rowIdx++;
                }

                ws.Range(headerRowForFreeze, 1, headerRowForFreeze, headers.Length).Style.Font.Bold = true;
                ws.SheetView.FreezeRows(headerRowForFreeze);

                // The workbook is saved into memory and returned as a byte array; the using blocks
                // dispose both the stream and the workbook.
                using (var ms = new MemoryStream())
                {
                    wb.SaveAs(ms);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Uses the local clock down to the second, so two downloads in the same second get the
        /// same name.
        /// </summary>
        public static string BuildDownloadFileName()
        {
            return $"WbsEmployeeWeekly_{DateTime.Now:yyyy-MM-dd_HHmmss}.xlsx";
        }

        /// <summary>
        /// Parses "h:mm" into decimal hours from the first two colon-separated parts, for example
        /// "7:45:30" gives 7.75. A value with no colon, such as "8", or a part that is not an
        /// integer gives 0. Minutes are not range-checked, so "1:90" gives 2.5, and "-1:30" gives
        /// -0.5.
        /// </summary>
        private static double ParseHours(string efectiveHours)
        {
            if (string.IsNullOrWhiteSpace(efectiveHours))
            {
                return 0;
            }

            string[] p = efectiveHours.Trim().Split(new[] { ':' });
            if (p.Length < 2)
            {
                return 0;
            }

            if (int.TryParse(p[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int h) &&
                int.TryParse(p[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int m))
            {
                return h + (m / 60.0);
            }

            return 0;
        }
    }
}
