/*
 * Builds an .xlsx workbook in memory from the planning model and returns its bytes. A single
 * worksheet holds a merged bold title in row 1, a header row in row 2 (number, name, one column
 * per day, then the summary headers) and one row per model row. Day headers and day cells take
 * their colours from ExportCssColorHelper.ApplyExcelCellColors with this class's defaults as
 * fallbacks, and WriteSummaryCell styles the nine summary columns. Columns are auto-sized only
 * after all content is written.
 */
using ClosedXML.Excel;
using System;
using System.IO;
using System.Linq;

namespace track.infrastructure.export.Helpers
{
    public static class BuildServiceScalesPlanningGridExcelExporter
    {
        private static readonly XLColor DefaultHeaderBack = XLColor.FromHtml("#f5f6f7");
        private static readonly XLColor DefaultHeaderFore = XLColor.Black;
        private static readonly XLColor DefaultCellBack = XLColor.White;
        private static readonly XLColor DefaultCellFore = XLColor.Black;
        private static readonly XLColor TotalRowBack = XLColor.FromHtml("#d3d3d3");
        private static readonly XLColor SummaryCellBack = XLColor.FromHtml("#808080");
        private static readonly XLColor SummaryCellFore = XLColor.White;
        private static readonly XLColor RuleViolationBorder = XLColor.FromHtml("#e65035");

        public static byte[] Export(BuildServiceScalesPlanningExportModel model)
        {
            using (var stream = new MemoryStream())
            {
                using (var workbook = new XLWorkbook())
                {
                    // Excel restricts sheet names, so the title is cleaned before use while the
                    // unmodified title still goes into the title cell.
                    var sheetName = SanitizeSheetName(model.ReportTitle);
                    var worksheet = workbook.Worksheets.Add(sheetName);

                    // Two fixed columns plus one per day plus one per summary header; for example,
                    // 31 days and 9 summaries give 42, which is the width of the merged title.
                    int lastColumn = 2 + model.Days.Count + model.SummaryHeaders.Count;
                    int rowIndex = 1;

                    worksheet.Range(rowIndex, 1, rowIndex, lastColumn).Merge();
                    worksheet.Cell(rowIndex, 1).Value = model.ReportTitle ?? string.Empty;
                    worksheet.Cell(rowIndex, 1).Style.Font.Bold = true;
                    worksheet.Cell(rowIndex, 1).Style.Fill.BackgroundColor = XLColor.LightGray;

                    rowIndex++;

                    worksheet.Cell(rowIndex, 1).Value = model.NumberHeader ?? string.Empty;
                    worksheet.Cell(rowIndex, 2).Value = model.NameHeader ?? string.Empty;

                    for (int dayIndex = 0; dayIndex < model.Days.Count; dayIndex++)
                    {
                        var day = model.Days[dayIndex];
                        // Worksheet columns are 1-based, so day 0 lands in column 3, right after
                        // number and name.
                        var cell = worksheet.Cell(rowIndex, 3 + dayIndex);
                        cell.Value = day.HeaderText ?? string.Empty;
                        ExportCssColorHelper.ApplyExcelCellColors(cell, day.BackColor, day.TextColor, DefaultHeaderBack, DefaultHeaderFore);
                        cell.Style.Font.Bold = true;
                    }

                    for (int summaryIndex = 0; summaryIndex < model.SummaryHeaders.Count; summaryIndex++)
                    {
                        // Summary columns follow the last day column; with 31 days the first
                        // summary header goes in column 34.
                        var cell = worksheet.Cell(rowIndex, 3 + model.Days.Count + summaryIndex);
                        cell.Value = model.SummaryHeaders[summaryIndex] ?? string.Empty;
                        cell.Style.Font.Bold = true;
                        cell.Style.Fill.BackgroundColor = DefaultHeaderBack;
                        cell.Style.Font.FontColor = DefaultHeaderFore;
                    }

                    rowIndex++;

                    foreach (var row in model.Rows ?? Enumerable.Empty<BuildServiceScalesPlanningExportRow>())
                    {
                        var numberCell = worksheet.Cell(rowIndex, 1);
                        numberCell.Value = row.Number ?? string.Empty;

                        var nameCell = worksheet.Cell(rowIndex, 2);
                        nameCell.Value = row.Name ?? string.Empty;

                        // Totals rows get the grey total background in their label cells, while
                        // employee rows reuse the header background so that the labels read as a
                        // side header.
                        if (!row.IsEmployee)
                        {
                            numberCell.Style.Fill.BackgroundColor = TotalRowBack;
                            nameCell.Style.Fill.BackgroundColor = TotalRowBack;
                        }
                        else
                        {
                            numberCell.Style.Fill.BackgroundColor = DefaultHeaderBack;
                            nameCell.Style.Fill.BackgroundColor = DefaultHeaderBack;
                        }

                        for (int dayIndex = 0; dayIndex < model.Days.Count; dayIndex++)
                        {
                            // A row shorter than Days yields null here, which the null-conditional
                            // reads below turn into an empty white cell.
                            var cellInfo = dayIndex < row.Cells.Count ? row.Cells[dayIndex] : null;
                            var cell = worksheet.Cell(rowIndex, 3 + dayIndex);
                            cell.Value = cellInfo?.Text ?? string.Empty;
                            ExportCssColorHelper.ApplyExcelCellColors(cell, cellInfo?.BackColor, cellInfo?.TextColor, DefaultCellBack, DefaultCellFore);

                            // Comparing with true keeps a null cellInfo, and therefore a missing
                            // cell, from counting as a violation.
                            if (cellInfo?.IsRuleViolation == true)
                            {
                                cell.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                                cell.Style.Border.OutsideBorderColor = RuleViolationBorder;
                            }
                        }

                        // The nine values are written at fixed offsets after the day columns
                        // whatever SummaryHeaders holds; only NumberOfHours receives the
                        // monthly-violation flag and colours.
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count, row.ExpectedHours, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 1, row.NumberOfShifts, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 2, row.NumberOfHours, row.IsEmployee, row.HasMonthlyRuleViolation, row.MonthlyHoursBackColor, row.MonthlyHoursTextColor);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 3, row.NumberVacations, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 4, row.Balance, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 5, row.PositiveHours, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 6, row.NegativeHours, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 7, row.NumberOfHoursCompensation, row.IsEmployee);
                        WriteSummaryCell(worksheet, rowIndex, 3 + model.Days.Count + 8, row.SundayDayOff, row.IsEmployee);

                        rowIndex++;
                    }

                    // Must run after every row is written, because auto-sizing measures only the
                    // content already present.
                    worksheet.Columns().AdjustToContents();
                    workbook.SaveAs(stream);
                }

                // Read after the workbook's using block ends but while the stream is still open;
                // SaveAs has already written the full file into it.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Styles one summary cell, where a monthly violation takes precedence over the employee or
        /// total distinction. Violation colours come from the row's strings, with grey on white as
        /// the fallbacks, plus the red border. Other cells are white on employee rows and total
        /// grey on totals rows, always with black text.
        /// </summary>
        private static void WriteSummaryCell(IXLWorksheet worksheet, int rowIndex, int columnIndex, string value, bool isEmployee, bool hasMonthlyRuleViolation = false, string monthlyHoursBackColor = null, string monthlyHoursTextColor = null)
        {
            var cell = worksheet.Cell(rowIndex, columnIndex);
            cell.Value = value ?? string.Empty;

            if (hasMonthlyRuleViolation)
            {
                ExportCssColorHelper.ApplyExcelCellColors(cell, monthlyHoursBackColor, monthlyHoursTextColor, SummaryCellBack, SummaryCellFore);
                cell.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                cell.Style.Border.OutsideBorderColor = RuleViolationBorder;
            }
            else if (isEmployee)
            {
                cell.Style.Fill.BackgroundColor = DefaultCellBack;
                cell.Style.Font.FontColor = DefaultCellFore;
            }
            else
            {
                cell.Style.Fill.BackgroundColor = TotalRowBack;
                cell.Style.Font.FontColor = DefaultCellFore;
            }
        }

        /// <summary>
        /// Removes the characters Excel forbids in sheet names, trims the result and cuts it to
        /// Excel's 31-character limit, falling back to "Scales" if nothing usable remains. For
        /// example, "Plan: 1/2" becomes "Plan 12" and "[ ]" becomes "Scales".
        /// </summary>
        private static string SanitizeSheetName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return "Scales";
            }

            var invalid = new[] { '\\', '/', '*', '?', ':', '[', ']' };
            var sanitized = new string(name.Where(character => !invalid.Contains(character)).ToArray()).Trim();
            if (sanitized.Length > 31)
            {
                sanitized = sanitized.Substring(0, 31);
            }

            return string.IsNullOrWhiteSpace(sanitized) ? "Scales" : sanitized;
        }
    }
}
