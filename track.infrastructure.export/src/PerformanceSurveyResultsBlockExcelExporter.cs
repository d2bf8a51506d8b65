/*
 * Writes result blocks into a one-sheet Excel workbook and returns the saved file bytes. Export
 * places content top to bottom with a running rowIndex: a bold title merged across columns 1 to 3
 * and a blank row. Each block then gets a shaded group name, a header row, one row per result, its
 * chart picture and a blank row. AddBlockChartImage returns the row after the space it reserves,
 * so the next block starts below the picture, and columns are autosized only after every block is
 * written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using track.application.ViewModels;
using track.infrastructure.export.Helpers;

namespace track.infrastructure.export.Helpers
{
    public static class PerformanceSurveyResultsBlockExcelExporter
    {
        public static byte[] Export(
            string reportTitle,
            string firstColumnHeader,
            string weightHeader,
            string scoreHeader,
            string totalRowLabel,
            string chartLegendAboveAverageLabel,
            string chartLegendBelowAverageLabel,
            IReadOnlyList<PerformanceSurveyGroupResultsBlockViewModel> blocks)
        {
            using var stream = new MemoryStream();
            using var workbook = new XLWorkbook();

            // The sheet name is the title with characters Excel forbids removed; the full title is
            // still written to the first cell.
            var sheetName = SanitizeSheetName(reportTitle);
            var worksheet = workbook.Worksheets.Add(sheetName);
            int rowIndex = 1;

            worksheet.Cell(rowIndex, 1).Value = reportTitle;
            worksheet.Cell(rowIndex, 1).Style.Font.Bold = true;
            worksheet.Range(rowIndex, 1, rowIndex, 3).Merge();
            rowIndex += 2;

            // A null block list gives a workbook holding only the title.
            foreach (var block in blocks ?? [])
            {
                worksheet.Cell(rowIndex, 1).Value = block.GroupName ?? string.Empty;
                worksheet.Cell(rowIndex, 1).Style.Font.Bold = true;
                worksheet.Range(rowIndex, 1, rowIndex, 3).Merge();
                worksheet.Cell(rowIndex, 1).Style.Fill.BackgroundColor = XLColor.FromHtml("#f5f5f5");
                rowIndex++;

                worksheet.Cell(rowIndex, 1).Value = firstColumnHeader;
                worksheet.Cell(rowIndex, 2).Value = weightHeader;
                worksheet.Cell(rowIndex, 3).Value = scoreHeader;
                StyleHeaderRow(worksheet, rowIndex);
                rowIndex++;

                foreach (var row in block.Rows ?? [])
                {
                    // Total rows show totalRowLabel instead of their own label. Weight and score
                    // are written as formatted text, so these cells hold strings rather than
                    // numbers.
                    worksheet.Cell(rowIndex, 1).Value = row.IsTotalRow ? totalRowLabel : row.Label ?? string.Empty;
                    worksheet.Cell(rowIndex, 2).Value = FormatPercentage(row.Percentage);
                    worksheet.Cell(rowIndex, 3).Value = FormatScore(row.Score);

                    if (row.IsTotalRow)
                    {
                        worksheet.Range(rowIndex, 1, rowIndex, 3).Style.Font.Bold = true;
                        worksheet.Range(rowIndex, 1, rowIndex, 3).Style.Fill.BackgroundColor = XLColor.FromHtml("#ececec");
                    }

                    rowIndex++;
                }

                // The picture is 640 px wide, keeps the rendered aspect ratio, and is not anchored
                // to row heights, so the skip scales at 18 rows per 260 px of picture height to
                // reserve space for it under default row heights.
                rowIndex = AddBlockChartImage(worksheet, rowIndex, block, scoreHeader, totalRowLabel, chartLegendAboveAverageLabel, chartLegendBelowAverageLabel);
                rowIndex++;
            }

            // Runs once after all content so widths fit the longest text across every block.
            worksheet.Columns(1, 3).AdjustToContents();
            workbook.SaveAs(stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Removes \ / * ? : [ ], trims, and cuts to 31 characters, Excel's sheet name limit; a
        /// blank title, or one made only of removed characters, falls back to "Results".
        /// </summary>
        private static string SanitizeSheetName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return "Results";
            }

            char[] invalid = ['\\', '/', '*', '?', ':', '[', ']'];
            string sanitized = new(name.Where(character => !invalid.Contains(character)).ToArray());
            sanitized = sanitized.Trim();

            if (sanitized.Length > 31)
            {
                sanitized = sanitized.Substring(0, 31);
            }

            return string.IsNullOrWhiteSpace(sanitized) ? "Results" : sanitized;
        }

        private static void StyleHeaderRow(IXLWorksheet worksheet, int rowIndex)
        {
            var headerRange = worksheet.Range(rowIndex, 1, rowIndex, 3);
            headerRange.Style.Font.Bold = true;
            headerRange.Style.Fill.BackgroundColor = XLColor.FromHtml("#fafafa");
            headerRange.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            // Weight and score headers are right-aligned over their columns; the label column
            // keeps the default.
            worksheet.Cell(rowIndex, 2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
            worksheet.Cell(rowIndex, 3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
        }

        private static int AddBlockChartImage(
            IXLWorksheet worksheet,
            int rowIndex,
            PerformanceSurveyGroupResultsBlockViewModel block,
            string scoreHeader,
            string totalRowLabel,
            string chartLegendAboveAverageLabel,
            string chartLegendBelowAverageLabel)
        {
            // Null header and label strings become empty text, so the renderer's blank checks hide
            // the axis title and the matching legend entries.
            var imageBytes = PerformanceSurveyResultsBlockChartImageRenderer.RenderBlockChart(
                block,
                scoreHeader ?? string.Empty,
                totalRowLabel ?? string.Empty,
                chartLegendAboveAverageLabel ?? string.Empty,
                chartLegendBelowAverageLabel ?? string.Empty);

            // With no chart the index comes back unchanged, so only the single blank row added by
            // Export separates this table from the next block.
            if (imageBytes == null || imageBytes.Length == 0)
            {
                return rowIndex;
            }

            using var imageStream = new MemoryStream(imageBytes);
            var picture = worksheet.AddPicture(imageStream);
            picture.MoveTo(worksheet.Cell(rowIndex, 1), 0, 0);
            // Scales to 640 px wide keeping the aspect: a 900×280 render gives 199 px and reserves
            // ceil(18 × 199 / 260) = 14 rows; a 900×480 render gives 341 px and 24 rows.
            var height = (int)Math.Round(640.0 * picture.OriginalHeight / picture.OriginalWidth);
            picture.WithSize(640, height);
            return rowIndex + (int)Math.Ceiling(18.0 * height / 260);
        }

        /// <summary>
        /// A missing score shows "-"; any other score gets two decimals in the current culture.
        /// </summary>
        private static string FormatScore(decimal? score)
        {
            if (!score.HasValue)
            {
                return "-";
            }

            return score.Value.ToString("N2", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A missing weight stays blank; 25 becomes "25%".
        /// </summary>
        private static string FormatPercentage(int? percentage)
        {
            if (!percentage.HasValue)
            {
                return string.Empty;
            }

            return $"{percentage.Value}%";
        }
    }
}
