/*
 * Builds a PDF of result blocks with MigraDoc and returns the saved bytes. Export creates one
 * portrait section with 1 cm margins and writes the title. For each block it adds a bold group
 * heading, a three-column table of label, weight and score, and the chart from
 * PerformanceSurveyResultsBlockChartImageRenderer when one is produced. The document model is laid
 * out only after every block is added, then saved to memory.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using track.application.ViewModels;
using track.infrastructure.export.Helpers;

namespace track.infrastructure.export.Helpers
{
    using MigraDoc = MigraDocCore;

    public static class PerformanceSurveyResultsBlockPdfExporter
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
            MigraDocCoreSettings.Apply();
            var document = new MigraDoc.DocumentObjectModel.Document();
            var section = document.AddSection();
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.TopMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            section.PageSetup.BottomMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            section.PageSetup.LeftMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            section.PageSetup.RightMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);

            // A null title becomes an empty paragraph that still keeps its spacing.
            var titleParagraph = section.AddParagraph(reportTitle ?? string.Empty);
            titleParagraph.Format.Font.Size = MigraDoc.DocumentObjectModel.Unit.FromPoint(14);
            titleParagraph.Format.Font.Bold = true;
            titleParagraph.Format.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(12);

            foreach (var block in blocks ?? [])
            {
                var groupParagraph = section.AddParagraph(block.GroupName ?? string.Empty);
                groupParagraph.Format.Font.Size = MigraDoc.DocumentObjectModel.Unit.FromPoint(11);
                groupParagraph.Format.Font.Bold = true;
                groupParagraph.Format.SpaceBefore = MigraDoc.DocumentObjectModel.Unit.FromPoint(10);
                groupParagraph.Format.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(4);

                var table = section.AddTable();
                table.Borders.Width = MigraDoc.DocumentObjectModel.Unit.FromPoint(0.5);
                // The columns total 16 cm, 1 cm narrower than the chart image placed below the
                // table.
                table.AddColumn(MigraDoc.DocumentObjectModel.Unit.FromCentimeter(9));
                table.AddColumn(MigraDoc.DocumentObjectModel.Unit.FromCentimeter(3.5));
                table.AddColumn(MigraDoc.DocumentObjectModel.Unit.FromCentimeter(3.5));

                AddHeaderRow(table, firstColumnHeader, weightHeader, scoreHeader);

                // A null row list leaves only the header row in the table.
                foreach (var row in block.Rows ?? [])
                {
                    var pdfRow = table.AddRow();
                    // Total rows show totalRowLabel in place of their own label and, below, get
                    // the header's grey shading and bold text.
                    pdfRow.Cells[0].AddParagraph(row.IsTotalRow ? totalRowLabel : row.Label ?? string.Empty);
                    pdfRow.Cells[1].AddParagraph(FormatPercentage(row.Percentage));
                    pdfRow.Cells[2].AddParagraph(FormatScore(row.Score));
                    pdfRow.Cells[1].Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;
                    pdfRow.Cells[2].Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;

                    if (row.IsTotalRow)
                    {
                        pdfRow.Shading.Color = MigraDoc.DocumentObjectModel.Colors.LightGray;
                        pdfRow.Format.Font.Bold = true;
                    }
                }

                // The chart follows its table in the same section; without chart bytes the block
                // ends at the table.
                AddBlockChartImage(section, block, scoreHeader, totalRowLabel, chartLegendAboveAverageLabel, chartLegendBelowAverageLabel);
            }

            var renderer = new MigraDoc.Rendering.PdfDocumentRenderer
            {
                Document = document
            };

            // Layout and PDF generation happen here; PdfDocument is filled only after this call.
            renderer.RenderDocument();

            using var stream = new MemoryStream();
            // Passing false keeps the memory stream open so ToArray can read it afterwards.
            renderer.PdfDocument.Save(stream, false);
            return stream.ToArray();
        }

        private static void AddHeaderRow(MigraDoc.DocumentObjectModel.Tables.Table table, string firstColumnHeader, string weightHeader, string scoreHeader)
        {
            var headerRow = table.AddRow();
            // Marks the row as a heading, so MigraDoc repeats it at the top of each page when the
            // table breaks across pages.
            headerRow.HeadingFormat = true;
            headerRow.Shading.Color = MigraDoc.DocumentObjectModel.Colors.LightGray;
            headerRow.Format.Font.Bold = true;
            headerRow.Cells[0].AddParagraph(firstColumnHeader ?? string.Empty);
            headerRow.Cells[1].AddParagraph(weightHeader ?? string.Empty);
            headerRow.Cells[2].AddParagraph(scoreHeader ?? string.Empty);
            headerRow.Cells[1].Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;
            headerRow.Cells[2].Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;
        }

        private static void AddBlockChartImage(
            MigraDoc.DocumentObjectModel.Section section,
            PerformanceSurveyGroupResultsBlockViewModel block,
            string scoreHeader,
            string totalRowLabel,
            string chartLegendAboveAverageLabel,
            string chartLegendBelowAverageLabel)
        {
            var imageBytes = PerformanceSurveyResultsBlockChartImageRenderer.RenderBlockChart(
                block,
                scoreHeader ?? string.Empty,
                totalRowLabel ?? string.Empty,
                chartLegendAboveAverageLabel ?? string.Empty,
                chartLegendBelowAverageLabel ?? string.Empty);

            // No chart bytes means no paragraph is added, so no empty spacing is left behind.
            if (imageBytes == null || imageBytes.Length == 0)
            {
                return;
            }

            var chartParagraph = section.AddParagraph();
            // 8 pt above and 4 pt below separate the chart from its table and from the next group
            // heading.
            chartParagraph.Format.SpaceBefore = MigraDoc.DocumentObjectModel.Unit.FromPoint(8);
            chartParagraph.Format.SpaceAfter = MigraDoc.DocumentObjectModel.Unit.FromPoint(4);

            // MigraDocCore reads pictures from bytes through an image source, not a "base64:" name.
            var chartImage = chartParagraph.AddImage(
                MigraDoc.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.FromBinary("chart.png", () => imageBytes));
            // The width is fixed at 17 cm and the aspect ratio is locked, so height follows the
            // render: a 900×280 picture comes out about 5.3 cm tall.
            chartImage.Width = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(17);
            chartImage.LockAspectRatio = true;
        }

        /// <summary>
        /// A missing score shows "-"; any other score gets two decimals in the current culture, as
        /// in the Excel export.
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
        /// A missing weight leaves the cell empty; 25 becomes "25%".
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
