/*
 * Renders the same planning model as a landscape A4 PDF through MigraDocCore and returns the file
 * bytes. A bold title paragraph is followed by one table with fixed column widths: 1.2 cm for the
 * number, 3.0 cm for the name, 0.55 cm per day and 1.3 cm per summary. Colour strings are turned
 * into colours by ExportCssColorHelper.ParsePdfColor with this class's defaults as fallbacks, and
 * AddPdfCellText fills, writes and centres every cell. The styling rules match the Excel exporter,
 * with totals rows in grey, violation borders in red and monthly-violation summary colours.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using System.IO;
using System.Linq;
using Unit = MigraDocCore.DocumentObjectModel.Unit;

namespace track.infrastructure.export.Helpers
{
    public static class BuildServiceScalesPlanningGridPdfExporter
    {
        private static readonly Color DefaultHeaderBack = new Color(245, 246, 247);
        private static readonly Color DefaultHeaderFore = Colors.Black;
        private static readonly Color DefaultCellBack = Colors.White;
        private static readonly Color DefaultCellFore = Colors.Black;
        private static readonly Color TotalRowBack = new Color(211, 211, 211);
        private static readonly Color SummaryCellBack = new Color(128,128,128);
        private static readonly Color SummaryCellFore = Colors.White;
        private static readonly Color RuleViolationBorder = new Color(230, 80, 53);

        public static byte[] Export(BuildServiceScalesPlanningExportModel model)
        {
            MigraDocCoreSettings.Apply();
            var document = new Document();
            var section = document.AddSection();
            section.PageSetup.Orientation = Orientation.Landscape;
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.TopMargin = Unit.FromCentimeter(0.8);
            section.PageSetup.BottomMargin = Unit.FromCentimeter(0.8);
            section.PageSetup.LeftMargin = Unit.FromCentimeter(0.6);
            section.PageSetup.RightMargin = Unit.FromCentimeter(0.6);

            var title = section.AddParagraph(model.ReportTitle ?? string.Empty);
            title.Format.Font.Size = 12;
            title.Format.Font.Bold = true;
            title.Format.SpaceAfter = Unit.FromPoint(8);

            var table = section.AddTable();
            table.Borders.Width = 0.25;
            table.Format.Font.Size = 6;

            // All columns are added before the first row so that each row created later has a cell
            // for every index used below.
            table.AddColumn(Unit.FromCentimeter(1.2));
            table.AddColumn(Unit.FromCentimeter(3.0));

            foreach (var day in model.Days)
            {
                table.AddColumn(Unit.FromCentimeter(0.55));
            }

            // Only the number of summary headers matters here; each one adds one summary column.
            foreach (var _ in model.SummaryHeaders)
            {
                table.AddColumn(Unit.FromCentimeter(1.3));
            }

            var headerRow = table.AddRow();
            // Marks the header row as a heading so MigraDoc repeats it at the top of each page
            // when the table spans several pages.
            headerRow.HeadingFormat = true;
            headerRow.Format.Font.Bold = true;
            headerRow.Format.Font.Size = 6;
            // Table cells are 0-based, unlike the 1-based Excel columns, so day cells start at
            // index 2 here.
            AddPdfCellText(headerRow.Cells[0], model.NumberHeader, DefaultHeaderBack, DefaultHeaderFore);
            AddPdfCellText(headerRow.Cells[1], model.NameHeader, DefaultHeaderBack, DefaultHeaderFore);

            for (int dayIndex = 0; dayIndex < model.Days.Count; dayIndex++)
            {
                var day = model.Days[dayIndex];
                AddPdfCellText(headerRow.Cells[2 + dayIndex], day.HeaderText, ExportCssColorHelper.ParsePdfColor(day.BackColor, DefaultHeaderBack), ExportCssColorHelper.ParsePdfColor(day.TextColor, DefaultHeaderFore));
            }

            for (int summaryIndex = 0; summaryIndex < model.SummaryHeaders.Count; summaryIndex++)
            {
                AddPdfCellText(headerRow.Cells[2 + model.Days.Count + summaryIndex], model.SummaryHeaders[summaryIndex], DefaultHeaderBack, DefaultHeaderFore);
            }

            foreach (var row in model.Rows ?? Enumerable.Empty<BuildServiceScalesPlanningExportRow>())
            {
                var exportRow = table.AddRow();
                // Number and name cells share this background: header grey for employees and total
                // grey for totals rows.
                var backColor = row.IsEmployee ? DefaultHeaderBack : TotalRowBack;

                AddPdfCellText(exportRow.Cells[0], row.Number, backColor, DefaultCellFore);
                AddPdfCellText(exportRow.Cells[1], row.Name, backColor, DefaultCellFore);

                for (int dayIndex = 0; dayIndex < model.Days.Count; dayIndex++)
                {
                    // A row with fewer cells than days gets empty white cells for the rest; a null
                    // cellInfo also skips the violation border.
                    var cellInfo = dayIndex < row.Cells.Count ? row.Cells[dayIndex] : null;
                    var pdfCell = exportRow.Cells[2 + dayIndex];
                    AddPdfCellText(pdfCell, cellInfo?.Text, ExportCssColorHelper.ParsePdfColor(cellInfo?.BackColor, DefaultCellBack), ExportCssColorHelper.ParsePdfColor(cellInfo?.TextColor, DefaultCellFore));

                    if (cellInfo?.IsRuleViolation == true)
                    {
                        pdfCell.Borders.Color = RuleViolationBorder;
                        // A 1.5 pt border stands out against the 0.25 pt table grid.
                        pdfCell.Borders.Width = 1.5;
                    }
                }

                // Nine fixed summary cells follow the days, so the table needs at least nine
                // summary columns, or these indexes run past the row's cells.
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count], row.ExpectedHours, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 1], row.NumberOfShifts, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 2], row.NumberOfHours, row.IsEmployee, row.HasMonthlyRuleViolation, row.MonthlyHoursBackColor, row.MonthlyHoursTextColor);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 3], row.NumberVacations, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 4], row.Balance, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 5], row.PositiveHours, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 6], row.NegativeHours, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 7], row.NumberOfHoursCompensation, row.IsEmployee);
                WriteSummaryPdfCell(exportRow.Cells[2 + model.Days.Count + 8], row.SundayDayOff, row.IsEmployee);
            }

            var renderer = new PdfDocumentRenderer { Document = document };
            renderer.RenderDocument();

            using (var stream = new MemoryStream())
            {
                // Passing false leaves the stream open, so ToArray can still read it after saving.
                renderer.PdfDocument.Save(stream, false);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Fills one summary cell. The monthly-violation branch returns early so the default
        /// styling cannot overwrite its parsed colours and red border. Otherwise the cell is white
        /// on employee rows and total grey on totals rows, with black text.
        /// </summary>
        private static void WriteSummaryPdfCell(Cell cell, string value, bool isEmployee, bool hasMonthlyRuleViolation = false, string monthlyHoursBackColor = null, string monthlyHoursTextColor = null)
        {
            if (hasMonthlyRuleViolation)
            {
                AddPdfCellText(cell, value, ExportCssColorHelper.ParsePdfColor(monthlyHoursBackColor, SummaryCellBack), ExportCssColorHelper.ParsePdfColor(monthlyHoursTextColor, SummaryCellFore));
                cell.Borders.Color = RuleViolationBorder;
                cell.Borders.Width = 1.5;
                return;
            }

            AddPdfCellText(cell, value, isEmployee ? DefaultCellBack : TotalRowBack, DefaultCellFore);
        }

        /// <summary>
        /// Shades the cell and adds one centred paragraph with a null text written as an empty
        /// string, so calling this twice on the same cell would stack two paragraphs.
        /// </summary>
        private static void AddPdfCellText(Cell cell, string text, Color backColor, Color foreColor)
        {
            cell.Shading.Color = backColor;
            var paragraph = cell.AddParagraph(text ?? string.Empty);
            paragraph.Format.Font.Color = foreColor;
            paragraph.Format.Alignment = ParagraphAlignment.Center;
        }
    }
}
