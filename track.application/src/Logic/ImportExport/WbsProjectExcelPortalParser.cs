/*
 * Reads the first worksheet of an Excel file and extracts WBS code and title pairs. FindHeaderRow
 * finds the row holding a "WBS Number" header within the top-left 50 rows by 40 columns, along
 * with the title column. FindTitleColumnEnd then bounds the span of columns the title may occupy.
 * Each later row whose WBS cell is a dotted numeric code becomes a row holding the first non-empty
 * title text in that span. The project name is the longest text in row 4, and merged cells are
 * read through their top-left cell.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Parses Microsoft Project–style workbooks from the client portal:
    /// project name taken from row 4; data rows follow the header row; WBS column marked "WBS Number"; title under "Task name / Title" may span multiple columns.
    /// </summary>
    public static class WbsProjectExcelPortalParser
    {
        /// <summary>
        /// ProjectNameFromRow4 stays null when no header row is found, because parsing returns
        /// before reading it; Rows is never null.
        /// </summary>
        public sealed class WbsParseResult
        {
            public string ProjectNameFromRow4 { get; set; }
            public List<WbsRow> Rows { get; set; }
        }

        public sealed class WbsRow
        {
            public string Wbs { get; set; }
            public string Title { get; set; }
        }

        public static WbsParseResult ParseWorkbook(string path)
        {
            var result = new WbsParseResult { Rows = new List<WbsRow>() };

            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet(1);
                int headerRow = FindHeaderRow(ws, out int colWbs, out int colTitle, out int maxCol);
                // When a header row is found, both column indexes are always set, so this check
                // only triggers when no header is found; the result then has an empty Rows list.
                if (headerRow < 0 || colWbs < 0 || colTitle < 0)
                {
                    return result;
                }

                int titleColEnd = FindTitleColumnEnd(ws, headerRow, colWbs, maxCol);
                // Always reads row 4, wherever the header row is, scanning up to the same capped
                // column count.
                result.ProjectNameFromRow4 = ReadProjectNameFromRow4(ws, 4, maxCol);

                // Falls back to headerRow on an empty sheet, so the loop then runs zero times.
                int lastRow = ws.LastRowUsed()?.RowNumber() ?? headerRow;
                for (int r = headerRow + 1; r <= lastRow; r++)
                {
                    string wbsCell = GetCellTextMergedAware(ws, r, colWbs).Trim();
                    // Blank rows and rows with text in the WBS column are skipped; for example,
                    // "1.2.3" is accepted, while "1.a", "1..2" and ".1" are rejected.
                    if (string.IsNullOrEmpty(wbsCell) || !IsValidNumericWbsCode(wbsCell))
                    {
                        continue;
                    }

                    string title = ReadDataRowTitle(ws, r, colWbs, colTitle, titleColEnd, wbsCell);
                    result.Rows.Add(new WbsRow { Wbs = wbsCell, Title = title });
                }
            }

            return result;
        }

        /// <summary>
        /// Accepts one or more non-empty segments separated by single dots, each made only of
        /// characters char.IsDigit accepts, up to 80 characters in total.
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

            foreach (string seg in wbs.Split(new[] { '.' }))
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
        /// Scans row by row, left to right, up to row 50 and column 40; the first cell equal to
        /// "WBS Number" (ignoring case and surrounding spaces) fixes the header row. maxCol returns
        /// the capped last used column, which also bounds every later column scan.
        /// </summary>
        private static int FindHeaderRow(IXLWorksheet ws, out int colWbs, out int colTitle, out int maxCol)
        {
            colWbs = -1;
            colTitle = -1;

            int scanLastRow = Math.Min(ws.LastRowUsed()?.RowNumber() ?? 1, 50);
            maxCol = Math.Min(ws.LastColumnUsed()?.ColumnNumber() ?? 1, 40);

            for (int r = 1; r <= scanLastRow; r++)
            {
                for (int c = 1; c <= maxCol; c++)
                {
                    string t = GetCellText(ws.Row(r).Cell(c)).Trim();
                    if (!t.Equals("WBS Number", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    colWbs = c;
                    // Searches the whole header row from the left for a header beginning with
                    // "Task name", so the title column can lie left of the WBS column.
                    for (int c2 = 1; c2 <= maxCol; c2++)
                    {
                        string h = GetCellText(ws.Row(r).Cell(c2)).Trim();
                        if (h.Equals("Task name / Title", StringComparison.OrdinalIgnoreCase) ||
                            h.Equals("Task name", StringComparison.OrdinalIgnoreCase) ||
                            h.StartsWith("Task name", StringComparison.OrdinalIgnoreCase))
                        {
                            colTitle = c2;
                            break;
                        }
                    }

                    if (colTitle < 0)
                    {
                        // With no title header, the column right after the WBS column is used.
                        colTitle = colWbs + 1;
                    }

                    return r;
                }
            }

            return -1;
        }

        /// <summary>Last contiguous column used for task title (stops before Assigned / Planned start / Planned end).</summary>
        private static int FindTitleColumnEnd(IXLWorksheet ws, int headerRow, int colWbs, int maxCol)
        {
            // Ends the title span just before the first header right of the WBS column that starts
            // with Assigned, Planned start or Planned end; for example, WBS in column 3 and
            // Assigned in column 7 give 6. With no such header, the span reaches 15 columns past
            // the WBS column, capped by maxCol.
            for (int c = colWbs + 1; c <= maxCol; c++)
            {
                string h = GetCellText(ws.Row(headerRow).Cell(c)).Trim();
                if (h.StartsWith("Assigned", StringComparison.OrdinalIgnoreCase) ||
                    h.StartsWith("Planned start", StringComparison.OrdinalIgnoreCase) ||
                    h.StartsWith("Planned end", StringComparison.OrdinalIgnoreCase))
                {
                    // Keeps at least one column; for example, WBS in column 3 and Assigned in
                    // column 4 give Math.Max(4, 3), which is 4.
                    return Math.Max(colWbs + 1, c - 1);
                }
            }

            return Math.Min(maxCol, colWbs + 15);
        }

        private static string ReadProjectNameFromRow4(IXLWorksheet ws, int rowNum, int maxCol)
        {
            string best = string.Empty;
            for (int c = 1; c <= maxCol; c++)
            {
                // The longest trimmed text wins and ties keep the leftmost cell; a merged range
                // repeats the same text, so it cannot beat itself.
                string t = GetCellTextMergedAware(ws, rowNum, c).Trim();
                if (t.Length > best.Length)
                {
                    best = t;
                }
            }

            return best;
        }

        private static string ReadDataRowTitle(
            IXLWorksheet ws,
            int row,
            int colWbs,
            int colTitleFirst,
            int colTitleEnd,
            string wbsNormalized)
        {
            // Takes the first non-empty cell whose text differs from the WBS code, so a title span
            // that includes the WBS column, or a merged cell showing the code, does not return the
            // code as the title.
            for (int c = colTitleFirst; c <= colTitleEnd; c++)
            {
                string candidate = GetCellTextMergedAware(ws, row, c).Trim();
                if (!string.IsNullOrEmpty(candidate) && !string.Equals(candidate, wbsNormalized, StringComparison.OrdinalIgnoreCase))
                {
                    return candidate;
                }
            }

            return string.Empty;
        }

        /// <summary>Text from top-left cell of a merged range.</summary>
        private static string GetCellTextMergedAware(IXLWorksheet ws, int row, int col)
        {
            IXLCell cell = ws.Cell(row, col);
            // Any exception from the merge lookup is swallowed and the cell's own text is used
            // instead.
            try
            {
                if (cell.IsMerged())
                {
                    IXLRange merged = cell.MergedRange();
                    if (merged != null)
                    {
                        return GetCellText(merged.FirstCell());
                    }
                }
            }
            catch
            {
            }

            return GetCellText(cell);
        }

        /// <summary>
        /// Turns a cell value into trimmed text. A number within 1e-9 of a whole number prints
        /// without decimals, so 3.0000000001 gives "3"; other numbers use invariant "G", so 1.25
        /// gives "1.25" and a WBS typed as the number 1.10 reads "1.1".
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

            if (v.IsDateTime)
            {
                // Dates use the invariant short date pattern, MM/dd/yyyy.
                return v.GetDateTime().ToString("d", CultureInfo.InvariantCulture);
            }

            // Other value kinds, such as booleans and errors, use XLCellValue.ToString.
            return v.ToString().Trim();
        }
    }
}
