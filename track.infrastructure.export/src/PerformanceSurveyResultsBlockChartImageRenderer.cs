/*
 * Draws one results block as a horizontal bar chart and returns it as PNG bytes, or returns null
 * when there is nothing to draw or drawing fails. RenderBlockChart keeps the block's scored
 * non-total rows, sizes the image from their count and picks an axis maximum from the highest
 * score. It then paints in a fixed order: grid and tick labels, axis title, the dashed total line,
 * one bar per row with its label and value, and finally a centred legend. Each bar's colour comes
 * from comparing its score with the total row's score.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

using track.application.ViewModels;
using track.infrastructure.logging;

namespace track.infrastructure.export.Helpers
{
    public static class PerformanceSurveyResultsBlockChartImageRenderer
    {
        /// <summary>
        /// The plot spans from MarginLeft to ChartWidth - MarginRight, that is 180 to 860, so bars
        /// have 680 px to grow into.
        /// </summary>
        private const int ChartWidth = 900;
        /// <summary>
        /// Image height is 120 plus 40 per data row, clamped to 280..480: 3 rows give 240, raised
        /// to 280; 6 rows give 360; 10 rows give 520, lowered to 480.
        /// </summary>
        private const int ChartHeightBase = 120;
        private const int ChartHeightPerCategory = 40;
        private const int ChartHeightMinimum = 280;
        private const int ChartHeightMaximum = 480;
        /// <summary>
        /// The wide left margin holds the right-aligned category labels, which TrimLabel caps at 28
        /// characters.
        /// </summary>
        private const int MarginLeft = 180;
        private const int MarginRight = 40;
        private const int MarginTop = 30;
        private const int MarginBottom = 40;
        /// <summary>
        /// Space kept below the bottom margin for the legend; plotBottom is chartHeight minus
        /// MarginBottom minus this, so 204 for a 280 px image.
        /// </summary>
        private const int LegendHeight = 36;

        /// <summary>
        /// Bars at or above the total score use this green, as does every bar when there is no
        /// total. The below-average red matches TotalLineColor, so the dashed line and the red
        /// swatch share one colour.
        /// </summary>
        private static readonly Color BarAboveAverageColor = Color.FromArgb(156, 205, 90);
        private static readonly Color BarBelowAverageColor = Color.FromArgb(230, 74, 48);
        private static readonly Color TotalLineColor = Color.FromArgb(230, 74, 48);
        private static readonly Color AxisColor = Color.FromArgb(120, 120, 120);
        private static readonly Color LabelColor = Color.FromArgb(50, 53, 55);
        private static readonly Color GridColor = Color.FromArgb(224, 224, 224);

        public static byte[] RenderBlockChart(
            PerformanceSurveyGroupResultsBlockViewModel block,
            string scoreAxisTitle,
            string totalRowLabel,
            string legendAboveAverageLabel = "",
            string legendBelowAverageLabel = "")
        {
            // A null block yields null rather than an exception; both exporters skip the chart on
            // null or empty bytes.
            if (block == null)
            {
                return null;
            }

            try
            {
                // Only rows that are not the total and have a score become bars, so bars follow
                // the block's row order with unscored rows left out.
                var dataRows = (block.Rows ?? [])
                    .Where(row => !row.IsTotalRow && row.Score.HasValue)
                    .ToList();

                // No bars means no image, even when a total row has a score.
                if (dataRows.Count == 0)
                {
                    return null;
                }

                // The first total row supplies the reference score. A total row without a score
                // leaves totalScore null, which hides the dashed line, colours every bar green and
                // drops the total from the legend.
                var totalRow = (block.Rows ?? []).FirstOrDefault(row => row.IsTotalRow);
                decimal? totalScore = totalRow?.Score;

                int chartHeight = Math.Max(
                    ChartHeightMinimum,
                    Math.Min(ChartHeightMaximum, ChartHeightBase + dataRows.Count * ChartHeightPerCategory));

                // The total joins the maximum so that a total above every bar still lands inside
                // the plot; bars 3.1 and 3.8 with total 4.0 give maxScore 4.0.
                decimal maxScore = dataRows.Max(row => row.Score!.Value);
                if (totalScore.HasValue && totalScore.Value > maxScore)
                {
                    maxScore = totalScore.Value;
                }

                double axisMaximum = GetAxisMaximum(maxScore);
                int plotLeft = MarginLeft;
                int plotRight = ChartWidth - MarginRight;
                int plotTop = MarginTop;
                int plotBottom = chartHeight - MarginBottom - LegendHeight;
                int plotWidth = plotRight - plotLeft;
                int plotHeight = plotBottom - plotTop;

                int categoryCount = dataRows.Count;
                // Each data row gets an equal band; a 280 px image has a 174 px plot, so 3 rows
                // give 58 px bands.
                float categoryHeight = plotHeight / (float)categoryCount;

                using var bitmap = new Bitmap(ChartWidth, chartHeight);
                using var graphics = Graphics.FromImage(bitmap);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.White);

                using var bodyFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point);
                using var valueFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point);
                using var axisFont = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point);
                using var axisTitleFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point);

                // Grid lines go first so bars, labels and the total line paint over them.
                DrawHorizontalGridLines(graphics, plotLeft, plotRight, plotTop, plotBottom, axisMaximum, bodyFont);
                DrawAxisTitle(graphics, scoreAxisTitle, plotLeft, plotRight, plotBottom, chartHeight, axisTitleFont);

                if (totalScore.HasValue)
                {
                    // Scores map linearly from 0 at plotLeft to axisMaximum at plotRight; a total
                    // of 4.0 on an axis of 5 lands at 180 + 0.8 × 680 = 724.
                    float x = plotLeft + (float)((double)totalScore.Value / axisMaximum * plotWidth);
                    using var totalPen = new Pen(TotalLineColor, 2f) { DashPattern = [6f, 4f] };
                    graphics.DrawLine(totalPen, x, plotTop, x, plotBottom);
                }

                for (int index = 0; index < dataRows.Count; index++)
                {
                    var row = dataRows[index];
                    double value = (double)row.Score!.Value;
                    float bandTop = plotTop + index * categoryHeight;
                    float bandBottom = bandTop + categoryHeight;
                    // Bars take 45% of the band but never less than 12 px, centred vertically: a
                    // 58 px band gives a 26.1 px bar starting 15.95 px below the band top.
                    float barHeight = Math.Max(12f, categoryHeight * 0.45f);
                    float barTop = bandTop + (categoryHeight - barHeight) / 2f;

                    float barWidth = (float)(value / axisMaximum * plotWidth);
                    // The width is at least 1 px, so a score of zero still shows a sliver at the
                    // left edge.
                    var barRect = new RectangleF(plotLeft, barTop, Math.Max(1f, barWidth), barHeight);

                    using var barBrush = new SolidBrush(ResolveBarColor(row.Score, totalScore));
                    graphics.FillRectangle(barBrush, barRect);

                    // Long labels are cut to 28 characters including the ellipsis; a null label
                    // becomes empty.
                    string label = TrimLabel(row.Label ?? string.Empty, 28);
                    // DrawCategoryLabel subtracts a further 8 px, so the label's right edge ends
                    // 16 px left of the plot.
                    DrawCategoryLabel(graphics, label, plotLeft - 8, bandTop, bandBottom, valueFont);

                    // The value sits 6 px right of the bar end, centred on the bar, with two
                    // decimals in the current culture.
                    string valueText = value.ToString("N2", CultureInfo.CurrentCulture);
                    var valueSize = graphics.MeasureString(valueText, axisFont);
                    graphics.DrawString(
                        valueText,
                        axisFont,
                        new SolidBrush(LabelColor),
                        barRect.Right + 6f,
                        barTop + (barHeight - valueSize.Height) / 2f);
                }

                // The legend comes last; its total entry appears only when
                // BuildTotalReferenceLabel returns non-blank text.
                DrawChartLegend(
                    graphics,
                    plotLeft,
                    plotRight,
                    plotBottom,
                    chartHeight,
                    BuildTotalReferenceLabel(totalRowLabel, totalScore),
                    legendAboveAverageLabel,
                    legendBelowAverageLabel,
                    axisFont);

                // PNG encoding happens while bitmap and graphics are still alive; both are
                // disposed when the method returns.
                using var ms = new MemoryStream();
                bitmap.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                // Any drawing or encoding error is logged and turned into null, so callers treat
                // it like a chart with no data.
                AppLog.Log.Error($"PerformanceSurveyResultsBlockChartImageRenderer: render failed. {ex}", null);
                return null;
            }
        }

        /// <summary>
        /// Draws five vertical grid lines at 0, 25, 50, 75 and 100% of the plot width, each with
        /// its axis value beneath, plus a baseline along plotBottom. Labels are rounded to whole
        /// numbers, so an axis maximum of 5 has steps 1.25, 2.5 and 3.75 shown without decimals.
        /// </summary>
        private static void DrawHorizontalGridLines(
            Graphics graphics,
            int plotLeft,
            int plotRight,
            int plotTop,
            int plotBottom,
            double axisMaximum,
            Font axisFont)
        {
            using var gridPen = new Pen(GridColor, 1f);
            using var axisBrush = new SolidBrush(AxisColor);
            const int gridSteps = 4;

            for (int step = 0; step <= gridSteps; step++)
            {
                double ratio = step / (double)gridSteps;
                double axisValue = axisMaximum * ratio;
                float x = plotLeft + (plotRight - plotLeft) * (float)ratio;
                graphics.DrawLine(gridPen, x, plotTop, x, plotBottom);

                string text = axisValue.ToString("N0", CultureInfo.CurrentCulture);
                var size = graphics.MeasureString(text, axisFont);
                // Each tick label is centred on its line and set 4 px below the plot.
                graphics.DrawString(text, axisFont, axisBrush, x - size.Width / 2f, plotBottom + 4f);
            }

            graphics.DrawLine(gridPen, plotLeft, plotBottom, plotRight, plotBottom);
        }

        private static void DrawAxisTitle(
            Graphics graphics,
            string scoreAxisTitle,
            int plotLeft,
            int plotRight,
            int plotBottom,
            int chartHeight,
            Font axisTitleFont)
        {
            // A blank title draws nothing and leaves the bottom strip empty.
            if (string.IsNullOrWhiteSpace(scoreAxisTitle))
            {
                return;
            }

            var titleSize = graphics.MeasureString(scoreAxisTitle, axisTitleFont);
            // The title is centred across the plot width and pinned 18 px above the image bottom,
            // whatever plotBottom is.
            float titleX = plotLeft + (plotRight - plotLeft - titleSize.Width) / 2f;
            float titleY = chartHeight - 18f;
            graphics.DrawString(scoreAxisTitle, axisTitleFont, new SolidBrush(LabelColor), titleX, titleY);
        }

        private static void DrawCategoryLabel(
            Graphics graphics,
            string label,
            int plotLeft,
            float bandTop,
            float bandBottom,
            Font labelFont)
        {
            // Centres the label vertically in its band and right-aligns it by subtracting its
            // measured width from the right edge.
            var size = graphics.MeasureString(label, labelFont);
            float y = bandTop + (bandBottom - bandTop - size.Height) / 2f;
            float labelRight = plotLeft - 8f;
            float x = labelRight - size.Width;
            graphics.DrawString(label, labelFont, new SolidBrush(LabelColor), x, y);
        }

        /// <summary>
        /// Collects up to three entries in the order total line, above-average, below-average,
        /// skipping any with blank text, then centres the row under the plot 14 px below
        /// plotBottom.
        /// </summary>
        private static void DrawChartLegend(
            Graphics graphics,
            int plotLeft,
            int plotRight,
            int plotBottom,
            int chartHeight,
            string totalReferenceLabel,
            string legendAboveAverageLabel,
            string legendBelowAverageLabel,
            Font valueFont)
        {
            float y = plotBottom + 14f;
            float centerX = plotLeft + (plotRight - plotLeft) / 2f;

            List<(string Text, Color Color, bool AsDashedLine)> legendItems = [];

            if (!string.IsNullOrWhiteSpace(totalReferenceLabel))
            {
                legendItems.Add((totalReferenceLabel, TotalLineColor, AsDashedLine: true));
            }

            if (!string.IsNullOrWhiteSpace(legendAboveAverageLabel))
            {
                legendItems.Add((legendAboveAverageLabel, BarAboveAverageColor, AsDashedLine: false));
            }

            if (!string.IsNullOrWhiteSpace(legendBelowAverageLabel))
            {
                legendItems.Add((legendBelowAverageLabel, BarBelowAverageColor, AsDashedLine: false));
            }

            if (legendItems.Count == 0)
            {
                return;
            }

            float totalWidth = 0f;
            List<float> itemWidths = [];

            foreach (var item in legendItems)
            {
                var size = graphics.MeasureString(item.Text, valueFont);
                // An entry is its marker (24 px dashed line or 14 px square), an 8 px gap and its
                // text, with 24 px between entries. Texts 80, 60 and 60 px wide give 112 + 82 + 82
                // + 48 = 324, so drawing starts at 520 - 162 = 358.
                float width = (item.AsDashedLine ? 24f : 14f) + 8f + size.Width;
                itemWidths.Add(width);
                totalWidth += width;
            }

            totalWidth += Math.Max(0, legendItems.Count - 1) * 24f;

            float x = centerX - totalWidth / 2f;

            for (int index = 0; index < legendItems.Count; index++)
            {
                var item = legendItems[index];

                if (item.AsDashedLine)
                {
                    using var dashPen = new Pen(item.Color, 2f) { DashPattern = [6f, 4f] };
                    // The dash sits 6 px down, about mid-height of the 14 px swatches.
                    graphics.DrawLine(dashPen, x, y + 6f, x + 24f, y + 6f);
                    x += 32f;
                }
                else
                {
                    using var brush = new SolidBrush(item.Color);
                    graphics.FillRectangle(brush, x, y, 14, 14);
                    x += 22f;
                }

                graphics.DrawString(item.Text, valueFont, new SolidBrush(LabelColor), x, y);
                // What is left of the item width is its text width; adding the 24 px gap puts x at
                // the next entry exactly as measured above.
                x += itemWidths[index] - (item.AsDashedLine ? 24f : 14f) - 8f + 24f;
            }
        }

        /// <summary>
        /// A missing score or total gives the above-average colour, and a score equal to the total
        /// also counts as above.
        /// </summary>
        private static Color ResolveBarColor(decimal? score, decimal? totalScore)
        {
            if (!score.HasValue || !totalScore.HasValue)
            {
                return BarAboveAverageColor;
            }

            return score.Value >= totalScore.Value ? BarAboveAverageColor : BarBelowAverageColor;
        }

        /// <summary>
        /// Adds 10% headroom and rounds up, to a whole number up to 10 and to a multiple of 5 above
        /// that: 4.2 gives 4.62 then 5; 47 gives 51.7 then 55; zero or negative gives 1, keeping
        /// the divisions by axisMaximum away from zero.
        /// </summary>
        private static double GetAxisMaximum(decimal maxScore)
        {
            double value = (double)maxScore * 1.1d;
            if (value <= 0d)
            {
                return 1d;
            }

            if (value <= 10d)
            {
                return Math.Ceiling(value);
            }

            return Math.Ceiling(value / 5d) * 5d;
        }

        /// <summary>
        /// Gives text such as "Total: 3.75" in the current culture, or empty text when the score or
        /// label is missing, which drops the legend entry.
        /// </summary>
        private static string BuildTotalReferenceLabel(string totalRowLabel, decimal? totalScore)
        {
            if (!totalScore.HasValue || string.IsNullOrWhiteSpace(totalRowLabel))
            {
                return string.Empty;
            }

            return totalRowLabel + ": " + totalScore.Value.ToString("N2", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Labels longer than maxLength keep maxLength - 3 characters plus "...", so the result is
        /// exactly maxLength long; maxLength must be at least 3.
        /// </summary>
        private static string TrimLabel(string label, int maxLength)
        {
            if (label.Length <= maxLength)
            {
                return label;
            }

            return label.Substring(0, maxLength - 3) + "...";
        }

        /// <summary>
        /// Prefixes the Base64 text of the bytes with "base64:"; null bytes make
        /// Convert.ToBase64String throw.
        /// </summary>
        public static string ToMigraDocImageFilename(byte[] imageBytes)
        {
            return "base64:" + Convert.ToBase64String(imageBytes);
        }
    }
}
