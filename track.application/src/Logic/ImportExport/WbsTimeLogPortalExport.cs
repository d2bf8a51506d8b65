/*
 * Reads the first worksheet of an Excel template with ClosedXML and finds the "WBS Number" header
 * row and its "Time log" column. It then either copies rows into a three-column preview table or
 * writes minute totals into the Time log cells and returns the saved workbook as bytes. For the
 * preview, call BuildPreviewDataTable first and then ApplyReportMinutesToPreviewDataTable;
 * BuildFilledWorkbookBytes runs on its own. Both paths get minutes from GetMinutesForWbs. A code
 * that prefixes another code plus "." is internal and gets its subtree sum; any other code gets
 * the matching task's minutes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

using ClosedXML.Excel;

using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Export wizard: fills column <b>Time log</b> with report minutes per WBS row.
/// </summary>
public static class WbsTimeLogPortalExport
{
    /// <summary>
    /// Column names shared by the preview builder and the minutes filler; renaming one breaks the
    /// lookup by name in the other.
    /// </summary>
    private const string PreviewColumnWbs = "wbs";
    private const string PreviewColumnTaskTitle = "taskTitle";
    private const string PreviewColumnTimeLogMinutes = "timeLogMinutes";

    /// <summary>
    /// Reads WBS + task title + existing Time log from the template (first sheet).
    /// Returns <c>null</c> if the expected headers are not found.
    /// </summary>
    public static DataTable? BuildPreviewDataTable(string templatePath)
    {
        DataTable table = new();
        table.Columns.Add(PreviewColumnWbs, typeof(string));
        table.Columns.Add(PreviewColumnTaskTitle, typeof(string));
        table.Columns.Add(PreviewColumnTimeLogMinutes, typeof(string));

        IXLWorksheet ws;
        using (XLWorkbook workbook = new(templatePath))
        {
            ws = workbook.Worksheet(1);

            // The title column found here is only the first column searched; the title range runs
            // up to the column before Time log.
            if (!TryFindWbsExportSheetColumns(ws, out int headerRow, out int colWbs, out int colTitleFrom, out int colTimeLog))
            {
                // Missing headers give null here, while BuildFilledWorkbookBytes throws instead.
                return null;
            }

            // Example: title at column 3 and Time log at column 6 searches columns 3 to 5; if Time
            // log lies left of the title, only the title column is read.
            int colTitleTo = Math.Max(colTitleFrom, colTimeLog - 1);
            // A sheet with nothing used yields the header row, so the loop body never runs.
            int last = ws.LastRowUsed()?.RowNumber() ?? headerRow;
            for (int r = headerRow + 1; r <= last; r++)
            {
                string wbs = GetCellText(ws.Row(r).Cell(colWbs)).Trim();
                // Rows whose code is empty or not dotted digits (headings, notes) are left out of
                // the preview, so they never take part in the internal/leaf test later.
                if (string.IsNullOrEmpty(wbs) || !IsValidNumericWbsCode(wbs))
                {
                    continue;
                }

                string taskTitle = ReadPreviewTaskTitle(ws, r, colWbs, colTitleFrom, colTitleTo, wbs);
                string timeLog = FormatTimeLogCellDisplay(ws.Row(r).Cell(colTimeLog));
                // Every value is copied as a string, so the table stays usable after the workbook
                // is disposed at the end of the using block.
                table.Rows.Add(wbs, taskTitle, timeLog);
            }
        }

        return table;
    }

    /// <summary>
    /// Sets <c>timeLogMinutes</c> from report rollup (recursive by WBS prefix), same as the downloaded file.
    /// </summary>
    public static void ApplyReportMinutesToPreviewDataTable(
        DataTable preview,
        List<TaskManagementDto> tasksInScope,
        Dictionary<Guid, double> idToMinutes)
    {
        // Returns early and leaves timeLogMinutes as read from the template when there is nothing
        // to apply.
        if (preview is null || preview.Rows.Count == 0 || tasksInScope is null || tasksInScope.Count == 0)
        {
            return;
        }

        // Built from the preview rows, which hold only valid numeric codes; the file path uses
        // CollectWbsFromSheet, which keeps every non-empty code.
        HashSet<string> allWbs = new(StringComparer.OrdinalIgnoreCase);
        foreach (DataRow dr in preview.Rows)
        {
            string? w = dr[PreviewColumnWbs]?.ToString()?.Trim();
            if (!string.IsNullOrEmpty(w))
            {
                allWbs.Add(w!);
            }
        }

        foreach (DataRow dr in preview.Rows)
        {
            string? wbs = dr[PreviewColumnWbs]?.ToString()?.Trim();
            if (string.IsNullOrEmpty(wbs))
            {
                continue;
            }

            // Example: with codes "1", "1.1" and "10", row "1" is internal because "1.1" starts
            // with "1."; "10" does not count, because the check needs the dot.
            bool isInternal = allWbs.Any(x =>
                !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase) &&
                x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

            double mins = GetMinutesForWbs(wbs, isInternal, tasksInScope, idToMinutes);
            dr[PreviewColumnTimeLogMinutes] = FormatMinutesForPreview(mins);
        }
    }

    /// <summary>
    /// Copies the template and sets <c>Time log</c> minutes per WBS row (leaf = task minutes, internal = recursive subtree sum).
    /// </summary>
    public static byte[] BuildFilledWorkbookBytes(
        string templatePath,
        List<TaskManagementDto> tasksInScope,
        Dictionary<Guid, double> idToMinutes)
    {
        using XLWorkbook workbook = new(templatePath);
        // Only the first worksheet is read and written.
        IXLWorksheet ws = workbook.Worksheet(1);

        if (!TryFindWbsExportSheetColumns(ws, out int headerRow, out int colWbs, out int _, out int colTimeLog))
        {
            throw new InvalidOperationException("WBS export columns not found in the first worksheet.");
        }

        // The code set must be complete before filling, because each row's internal/leaf status
        // depends on all other rows.
        HashSet<string> allWbs = CollectWbsFromSheet(ws, headerRow, colWbs);
        FillTimeLogColumn(ws, headerRow, colWbs, colTimeLog, allWbs, tasksInScope, idToMinutes);

        using MemoryStream ms = new();
        // Saving goes to memory only, so the bytes reflect the filled cells and the template path
        // is only read.
        workbook.SaveAs(ms);
        return ms.ToArray();
    }

    /// <summary>
    /// Uses local time, formatted as year-month-day then hour, minute and second with no
    /// separators, so two calls in the same second give the same name.
    /// </summary>
    public static string BuildDownloadFileName()
        => $"WbsTimeLog_{DateTime.Now:yyyy-MM-dd_HHmmss}.xlsx";

    private static string ReadPreviewTaskTitle(
        IXLWorksheet ws,
        int row,
        int colWbs,
        int colTitleFirst,
        int colTitleEnd,
        string wbsNormalized)
    {
        // Returns the first non-empty cell that is not just the WBS code repeated, so a title
        // column that echoes the code is skipped.
        for (int c = colTitleFirst; c <= colTitleEnd; c++)
        {
            string t = GetCellText(ws.Row(row).Cell(c)).Trim();
            if (!string.IsNullOrEmpty(t) && !string.Equals(t, wbsNormalized, StringComparison.OrdinalIgnoreCase))
            {
                return t;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Numeric cells within 1e-9 of a whole number show as integers: 120.0000000001 gives "120" and
    /// 90.5 gives "90.5". NaN or infinity give an empty string, and other kinds use the value's own
    /// text.
    /// </summary>
    private static string FormatTimeLogCellDisplay(IXLCell cell)
    {
        if (cell.IsEmpty())
        {
            return string.Empty;
        }

        XLCellValue v = cell.Value;
        if (v.IsBlank)
        {
            return string.Empty;
        }

        if (v.IsNumber)
        {
            double n = v.GetNumber();
            if (double.IsNaN(n) || double.IsInfinity(n))
            {
                return string.Empty;
            }

            if (Math.Abs(n - Math.Round(n)) < 1e-9)
            {
                return Math.Round(n).ToString("0", CultureInfo.InvariantCulture);
            }

            return n.ToString("G", CultureInfo.InvariantCulture);
        }

        return v.ToString().Trim();
    }

    /// <summary>
    /// Normalises any cell to trimmed text: text as is, whole numbers without decimals (a WBS of 3
    /// stored as a number reads "3"), other numbers in invariant "G" form.
    /// </summary>
    private static string GetCellText(IXLCell cell)
    {
        if (cell.IsEmpty())
        {
            return string.Empty;
        }

        XLCellValue v = cell.Value;
        if (v.IsBlank)
        {
            return string.Empty;
        }

        if (v.IsText)
        {
            return (v.GetText() ?? string.Empty).Trim();
        }

        if (v.IsNumber)
        {
            double n = v.GetNumber();
            if (double.IsNaN(n) || double.IsInfinity(n))
            {
                return string.Empty;
            }

            if (Math.Abs(n - Math.Round(n)) < 1e-9)
            {
                return Math.Round(n).ToString("0", CultureInfo.InvariantCulture);
            }

            return n.ToString("G", CultureInfo.InvariantCulture);
        }

        return v.ToString().Trim();
    }

    /// <summary>
    /// Accepts dot-separated runs of digits up to 80 characters. "1.2.10" passes; ".1", "1.",
    /// "1..2" and "1.a" fail.
    /// </summary>
    private static bool IsValidNumericWbsCode(string wbs)
    {
        if (string.IsNullOrWhiteSpace(wbs) || wbs.Length > 80)
        {
            return false;
        }

        if (wbs[0] == '.' || wbs[wbs.Length - 1] == '.')
        {
            return false;
        }

        foreach (string seg in wbs.Split('.'))
        {
            if (seg.Length == 0)
            {
                return false;
            }

            foreach (char ch in seg)
            {
                if (!char.IsDigit(ch))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Scans at most 80 rows and 50 columns. The first cell equal to "WBS Number" fixes the header
    /// row, and only that row is searched for the other headers.
    /// </summary>
    private static bool TryFindWbsExportSheetColumns(
        IXLWorksheet ws,
        out int headerRow,
        out int colWbs,
        out int colTitle,
        out int colTimeLog)
    {
        headerRow = -1;
        // All outputs start at -1, so a false result leaves them negative.
        colWbs = colTimeLog = colTitle = -1;

        int maxR = Math.Min(ws.LastRowUsed()?.RowNumber() ?? 1, 80);
        int maxC = Math.Min(ws.LastColumnUsed()?.ColumnNumber() ?? 1, 50);

        for (int r = 1; r <= maxR; r++)
        {
            for (int c = 1; c <= maxC; c++)
            {
                if (GetCellText(ws.Row(r).Cell(c)).Trim().Equals("WBS Number", StringComparison.OrdinalIgnoreCase))
                {
                    headerRow = r;
                    colWbs = c;
                    // Later matches overwrite earlier ones, so the rightmost header containing
                    // "Time log" or starting with "Task name" wins.
                    for (int c2 = 1; c2 <= maxC; c2++)
                    {
                        string t = GetCellText(ws.Row(r).Cell(c2)).Trim();
                        if (t.IndexOf("Time log", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            colTimeLog = c2;
                        }

                        if (t.Equals("Task name / Title", StringComparison.OrdinalIgnoreCase) ||
                            t.Equals("Task name", StringComparison.OrdinalIgnoreCase) ||
                            t.StartsWith("Task name", StringComparison.OrdinalIgnoreCase))
                        {
                            colTitle = c2;
                        }
                    }

                    // Once the WBS header is found the method returns, so no later row is tried if
                    // Time log is missing here.
                    if (colTimeLog <= 0)
                    {
                        return false;
                    }

                    if (colTitle < 0)
                    {
                        // Without a Task name header, the column right after the WBS column is
                        // used.
                        colTitle = colWbs + 1;
                    }

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps every non-empty code without the numeric check, so a non-numeric code can still make a
    /// numeric row internal.
    /// </summary>
    private static HashSet<string> CollectWbsFromSheet(IXLWorksheet ws, int headerRow, int colWbs)
    {
        HashSet<string> set = new(StringComparer.OrdinalIgnoreCase);
        int last = ws.LastRowUsed()?.RowNumber() ?? headerRow;
        for (int r = headerRow + 1; r <= last; r++)
        {
            string wbs = GetCellText(ws.Row(r).Cell(colWbs)).Trim();
            if (!string.IsNullOrEmpty(wbs))
            {
                set.Add(wbs);
            }
        }

        return set;
    }

    /// <summary>
    /// Overwrites the Time log cell of each valid-code row with a number, even when that is 0; rows
    /// with invalid or empty codes keep their template content.
    /// </summary>
    private static void FillTimeLogColumn(
        IXLWorksheet ws,
        int headerRow,
        int colWbs,
        int colTimeLog,
        HashSet<string> allWbs,
        List<TaskManagementDto> tasksInScope,
        Dictionary<Guid, double> idToMinutes)
    {
        int last = ws.LastRowUsed()?.RowNumber() ?? headerRow;
        for (int r = headerRow + 1; r <= last; r++)
        {
            string wbs = GetCellText(ws.Row(r).Cell(colWbs)).Trim();
            if (string.IsNullOrEmpty(wbs) || !IsValidNumericWbsCode(wbs))
            {
                continue;
            }

            bool isInternal = allWbs.Any(x =>
                !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase) &&
                x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

            double mins = GetMinutesForWbs(wbs, isInternal, tasksInScope, idToMinutes);
            ws.Row(r).Cell(colTimeLog).Value = mins;
        }
    }

    /// <summary>
    /// A leaf takes the first task in list order whose Code or CodeAuxiliar equals the WBS; with no
    /// task or no minutes entry it gets 0. An internal row sums every task whose key lies below it
    /// at any depth.
    /// </summary>
    private static double GetMinutesForWbs(
        string wbs,
        bool isInternal,
        List<TaskManagementDto> tasksInScope,
        Dictionary<Guid, double> idToMinutes)
    {
        if (!isInternal)
        {
            TaskManagementDto? leaf = tasksInScope.FirstOrDefault(t => TaskMatchesWbsKey(t, wbs));
            if (leaf is null)
            {
                return 0;
            }

            return idToMinutes.TryGetValue(leaf.IdTaskManagement, out double m) ? m : 0;
        }

        double sum = 0;
        foreach (TaskManagementDto t in tasksInScope)
        {
            string? key = GetTaskWbsKey(t);
            if (string.IsNullOrEmpty(key))
            {
                continue;
            }

            // Example: for "1", tasks keyed "1.1" (30) and "1.2.1" (15) give 45. A task keyed
            // exactly "1" is excluded, so the internal row's own task minutes are not added.
            if (!key.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (idToMinutes.TryGetValue(t.IdTaskManagement, out double m))
            {
                sum += m;
            }
        }

        return sum;
    }

    /// <summary>
    /// Uses a looser 1e-6 tolerance than the cell formatter, so summed minutes such as 44.9999999
    /// show as "45"; NaN or infinity show "0".
    /// </summary>
    private static string FormatMinutesForPreview(double minutes)
    {
        if (double.IsNaN(minutes) || double.IsInfinity(minutes))
        {
            return "0";
        }

        if (Math.Abs(minutes - Math.Round(minutes)) < 1e-6)
        {
            return Math.Round(minutes).ToString("0", CultureInfo.InvariantCulture);
        }

        return minutes.ToString("G", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The subtree sum prefers CodeAuxiliar and falls back to Code, whereas leaf matching accepts
    /// either field.
    /// </summary>
    private static string GetTaskWbsKey(TaskManagementDto t)
    {
        string? aux = t.CodeAuxiliar?.Trim();
        if (!string.IsNullOrEmpty(aux))
        {
            return aux;
        }

        return t.Code?.Trim() ?? string.Empty;
    }

    /// <summary>WBS from portal: matches <see cref="TaskManagementDto.Code"/> or <see cref="TaskManagementDto.CodeAuxiliar"/>.</summary>
    private static bool TaskMatchesWbsKey(TaskManagementDto t, string wbs)
    {
        // A null or blank WBS never matches any task.
        string key = wbs?.Trim() ?? string.Empty;
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        if (string.Equals(t.Code?.Trim(), key, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (string.Equals(t.CodeAuxiliar?.Trim(), key, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
}
